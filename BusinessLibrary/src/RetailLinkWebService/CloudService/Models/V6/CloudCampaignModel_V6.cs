namespace RetailLinkWebService.CloudService.Models.V6 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloudCampaignModel_V6", Namespace="http://schemas.datacontract.org/2004/07/RetailLinkWebService.CloudService.Mo" +
        "dels.V6")]
    public partial class CloudCampaignModel_V6 : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<bool> ActiveField;
        
        private string CampaignDescriptionField;
        
        private int CampaignIDField;
        
        private string CampaignNameField;
        
        private string CouponCodeField;
        
        private bool CustomerClubNewMembersOnlyField;
        
        private bool CustomerClubOnlyField;
        
        private string CustomerGroupNoField;
        
        private bool DailyTimeLimitField;
        
        private System.Nullable<bool> DeletedField;
        
        private System.Nullable<decimal> DiscountPercentField;
        
        private System.Nullable<decimal> DiscountPriceField;
        
        private System.Nullable<int> FreeCountField;
        
        private System.DateTime FromDateField;
        
        private int LineIDField;
        
        private int MinimumQuantityField;
        
        private System.Nullable<int> ProductDetailIDField;
        
        private string QuestionField;
        
        private System.Nullable<int> RewardDetailIDField;
        
        private int RewardTypeField;
        
        private System.Nullable<int> RewardZoneIDField;
        
        private byte[] RowversionField;
        
        private System.Nullable<int> StoreGroupIDField;
        
        private int StoreIDField;
        
        private System.DateTime ToDateField;
        
        private int TriggerTypeField;
        
        private System.Nullable<int> ZoneIDField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Active {
            get {
                return this.ActiveField;
            }
            set {
                this.ActiveField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CampaignDescription {
            get {
                return this.CampaignDescriptionField;
            }
            set {
                this.CampaignDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CampaignID {
            get {
                return this.CampaignIDField;
            }
            set {
                this.CampaignIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CampaignName {
            get {
                return this.CampaignNameField;
            }
            set {
                this.CampaignNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CouponCode {
            get {
                return this.CouponCodeField;
            }
            set {
                this.CouponCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CustomerClubNewMembersOnly {
            get {
                return this.CustomerClubNewMembersOnlyField;
            }
            set {
                this.CustomerClubNewMembersOnlyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CustomerClubOnly {
            get {
                return this.CustomerClubOnlyField;
            }
            set {
                this.CustomerClubOnlyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerGroupNo {
            get {
                return this.CustomerGroupNoField;
            }
            set {
                this.CustomerGroupNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DailyTimeLimit {
            get {
                return this.DailyTimeLimitField;
            }
            set {
                this.DailyTimeLimitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Deleted {
            get {
                return this.DeletedField;
            }
            set {
                this.DeletedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> DiscountPercent {
            get {
                return this.DiscountPercentField;
            }
            set {
                this.DiscountPercentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> DiscountPrice {
            get {
                return this.DiscountPriceField;
            }
            set {
                this.DiscountPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> FreeCount {
            get {
                return this.FreeCountField;
            }
            set {
                this.FreeCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FromDate {
            get {
                return this.FromDateField;
            }
            set {
                this.FromDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LineID {
            get {
                return this.LineIDField;
            }
            set {
                this.LineIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MinimumQuantity {
            get {
                return this.MinimumQuantityField;
            }
            set {
                this.MinimumQuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ProductDetailID {
            get {
                return this.ProductDetailIDField;
            }
            set {
                this.ProductDetailIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Question {
            get {
                return this.QuestionField;
            }
            set {
                this.QuestionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> RewardDetailID {
            get {
                return this.RewardDetailIDField;
            }
            set {
                this.RewardDetailIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RewardType {
            get {
                return this.RewardTypeField;
            }
            set {
                this.RewardTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> RewardZoneID {
            get {
                return this.RewardZoneIDField;
            }
            set {
                this.RewardZoneIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Rowversion {
            get {
                return this.RowversionField;
            }
            set {
                this.RowversionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> StoreGroupID {
            get {
                return this.StoreGroupIDField;
            }
            set {
                this.StoreGroupIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StoreID {
            get {
                return this.StoreIDField;
            }
            set {
                this.StoreIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ToDate {
            get {
                return this.ToDateField;
            }
            set {
                this.ToDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TriggerType {
            get {
                return this.TriggerTypeField;
            }
            set {
                this.TriggerTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ZoneID {
            get {
                return this.ZoneIDField;
            }
            set {
                this.ZoneIDField = value;
            }
        }
    }
}
