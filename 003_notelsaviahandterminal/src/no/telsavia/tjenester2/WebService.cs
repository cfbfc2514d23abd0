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
    /// Client of the error-report web service. RapporterUnntak_v3Async makes the call on a worker
    /// task and raises RapporterUnntak_v3Completed there, with the reply or the error.
    /// </summary>
    public class WebService
    {
        public const string DefaultUrl = "http://localhost:5080/tjenester2/WebService.asmx";

        private ChannelFactory<IWebServiceSoap> factory;
        private readonly object factoryLock = new object();

        public WebService()
        {
            Url = DefaultUrl;
        }

        public string Url { get; set; }

        public event RapporterUnntak_v3CompletedEventHandler RapporterUnntak_v3Completed;

        public void RapporterUnntak_v3Async(ExceptionInfo info)
        {
            RapporterUnntak_v3Async(info, null);
        }

        public void RapporterUnntak_v3Async(ExceptionInfo info, object userState)
        {
            Task.Run(() =>
            {
                bool result = false;
                Exception error = null;
                try
                {
                    result = RapporterUnntak_v3(info);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                RapporterUnntak_v3Completed?.Invoke(this, new RapporterUnntak_v3CompletedEventArgs(new object[] { result }, error, false, userState));
            });
        }

        private bool RapporterUnntak_v3(ExceptionInfo info)
        {
            var channel = GetFactory().CreateChannel();
            var communicationObject = (ICommunicationObject)channel;
            try
            {
                bool result = channel.RapporterUnntak_v3(info);
                communicationObject.Close();
                return result;
            }
            catch
            {
                communicationObject.Abort();
                throw;
            }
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
        bool RapporterUnntak_v3(ExceptionInfo info);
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
