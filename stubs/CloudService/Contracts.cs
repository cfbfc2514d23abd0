// Stand-in for the cloud server: the server's own copies of the SOAP contracts the app's client uses
// (ITsCloudService and the error-report web service). Not the real service.
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace CloudService
{
    [ServiceContract(Name = "ITsCloudService", Namespace = "http://tempuri.org/")]
    public interface ITsCloudService
    {
        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetDeviceID", ReplyAction = "http://tempuri.org/ITsCloudService/GetDeviceIDResponse")]
        int GetDeviceID(string hardwareID);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetChainStoreIDByDeviceID", ReplyAction = "http://tempuri.org/ITsCloudService/GetChainStoreIDByDeviceIDResponse")]
        int? GetChainStoreIDByDeviceID(int deviceID);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetHighestExternalIDFromDeviceID", ReplyAction = "http://tempuri.org/ITsCloudService/GetHighestExternalIDFromDeviceIDResponse")]
        int GetHighestExternalIDFromDeviceID(int deviceID);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetHighestGroupID", ReplyAction = "http://tempuri.org/ITsCloudService/GetHighestGroupIDResponse")]
        int GetHighestGroupID(int deviceID, string startID, string endID);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetUpdatePath", ReplyAction = "http://tempuri.org/ITsCloudService/GetUpdatePathResponse")]
        string GetUpdatePath(int deviceID, int appVersion);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/UpdateDeviceInfo", ReplyAction = "http://tempuri.org/ITsCloudService/UpdateDeviceInfoResponse")]
        bool UpdateDeviceInfo(DeviceModel_V6 device);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetDeviceByID", ReplyAction = "http://tempuri.org/ITsCloudService/GetDeviceByIDResponse")]
        DeviceModel_V6 GetDeviceByID(int deviceID);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetStoreNameByChainStoreID", ReplyAction = "http://tempuri.org/ITsCloudService/GetStoreNameByChainStoreIDResponse")]
        string GetStoreNameByChainStoreID(int chainStoreID);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetUnsyncedProducts", ReplyAction = "http://tempuri.org/ITsCloudService/GetUnsyncedProductsResponse")]
        CloudProductModel_V6[] GetUnsyncedProducts(int deviceID, byte[] rowversion, int count);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetUnsyncedBarCodes", ReplyAction = "http://tempuri.org/ITsCloudService/GetUnsyncedBarCodesResponse")]
        CloudBarcodeModel_V6[] GetUnsyncedBarCodes(int deviceID, byte[] rowversion, int count);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetUnsyncedInventory", ReplyAction = "http://tempuri.org/ITsCloudService/GetUnsyncedInventoryResponse")]
        CloudInventoryModel_V6[] GetUnsyncedInventory(int deviceID, byte[] rowversion, int count);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/GetUnsyncedCampaigns", ReplyAction = "http://tempuri.org/ITsCloudService/GetUnsyncedCampaignsResponse")]
        CloudCampaignModel_V6[] GetUnsyncedCampaigns(int deviceID, byte[] rowversion, int count);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/UploadTransaction", ReplyAction = "http://tempuri.org/ITsCloudService/UploadTransactionResponse")]
        bool UploadTransaction(int deviceID, CloudTransactionModel_V6[] transactions);

        [OperationContract(Action = "http://tempuri.org/ITsCloudService/SendError", ReplyAction = "http://tempuri.org/ITsCloudService/SendErrorResponse")]
        void SendError(int deviceID, string error);
    }

    // The client declares Action "http://tempuri.org/RapporterUnntak_v3" and ReplyAction "*".
    [ServiceContract(Name = "IWebServiceSoap", Namespace = "http://tempuri.org/")]
    public interface IWebServiceSoap
    {
        [OperationContract(Action = "http://tempuri.org/RapporterUnntak_v3", ReplyAction = "http://tempuri.org/IWebServiceSoap/RapporterUnntak_v3Response")]
        bool RapporterUnntak_v3(ExceptionInfo info);
    }

    [DataContract(Name = "ExceptionInfo", Namespace = "http://tempuri.org/")]
    public class ExceptionInfo
    {
        [DataMember] public string Programnavn { get; set; }
        [DataMember] public string Programfunksjon { get; set; }
        [DataMember] public string Versjonsnummer { get; set; }
        [DataMember] public string Kundeinfo { get; set; }
        [DataMember] public string ExceptionType { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public string StackTrace { get; set; }
        [DataMember] public string Comment { get; set; }
        [DataMember] public string FormTitle { get; set; }
        [DataMember] public bool Critical { get; set; }
        [DataMember] public DateTime Time { get; set; }
    }

    [DataContract(Name = "DeviceModel_V6", Namespace = "http://schemas.datacontract.org/2004/07/RetailLinkWebService.Models.V6")]
    public class DeviceModel_V6
    {
        [DataMember] public string Alias { get; set; }
        [DataMember] public string BlockedState { get; set; }
        [DataMember] public int? ChainStoreID { get; set; }
        [DataMember] public string HardwareID { get; set; }
        [DataMember] public int ID { get; set; }
        [DataMember] public string Model { get; set; }
        [DataMember] public string OS { get; set; }
        [DataMember] public byte[] RowVersion { get; set; }
    }

    [DataContract(Name = "CloudTransactionModel_V6", Namespace = "http://schemas.datacontract.org/2004/07/RetailLinkWebService.Models.V6")]
    public class CloudTransactionModel_V6
    {
        [DataMember] public string ActionID { get; set; }
        [DataMember] public string ActionValues { get; set; }
        [DataMember] public DateTime DateTime { get; set; }
        [DataMember] public int DeviceID { get; set; }
        [DataMember] public int ExternalID { get; set; }
        [DataMember] public int? GroupID { get; set; }
        [DataMember] public int ID { get; set; }
    }

    [DataContract(Name = "CloudProductModel_V6", Namespace = "http://schemas.datacontract.org/2004/07/RetailLinkWebService.Models.V6")]
    public class CloudProductModel_V6
    {
        [DataMember] public decimal? Cost { get; set; }
        [DataMember] public bool? Deleted { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public int DetailID { get; set; }
        [DataMember] public bool? Expired { get; set; }
        [DataMember] public decimal? InPrice { get; set; }
        [DataMember] public bool? Inactive { get; set; }
        [DataMember] public decimal? IndicativePrice { get; set; }
        [DataMember] public bool? IsNoDiscountProduct { get; set; }
        [DataMember] public int? Location { get; set; }
        [DataMember] public string Maingroup { get; set; }
        [DataMember] public int? MaingroupNo { get; set; }
        [DataMember] public int? MaxStock { get; set; }
        [DataMember] public int? MinStock { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Name2 { get; set; }
        [DataMember] public string ProductNo { get; set; }
        [DataMember] public byte[] Rowversion { get; set; }
        [DataMember] public decimal SalesPrice { get; set; }
        [DataMember] public int? Storage { get; set; }
        [DataMember] public string StorageLocation { get; set; }
        [DataMember] public string StorageName { get; set; }
        [DataMember] public string Subgropup { get; set; }
        [DataMember] public int? SubgroupNo { get; set; }
        [DataMember] public string Supplier { get; set; }
        [DataMember] public int? SupplierNo { get; set; }
        [DataMember] public string SupplierProductNo { get; set; }
        [DataMember] public decimal? VatPercent { get; set; }
    }

    [DataContract(Name = "CloudBarcodeModel_V6", Namespace = "http://schemas.datacontract.org/2004/07/RetailLinkWebService.Models.V6")]
    public class CloudBarcodeModel_V6
    {
        [DataMember] public string Barcode { get; set; }
        [DataMember] public string BarcodeFormatted { get; set; }
        [DataMember] public bool Deleted { get; set; }
        [DataMember] public int DetailID { get; set; }
        [DataMember] public byte[] RowVersion { get; set; }
    }

    [DataContract(Name = "CloudInventoryModel_V6", Namespace = "http://schemas.datacontract.org/2004/07/RetailLinkWebService.Models.V6")]
    public class CloudInventoryModel_V6
    {
        [DataMember] public decimal Amount { get; set; }
        [DataMember] public int ProductDetailID { get; set; }
        [DataMember] public byte[] Rowversion { get; set; }
    }

    [DataContract(Name = "CloudCampaignModel_V6", Namespace = "http://schemas.datacontract.org/2004/07/RetailLinkWebService.CloudService.Models.V6")]
    public class CloudCampaignModel_V6
    {
        [DataMember] public bool? Active { get; set; }
        [DataMember] public string CampaignDescription { get; set; }
        [DataMember] public int CampaignID { get; set; }
        [DataMember] public string CampaignName { get; set; }
        [DataMember] public string CouponCode { get; set; }
        [DataMember] public bool CustomerClubNewMembersOnly { get; set; }
        [DataMember] public bool CustomerClubOnly { get; set; }
        [DataMember] public string CustomerGroupNo { get; set; }
        [DataMember] public bool DailyTimeLimit { get; set; }
        [DataMember] public bool? Deleted { get; set; }
        [DataMember] public decimal? DiscountPercent { get; set; }
        [DataMember] public decimal? DiscountPrice { get; set; }
        [DataMember] public int? FreeCount { get; set; }
        [DataMember] public DateTime FromDate { get; set; }
        [DataMember] public int LineID { get; set; }
        [DataMember] public int MinimumQuantity { get; set; }
        [DataMember] public int? ProductDetailID { get; set; }
        [DataMember] public string Question { get; set; }
        [DataMember] public int? RewardDetailID { get; set; }
        [DataMember] public int RewardType { get; set; }
        [DataMember] public int? RewardZoneID { get; set; }
        [DataMember] public byte[] Rowversion { get; set; }
        [DataMember] public int? StoreGroupID { get; set; }
        [DataMember] public int StoreID { get; set; }
        [DataMember] public DateTime ToDate { get; set; }
        [DataMember] public int TriggerType { get; set; }
        [DataMember] public int? ZoneID { get; set; }
    }
}
