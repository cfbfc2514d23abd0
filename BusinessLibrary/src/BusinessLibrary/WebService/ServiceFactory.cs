/*
 * Builds a client for the cloud service over basic HTTP SOAP, pointing it at the static address.
 * Each call creates a fresh binding and client.
 */
using System;
using System.ServiceModel;

namespace BusinessLibrary.WebService
{
    /// <summary>
    /// Builds the clients of the cloud service. The one place that holds its address.
    /// </summary>
    public class ServiceFactory
    {
        /// <summary>
        /// Static, so a change affects only clients built afterwards.
        /// </summary>
        public static string Address { get; set; } = "http://localhost:5080/TsCloudService.svc";

        public TsCloudServiceClient GetProductService()
        {
            // Raised limits let large responses through the default 64 KB cap. Calls time out
            // after 30 seconds.
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = TimeSpan.FromSeconds(30),
                ReceiveTimeout = TimeSpan.FromSeconds(30),
            };
            // Reader quotas limit single strings and arrays separately, so they must be raised
            // too.
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            return new TsCloudServiceClient(binding, new EndpointAddress(Address));
        }
    }
}
