// Stand-in for the cloud server: the SOAP operations the app calls, answered from CloudStore. Not the real service.
using System;
using Microsoft.AspNetCore.Http;

namespace CloudService
{
    public class TsCloudService : ITsCloudService
    {
        private readonly CloudStore store;
        private readonly IHttpContextAccessor http;

        public TsCloudService(CloudStore store, IHttpContextAccessor http)
        {
            this.store = store;
            this.http = http;
        }

        public int GetDeviceID(string hardwareID) => store.GetDeviceID(hardwareID);

        public int? GetChainStoreIDByDeviceID(int deviceID) => store.GetDevice(deviceID)?.ChainStoreID;

        public int GetHighestExternalIDFromDeviceID(int deviceID) => store.HighestExternalID(deviceID);

        public int GetHighestGroupID(int deviceID, string startID, string endID) => store.HighestGroupID(deviceID, startID, endID);

        /// <summary>The update's address on this server, only when its versionCode is newer than the app's.</summary>
        public string GetUpdatePath(int deviceID, int appVersion)
        {
            UpdateInfo update = store.Update;
            if (update == null || update.VersionCode <= appVersion)
                return null;
            HttpRequest request = http.HttpContext.Request;
            return request.Scheme + "://" + request.Host + "/updates/" + Uri.EscapeDataString(update.File);
        }

        public bool UpdateDeviceInfo(DeviceModel_V6 device) => store.UpdateDeviceInfo(device);

        public DeviceModel_V6 GetDeviceByID(int deviceID) => store.GetDevice(deviceID);

        public string GetStoreNameByChainStoreID(int chainStoreID) => store.GetStoreName(chainStoreID);

        public CloudProductModel_V6[] GetUnsyncedProducts(int deviceID, byte[] rowversion, int count) => store.After(store.Products, p => p.Rowversion, rowversion, count);

        public CloudBarcodeModel_V6[] GetUnsyncedBarCodes(int deviceID, byte[] rowversion, int count) => store.After(store.Barcodes, b => b.RowVersion, rowversion, count);

        public CloudInventoryModel_V6[] GetUnsyncedInventory(int deviceID, byte[] rowversion, int count) => store.After(store.Inventory, i => i.Rowversion, rowversion, count);

        public CloudCampaignModel_V6[] GetUnsyncedCampaigns(int deviceID, byte[] rowversion, int count) => store.After(store.Campaigns, c => c.Rowversion, rowversion, count);

        public bool UploadTransaction(int deviceID, CloudTransactionModel_V6[] transactions)
        {
            store.AddTransactions(deviceID, transactions);
            return true;
        }

        public void SendError(int deviceID, string error) => store.Add(store.Errors, new ReceivedError { DeviceID = deviceID, Error = error, Time = DateTime.Now });
    }

    public class WebService : IWebServiceSoap
    {
        private readonly CloudStore store;

        public WebService(CloudStore store)
        {
            this.store = store;
        }

        public bool RapporterUnntak_v3(ExceptionInfo info)
        {
            if (info == null)
                return false;
            store.Add(store.ErrorReports, info);
            return true;
        }
    }
}
