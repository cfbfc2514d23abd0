using BusinessLibrary;
using BusinessLibrary.WebService;
using System;
using Xunit;

namespace Handterminal.Tests
{
    /// <summary>
    /// The unchanged cloud client against the server replacement, as ServiceFactory joins them.
    /// </summary>
    public class CloudServiceTests : IDisposable
    {
        readonly CloudServer server = new CloudServer();
        readonly string address = ServiceFactory.Address;

        public CloudServiceTests()
        {
            ServiceFactory.Address = server.ServiceAddress;
        }

        public void Dispose()
        {
            ServiceFactory.Address = address;
            server.Dispose();
        }

        [Fact]
        public void A_new_hardware_id_registers_once_as_a_device_of_the_store()
        {
            TsCloudServiceClient service = new ServiceFactory().GetProductService();
            int deviceID = service.GetDeviceID("feed0000cafe0001");

            Assert.NotEqual(0, deviceID);
            Assert.Equal(deviceID, service.GetDeviceID("feed0000cafe0001"));
            int? chainStoreID = service.GetChainStoreIDByDeviceID(deviceID);
            Assert.Equal("Demo Hagesenter Sentrum", service.GetStoreNameByChainStoreID(chainStoreID.Value));
            Assert.Equal("feed0000cafe0001", service.GetDeviceByID(deviceID).HardwareID);
        }
    }
}
