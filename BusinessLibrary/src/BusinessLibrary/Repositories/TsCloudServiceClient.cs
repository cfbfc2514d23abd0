using System.ServiceModel;

namespace BusinessLibrary
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TsCloudServiceClient : ClientBase<ITsCloudService>, ITsCloudService
    {
        public TsCloudServiceClient() { }

        public TsCloudServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) { }

        public string Hello()
        {
            return Channel.Hello();
        }

        public System.Threading.Tasks.Task<string> HelloAsync()
        {
            return Channel.HelloAsync();
        }

        public int? GetLastUploadedGroupID(int deviceID, string actionID)
        {
            return Channel.GetLastUploadedGroupID(deviceID, actionID);
        }

        public System.Threading.Tasks.Task<System.Nullable<int>> GetLastUploadedGroupIDAsync(int deviceID, string actionID)
        {
            return Channel.GetLastUploadedGroupIDAsync(deviceID, actionID);
        }

        public void SendError(int deviceID, string error)
        {
            Channel.SendError(deviceID, error);
        }

        public System.Threading.Tasks.Task SendErrorAsync(int deviceID, string error)
        {
            return Channel.SendErrorAsync(deviceID, error);
        }

        public int? GetChainStoreID(int storeID, int chainID)
        {
            return Channel.GetChainStoreID(storeID, chainID);
        }

        public System.Threading.Tasks.Task<int?> GetChainStoreIDAsync(int storeID, int chainID)
        {
            return Channel.GetChainStoreIDAsync(storeID, chainID);
        }

        public int? GetChainStoreIDByDeviceID(int deviceID)
        {
            return Channel.GetChainStoreIDByDeviceID(deviceID);
        }

        public System.Threading.Tasks.Task<int?> GetChainStoreIDByDeviceIDAsync(int deviceID)
        {
            return Channel.GetChainStoreIDByDeviceIDAsync(deviceID);
        }

        public RetailLinkWebService.Models.V6.DeviceModel_V6[] GetDevices(int storeID, int chainID, byte[] lastRowVersion)
        {
            return Channel.GetDevices(storeID, chainID, lastRowVersion);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.DeviceModel_V6[]> GetDevicesAsync(int storeID, int chainID, byte[] lastRowVersion)
        {
            return Channel.GetDevicesAsync(storeID, chainID, lastRowVersion);
        }

        public RetailLinkWebService.Models.V6.DeviceModel_V6 GetDeviceByID(int deviceID)
        {
            return Channel.GetDeviceByID(deviceID);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.DeviceModel_V6> GetDeviceByIDAsync(int deviceID)
        {
            return Channel.GetDeviceByIDAsync(deviceID);
        }

        public bool UpdateDeviceInfo(RetailLinkWebService.Models.V6.DeviceModel_V6 device)
        {
            return Channel.UpdateDeviceInfo(device);
        }

        public System.Threading.Tasks.Task<bool> UpdateDeviceInfoAsync(RetailLinkWebService.Models.V6.DeviceModel_V6 device)
        {
            return Channel.UpdateDeviceInfoAsync(device);
        }

        public byte[] GetDeviceInfoRowVersion(int deviceID)
        {
            return Channel.GetDeviceInfoRowVersion(deviceID);
        }

        public System.Threading.Tasks.Task<byte[]> GetDeviceInfoRowVersionAsync(int deviceID)
        {
            return Channel.GetDeviceInfoRowVersionAsync(deviceID);
        }

        public string GetStoreNameByChainStoreID(int chainStoreID)
        {
            return Channel.GetStoreNameByChainStoreID(chainStoreID);
        }

        public System.Threading.Tasks.Task<string> GetStoreNameByChainStoreIDAsync(int chainStoreID)
        {
            return Channel.GetStoreNameByChainStoreIDAsync(chainStoreID);
        }

        public string GetUpdatePath(int deviceID, int appVersion)
        {
            return Channel.GetUpdatePath(deviceID, appVersion);
        }

        public System.Threading.Tasks.Task<string> GetUpdatePathAsync(int deviceID, int appVersion)
        {
            return Channel.GetUpdatePathAsync(deviceID, appVersion);
        }

        public bool UploadTransaction(int deviceID, RetailLinkWebService.Models.V6.CloudTransactionModel_V6[] transactions)
        {
            return Channel.UploadTransaction(deviceID, transactions);
        }

        public System.Threading.Tasks.Task<bool> UploadTransactionAsync(int deviceID, RetailLinkWebService.Models.V6.CloudTransactionModel_V6[] transactions)
        {
            return Channel.UploadTransactionAsync(deviceID, transactions);
        }

        public RetailLinkWebService.Models.V6.CloudProductModel_V6[] GetUnsyncedProducts(int deviceID, byte[] rowversion, int count)
        {
            return Channel.GetUnsyncedProducts(deviceID, rowversion, count);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudProductModel_V6[]> GetUnsyncedProductsAsync(int deviceID, byte[] rowversion, int count)
        {
            return Channel.GetUnsyncedProductsAsync(deviceID, rowversion, count);
        }

        public RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[] GetUnsyncedBarCodes(int deviceID, byte[] rowversion, int count)
        {
            return Channel.GetUnsyncedBarCodes(deviceID, rowversion, count);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[]> GetUnsyncedBarCodesAsync(int deviceID, byte[] rowversion, int count)
        {
            return Channel.GetUnsyncedBarCodesAsync(deviceID, rowversion, count);
        }

        public RetailLinkWebService.Models.V6.CloudInventoryModel_V6[] GetUnsyncedInventory(int deviceID, byte[] rowversion, int count)
        {
            return Channel.GetUnsyncedInventory(deviceID, rowversion, count);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudInventoryModel_V6[]> GetUnsyncedInventoryAsync(int deviceID, byte[] rowversion, int count)
        {
            return Channel.GetUnsyncedInventoryAsync(deviceID, rowversion, count);
        }

        public RetailLinkWebService.CloudService.Models.V6.CloudCampaignModel_V6[] GetUnsyncedCampaigns(int deviceID, byte[] rowversion, int count)
        {
            return Channel.GetUnsyncedCampaigns(deviceID, rowversion, count);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.CloudService.Models.V6.CloudCampaignModel_V6[]> GetUnsyncedCampaignsAsync(int deviceID, byte[] rowversion, int count)
        {
            return Channel.GetUnsyncedCampaignsAsync(deviceID, rowversion, count);
        }

        public int GetUnsyncedProductCount(int deviceID, byte[] rowVersion)
        {
            return Channel.GetUnsyncedProductCount(deviceID, rowVersion);
        }

        public System.Threading.Tasks.Task<int> GetUnsyncedProductCountAsync(int deviceID, byte[] rowVersion)
        {
            return Channel.GetUnsyncedProductCountAsync(deviceID, rowVersion);
        }

        public int GetDeviceID(string hardwareID)
        {
            return Channel.GetDeviceID(hardwareID);
        }

        public System.Threading.Tasks.Task<int> GetDeviceIDAsync(string hardwareID)
        {
            return Channel.GetDeviceIDAsync(hardwareID);
        }

        public bool UploadProducts(int storeId, int chainID, RetailLinkWebService.Models.V6.CloudProductModel_V6[] products)
        {
            return Channel.UploadProducts(storeId, chainID, products);
        }

        public System.Threading.Tasks.Task<bool> UploadProductsAsync(int storeId, int chainID, RetailLinkWebService.Models.V6.CloudProductModel_V6[] products)
        {
            return Channel.UploadProductsAsync(storeId, chainID, products);
        }

        public bool UploadBarcodes(int storeID, int chainID, RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[] barcodes)
        {
            return Channel.UploadBarcodes(storeID, chainID, barcodes);
        }

        public System.Threading.Tasks.Task<bool> UploadBarcodesAsync(int storeID, int chainID, RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[] barcodes)
        {
            return Channel.UploadBarcodesAsync(storeID, chainID, barcodes);
        }

        public void UploadBarcode2(RetailLinkWebService.Models.V6.CloudBarcodeModel_V6 barcode, bool addBarcode)
        {
            Channel.UploadBarcode2(barcode, addBarcode);
        }

        public System.Threading.Tasks.Task UploadBarcode2Async(RetailLinkWebService.Models.V6.CloudBarcodeModel_V6 barcode, bool addBarcode)
        {
            return Channel.UploadBarcode2Async(barcode, addBarcode);
        }

        public RetailLinkWebService.Models.V6.CloudBarcodeModel_V6 GetBarcodeByBarcodeAndChainStore(string barcode, int chainStoreID)
        {
            return Channel.GetBarcodeByBarcodeAndChainStore(barcode, chainStoreID);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudBarcodeModel_V6> GetBarcodeByBarcodeAndChainStoreAsync(string barcode, int chainStoreID)
        {
            return Channel.GetBarcodeByBarcodeAndChainStoreAsync(barcode, chainStoreID);
        }

        public RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[] GetBarcodesByDetailID(int detailID)
        {
            return Channel.GetBarcodesByDetailID(detailID);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[]> GetBarcodesByDetailIDAsync(int detailID)
        {
            return Channel.GetBarcodesByDetailIDAsync(detailID);
        }

        public RetailLinkWebService.Models.V6.CloudTransactionModel_V6[] GetTransactions(int storeID, int chainID, byte[] lastRowversion)
        {
            return Channel.GetTransactions(storeID, chainID, lastRowversion);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudTransactionModel_V6[]> GetTransactionsAsync(int storeID, int chainID, byte[] lastRowversion)
        {
            return Channel.GetTransactionsAsync(storeID, chainID, lastRowversion);
        }

        public bool UploadInventory(int storeId, int chainID, RetailLinkWebService.Models.V6.CloudInventoryModel_V6[] inventory)
        {
            return Channel.UploadInventory(storeId, chainID, inventory);
        }

        public System.Threading.Tasks.Task<bool> UploadInventoryAsync(int storeId, int chainID, RetailLinkWebService.Models.V6.CloudInventoryModel_V6[] inventory)
        {
            return Channel.UploadInventoryAsync(storeId, chainID, inventory);
        }

        public bool UploadCampaigns(int storeID, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudCampaignModel_V6[] campaigns)
        {
            return Channel.UploadCampaigns(storeID, chainID, campaigns);
        }

        public System.Threading.Tasks.Task<bool> UploadCampaignsAsync(int storeID, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudCampaignModel_V6[] campaigns)
        {
            return Channel.UploadCampaignsAsync(storeID, chainID, campaigns);
        }

        public bool UploadProductDetails(int storeId, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudProductDetailModel_V6[] productDetails)
        {
            return Channel.UploadProductDetails(storeId, chainID, productDetails);
        }

        public System.Threading.Tasks.Task<bool> UploadProductDetailsAsync(int storeId, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudProductDetailModel_V6[] productDetails)
        {
            return Channel.UploadProductDetailsAsync(storeId, chainID, productDetails);
        }

        public bool UploadProductInfos(int storeId, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudProductInfoModel_V6[] productInfos)
        {
            return Channel.UploadProductInfos(storeId, chainID, productInfos);
        }

        public System.Threading.Tasks.Task<bool> UploadProductInfosAsync(int storeId, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudProductInfoModel_V6[] productInfos)
        {
            return Channel.UploadProductInfosAsync(storeId, chainID, productInfos);
        }

        public int GetHighestExternalIDFromDeviceID(int deviceID)
        {
            return Channel.GetHighestExternalIDFromDeviceID(deviceID);
        }

        public System.Threading.Tasks.Task<int> GetHighestExternalIDFromDeviceIDAsync(int deviceID)
        {
            return Channel.GetHighestExternalIDFromDeviceIDAsync(deviceID);
        }

        public RetailLinkWebService.Models.V6.CloudTransactionModel_V6 GetOpenTransaction(int deviceID, string startID, string endID)
        {
            return Channel.GetOpenTransaction(deviceID, startID, endID);
        }

        public System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudTransactionModel_V6> GetOpenTransactionAsync(int deviceID, string startID, string endID)
        {
            return Channel.GetOpenTransactionAsync(deviceID, startID, endID);
        }

        public int GetHighestGroupID(int deviceID, string startID, string endID)
        {
            return Channel.GetHighestGroupID(deviceID, startID, endID);
        }

        public System.Threading.Tasks.Task<int> GetHighestGroupIDAsync(int deviceID, string startID, string endID)
        {
            return Channel.GetHighestGroupIDAsync(deviceID, startID, endID);
        }
    }
}
