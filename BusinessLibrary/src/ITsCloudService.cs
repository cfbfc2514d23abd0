[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="ITsCloudService")]
public interface ITsCloudService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/Hello", ReplyAction="http://tempuri.org/ITsCloudService/HelloResponse")]
    string Hello();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/Hello", ReplyAction="http://tempuri.org/ITsCloudService/HelloResponse")]
    System.Threading.Tasks.Task<string> HelloAsync();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetLastUploadedGroupID", ReplyAction="http://tempuri.org/ITsCloudService/GetLastUploadedGroupIDResponse")]
    int? GetLastUploadedGroupID(int deviceID, string actionID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetLastUploadedGroupID", ReplyAction="http://tempuri.org/ITsCloudService/GetLastUploadedGroupIDResponse")]
    System.Threading.Tasks.Task<int?> GetLastUploadedGroupIDAsync(int deviceID, string actionID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/SendError", ReplyAction="http://tempuri.org/ITsCloudService/SendErrorResponse")]
    void SendError(int deviceID, string error);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/SendError", ReplyAction="http://tempuri.org/ITsCloudService/SendErrorResponse")]
    System.Threading.Tasks.Task SendErrorAsync(int deviceID, string error);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetChainStoreID", ReplyAction="http://tempuri.org/ITsCloudService/GetChainStoreIDResponse")]
    int? GetChainStoreID(int storeID, int chainID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetChainStoreID", ReplyAction="http://tempuri.org/ITsCloudService/GetChainStoreIDResponse")]
    System.Threading.Tasks.Task<int?> GetChainStoreIDAsync(int storeID, int chainID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetChainStoreIDByDeviceID", ReplyAction="http://tempuri.org/ITsCloudService/GetChainStoreIDByDeviceIDResponse")]
    int? GetChainStoreIDByDeviceID(int deviceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetChainStoreIDByDeviceID", ReplyAction="http://tempuri.org/ITsCloudService/GetChainStoreIDByDeviceIDResponse")]
    System.Threading.Tasks.Task<int?> GetChainStoreIDByDeviceIDAsync(int deviceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetDevices", ReplyAction="http://tempuri.org/ITsCloudService/GetDevicesResponse")]
    RetailLinkWebService.Models.V6.DeviceModel_V6[] GetDevices(int storeID, int chainID, byte[] lastRowVersion);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetDevices", ReplyAction="http://tempuri.org/ITsCloudService/GetDevicesResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.DeviceModel_V6[]> GetDevicesAsync(int storeID, int chainID, byte[] lastRowVersion);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetDeviceByID", ReplyAction="http://tempuri.org/ITsCloudService/GetDeviceByIDResponse")]
    RetailLinkWebService.Models.V6.DeviceModel_V6 GetDeviceByID(int deviceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetDeviceByID", ReplyAction="http://tempuri.org/ITsCloudService/GetDeviceByIDResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.DeviceModel_V6> GetDeviceByIDAsync(int deviceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UpdateDeviceInfo", ReplyAction="http://tempuri.org/ITsCloudService/UpdateDeviceInfoResponse")]
    bool UpdateDeviceInfo(RetailLinkWebService.Models.V6.DeviceModel_V6 device);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UpdateDeviceInfo", ReplyAction="http://tempuri.org/ITsCloudService/UpdateDeviceInfoResponse")]
    System.Threading.Tasks.Task<bool> UpdateDeviceInfoAsync(RetailLinkWebService.Models.V6.DeviceModel_V6 device);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetDeviceInfoRowVersion", ReplyAction="http://tempuri.org/ITsCloudService/GetDeviceInfoRowVersionResponse")]
    byte[] GetDeviceInfoRowVersion(int deviceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetDeviceInfoRowVersion", ReplyAction="http://tempuri.org/ITsCloudService/GetDeviceInfoRowVersionResponse")]
    System.Threading.Tasks.Task<byte[]> GetDeviceInfoRowVersionAsync(int deviceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetStoreNameByChainStoreID", ReplyAction="http://tempuri.org/ITsCloudService/GetStoreNameByChainStoreIDResponse")]
    string GetStoreNameByChainStoreID(int chainStoreID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetStoreNameByChainStoreID", ReplyAction="http://tempuri.org/ITsCloudService/GetStoreNameByChainStoreIDResponse")]
    System.Threading.Tasks.Task<string> GetStoreNameByChainStoreIDAsync(int chainStoreID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUpdatePath", ReplyAction="http://tempuri.org/ITsCloudService/GetUpdatePathResponse")]
    string GetUpdatePath(int deviceID, int appVersion);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUpdatePath", ReplyAction="http://tempuri.org/ITsCloudService/GetUpdatePathResponse")]
    System.Threading.Tasks.Task<string> GetUpdatePathAsync(int deviceID, int appVersion);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadTransaction", ReplyAction="http://tempuri.org/ITsCloudService/UploadTransactionResponse")]
    bool UploadTransaction(int deviceID, RetailLinkWebService.Models.V6.CloudTransactionModel_V6[] transactions);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadTransaction", ReplyAction="http://tempuri.org/ITsCloudService/UploadTransactionResponse")]
    System.Threading.Tasks.Task<bool> UploadTransactionAsync(int deviceID, RetailLinkWebService.Models.V6.CloudTransactionModel_V6[] transactions);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedProducts", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedProductsResponse")]
    RetailLinkWebService.Models.V6.CloudProductModel_V6[] GetUnsyncedProducts(int deviceID, byte[] rowversion, int count);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedProducts", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedProductsResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudProductModel_V6[]> GetUnsyncedProductsAsync(int deviceID, byte[] rowversion, int count);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedBarCodes", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedBarCodesResponse")]
    RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[] GetUnsyncedBarCodes(int deviceID, byte[] rowversion, int count);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedBarCodes", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedBarCodesResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[]> GetUnsyncedBarCodesAsync(int deviceID, byte[] rowversion, int count);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedInventory", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedInventoryResponse")]
    RetailLinkWebService.Models.V6.CloudInventoryModel_V6[] GetUnsyncedInventory(int deviceID, byte[] rowversion, int count);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedInventory", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedInventoryResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudInventoryModel_V6[]> GetUnsyncedInventoryAsync(int deviceID, byte[] rowversion, int count);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedCampaigns", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedCampaignsResponse")]
    RetailLinkWebService.CloudService.Models.V6.CloudCampaignModel_V6[] GetUnsyncedCampaigns(int deviceID, byte[] rowversion, int count);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedCampaigns", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedCampaignsResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.CloudService.Models.V6.CloudCampaignModel_V6[]> GetUnsyncedCampaignsAsync(int deviceID, byte[] rowversion, int count);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedProductCount", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedProductCountResponse")]
    int GetUnsyncedProductCount(int deviceID, byte[] rowVersion);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetUnsyncedProductCount", ReplyAction="http://tempuri.org/ITsCloudService/GetUnsyncedProductCountResponse")]
    System.Threading.Tasks.Task<int> GetUnsyncedProductCountAsync(int deviceID, byte[] rowVersion);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetDeviceID", ReplyAction="http://tempuri.org/ITsCloudService/GetDeviceIDResponse")]
    int GetDeviceID(string hardwareID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetDeviceID", ReplyAction="http://tempuri.org/ITsCloudService/GetDeviceIDResponse")]
    System.Threading.Tasks.Task<int> GetDeviceIDAsync(string hardwareID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadProducts", ReplyAction="http://tempuri.org/ITsCloudService/UploadProductsResponse")]
    bool UploadProducts(int storeId, int chainID, RetailLinkWebService.Models.V6.CloudProductModel_V6[] products);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadProducts", ReplyAction="http://tempuri.org/ITsCloudService/UploadProductsResponse")]
    System.Threading.Tasks.Task<bool> UploadProductsAsync(int storeId, int chainID, RetailLinkWebService.Models.V6.CloudProductModel_V6[] products);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadBarcodes", ReplyAction="http://tempuri.org/ITsCloudService/UploadBarcodesResponse")]
    bool UploadBarcodes(int storeID, int chainID, RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[] barcodes);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadBarcodes", ReplyAction="http://tempuri.org/ITsCloudService/UploadBarcodesResponse")]
    System.Threading.Tasks.Task<bool> UploadBarcodesAsync(int storeID, int chainID, RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[] barcodes);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadBarcode2", ReplyAction="http://tempuri.org/ITsCloudService/UploadBarcode2Response")]
    void UploadBarcode2(RetailLinkWebService.Models.V6.CloudBarcodeModel_V6 barcode, bool addBarcode);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadBarcode2", ReplyAction="http://tempuri.org/ITsCloudService/UploadBarcode2Response")]
    System.Threading.Tasks.Task UploadBarcode2Async(RetailLinkWebService.Models.V6.CloudBarcodeModel_V6 barcode, bool addBarcode);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetBarcodeByBarcodeAndChainStore", ReplyAction="http://tempuri.org/ITsCloudService/GetBarcodeByBarcodeAndChainStoreResponse")]
    RetailLinkWebService.Models.V6.CloudBarcodeModel_V6 GetBarcodeByBarcodeAndChainStore(string barcode, int chainStoreID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetBarcodeByBarcodeAndChainStore", ReplyAction="http://tempuri.org/ITsCloudService/GetBarcodeByBarcodeAndChainStoreResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudBarcodeModel_V6> GetBarcodeByBarcodeAndChainStoreAsync(string barcode, int chainStoreID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetBarcodesByDetailID", ReplyAction="http://tempuri.org/ITsCloudService/GetBarcodesByDetailIDResponse")]
    RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[] GetBarcodesByDetailID(int detailID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetBarcodesByDetailID", ReplyAction="http://tempuri.org/ITsCloudService/GetBarcodesByDetailIDResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudBarcodeModel_V6[]> GetBarcodesByDetailIDAsync(int detailID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetTransactions", ReplyAction="http://tempuri.org/ITsCloudService/GetTransactionsResponse")]
    RetailLinkWebService.Models.V6.CloudTransactionModel_V6[] GetTransactions(int storeID, int chainID, byte[] lastRowversion);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetTransactions", ReplyAction="http://tempuri.org/ITsCloudService/GetTransactionsResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudTransactionModel_V6[]> GetTransactionsAsync(int storeID, int chainID, byte[] lastRowversion);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadInventory", ReplyAction="http://tempuri.org/ITsCloudService/UploadInventoryResponse")]
    bool UploadInventory(int storeId, int chainID, RetailLinkWebService.Models.V6.CloudInventoryModel_V6[] inventory);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadInventory", ReplyAction="http://tempuri.org/ITsCloudService/UploadInventoryResponse")]
    System.Threading.Tasks.Task<bool> UploadInventoryAsync(int storeId, int chainID, RetailLinkWebService.Models.V6.CloudInventoryModel_V6[] inventory);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadCampaigns", ReplyAction="http://tempuri.org/ITsCloudService/UploadCampaignsResponse")]
    bool UploadCampaigns(int storeID, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudCampaignModel_V6[] campaigns);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadCampaigns", ReplyAction="http://tempuri.org/ITsCloudService/UploadCampaignsResponse")]
    System.Threading.Tasks.Task<bool> UploadCampaignsAsync(int storeID, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudCampaignModel_V6[] campaigns);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadProductDetails", ReplyAction="http://tempuri.org/ITsCloudService/UploadProductDetailsResponse")]
    bool UploadProductDetails(int storeId, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudProductDetailModel_V6[] productDetails);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadProductDetails", ReplyAction="http://tempuri.org/ITsCloudService/UploadProductDetailsResponse")]
    System.Threading.Tasks.Task<bool> UploadProductDetailsAsync(int storeId, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudProductDetailModel_V6[] productDetails);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadProductInfos", ReplyAction="http://tempuri.org/ITsCloudService/UploadProductInfosResponse")]
    bool UploadProductInfos(int storeId, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudProductInfoModel_V6[] productInfos);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/UploadProductInfos", ReplyAction="http://tempuri.org/ITsCloudService/UploadProductInfosResponse")]
    System.Threading.Tasks.Task<bool> UploadProductInfosAsync(int storeId, int chainID, RetailLinkWebService.CloudService.Models.V6.CloudProductInfoModel_V6[] productInfos);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetHighestExternalIDFromDeviceID", ReplyAction="http://tempuri.org/ITsCloudService/GetHighestExternalIDFromDeviceIDResponse")]
    int GetHighestExternalIDFromDeviceID(int deviceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetHighestExternalIDFromDeviceID", ReplyAction="http://tempuri.org/ITsCloudService/GetHighestExternalIDFromDeviceIDResponse")]
    System.Threading.Tasks.Task<int> GetHighestExternalIDFromDeviceIDAsync(int deviceID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetOpenTransaction", ReplyAction="http://tempuri.org/ITsCloudService/GetOpenTransactionResponse")]
    RetailLinkWebService.Models.V6.CloudTransactionModel_V6 GetOpenTransaction(int deviceID, string startID, string endID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetOpenTransaction", ReplyAction="http://tempuri.org/ITsCloudService/GetOpenTransactionResponse")]
    System.Threading.Tasks.Task<RetailLinkWebService.Models.V6.CloudTransactionModel_V6> GetOpenTransactionAsync(int deviceID, string startID, string endID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetHighestGroupID", ReplyAction="http://tempuri.org/ITsCloudService/GetHighestGroupIDResponse")]
    int GetHighestGroupID(int deviceID, string startID, string endID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITsCloudService/GetHighestGroupID", ReplyAction="http://tempuri.org/ITsCloudService/GetHighestGroupIDResponse")]
    System.Threading.Tasks.Task<int> GetHighestGroupIDAsync(int deviceID, string startID, string endID);
}
