using BusinessLibrary.WebService;
using no.telsavia.handterminal.no.telsavia.tjenester2;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace no.telsavia.handterminal.no.telsavia.tjenester2
{
    /// <summary>
    /// Client of the error-report web service. RapporterUnntak_v3Async starts the call and returns;
    /// RapporterUnntak_v3Completed is raised on the thread that gets the reply or the error.
    /// </summary>
    public class WebService
    {
        private ChannelFactory<IWebServiceSoap> factory;
        private readonly object factoryLock = new object();

        /// <summary>
        /// The service sits beside the cloud service, so each call follows the cloud's address.
        /// </summary>
        private string Url
        {
            get { return new Uri(new Uri(ServiceFactory.Address), "/tjenester2/WebService.asmx").ToString(); }
        }

        public event RapporterUnntak_v3CompletedEventHandler RapporterUnntak_v3Completed;

        public void RapporterUnntak_v3Async(ExceptionInfo info, object userState)
        {
            var channel = GetFactory().CreateChannel(new EndpointAddress(Url));
            channel.RapporterUnntak_v3Async(info).ContinueWith(t =>
            {
                ((ICommunicationObject)channel).Abort();
                RapporterUnntak_v3Completed?.Invoke(this, new RapporterUnntak_v3CompletedEventArgs(new object[] { t.IsCompletedSuccessfully && t.Result }, t.Exception?.InnerException, false, userState));
            });
        }

        private ChannelFactory<IWebServiceSoap> GetFactory()
        {
            lock (factoryLock)
            {
                if (factory == null)
                {
                    factory = new ChannelFactory<IWebServiceSoap>(new BasicHttpBinding(), new EndpointAddress(Url));
                }
                return factory;
            }
        }
    }

    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IWebServiceSoap
    {
        [OperationContract(Action = "http://tempuri.org/RapporterUnntak_v3", ReplyAction = "*")]
        Task<bool> RapporterUnntak_v3Async(ExceptionInfo info);
    }

    [DataContract(Namespace = "http://tempuri.org/")]
    public class ExceptionInfo
    {
        [DataMember]
        public string Programnavn { get; set; }
        [DataMember]
        public string Programfunksjon { get; set; }
        [DataMember]
        public string Versjonsnummer { get; set; }
        [DataMember]
        public string Kundeinfo { get; set; }
        [DataMember]
        public string ExceptionType { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string StackTrace { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string FormTitle { get; set; }
        [DataMember]
        public bool Critical { get; set; }
        [DataMember]
        public DateTime Time { get; set; }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [DesignerCategoryAttribute("code")]
    public partial class RapporterCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RapporterCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [DesignerCategoryAttribute("code")]
    public partial class LagreFeilmeldingCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal LagreFeilmeldingCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [DesignerCategoryAttribute("code")]
    public partial class RapporterUnntakCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RapporterUnntakCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [DesignerCategoryAttribute("code")]
    public partial class RapporterUnntakFullCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RapporterUnntakFullCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [DesignerCategoryAttribute("code")]
    public partial class RapporterUnntak_v3CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RapporterUnntak_v3CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
