using BusinessLibrary;
using BusinessLibrary.Transactions;
using BusinessLibrary.WebService;
using DTOLibrary;
using RetailLinkWebService.Models.V6;
using System;
using System.IO;
using TelsaVia.Handterminal.DataLayer;
using Xunit;

namespace Handterminal.Tests
{
    /// <summary>
    /// The unchanged cloud client against the server replacement, as ServiceFactory joins them.
    /// </summary>
    [Collection("device")]
    public class CloudServiceTests
    {
        readonly Device device;

        public CloudServiceTests(Device device)
        {
            this.device = device;
        }

        [Fact]
        public void A_new_hardware_id_registers_once_as_a_device_of_the_store()
        {
            TsCloudServiceClient service = new ServiceFactory().GetProductService();
            int deviceID = service.GetDeviceID("feed0000cafe0001");

            Assert.NotEqual(0, deviceID);
            // A second call with the same hardware ID must return the first call's ID, not
            // register a new device.
            Assert.Equal(deviceID, service.GetDeviceID("feed0000cafe0001"));
            int? chainStoreID = service.GetChainStoreIDByDeviceID(deviceID);
            Assert.Equal("Demo Hagesenter Sentrum", service.GetStoreNameByChainStoreID(chainStoreID.Value));
            Assert.Equal("feed0000cafe0001", service.GetDeviceByID(deviceID).HardwareID);
        }

        [Fact]
        public void An_empty_local_database_takes_its_first_id_after_the_servers_highest_for_the_device()
        {
            // Takes the ID the booted device already holds, so the upload below counts toward this
            // device's highest external ID.
            int deviceID = AndroidContext.GetInstance().GetDeviceID(null).Value;
            var uploaded = new CloudTransactionModel_V6 { ExternalID = 900, ActionID = Transaction.PRINT_ID, ActionValues = "1;1;1", DateTime = DateTime.Now, DeviceID = deviceID };
            Assert.True(new ServiceFactory().GetProductService().UploadTransaction(deviceID, new[] { uploaded }));

            // CloudIds is static, so its flag is saved here and restored in the finally block,
            // whatever the assertions do. Clearing it lets the insert below read the cloud IDs
            // again rather than reuse earlier values.
            bool wasRead = CloudIds.IsRead;
            CloudIds.IsRead = false;
            try
            {
                // A fresh file holds no local transactions, so only the server's ID counts here:
                // with 900 the highest known, the next ID is 901.
                var empty = new DBContext(Path.Combine(Path.GetTempPath(), "ts-empty-" + Guid.NewGuid().ToString("N") + ".db"));
                empty.CheckDBUpdates();
                var handler = new TransactionHandler(empty);
                var transaction = new Transaction { ActionID = Transaction.PRINT_ID };
                Assert.True(handler.Insert(transaction));
                Assert.Equal(901, transaction.ID);
            }
            finally
            {
                CloudIds.IsRead = wasRead;
            }
        }
    }
}
