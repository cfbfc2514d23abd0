namespace RetailLinkWebService.CloudService.Models.V6 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloudProductInfoModel_V6", Namespace="http://schemas.datacontract.org/2004/07/RetailLinkWebService.CloudService.Mo" +
        "dels.V6")]
    public partial class CloudProductInfoModel_V6 : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int ChainStoreIDField;
        
        private System.Nullable<System.DateTime> DeletedField;
        
        private string DescriptionField;
        
        private int DetailIDField;
        
        private System.Nullable<bool> ExpiredField;
        
        private int IDField;
        
        private System.Nullable<bool> InactiveField;
        
        private System.Nullable<decimal> IndicativePriceField;
        
        private System.Nullable<bool> IsNoDiscountProductField;
        
        private string MaingroupField;
        
        private System.Nullable<int> MaingroupNoField;
        
        private string NameField;
        
        private string Name2Field;
        
        private byte[] RowversionField;
        
        private string SubgropupField;
        
        private System.Nullable<int> SubgroupNoField;
        
        private System.Nullable<decimal> VatPercentField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ChainStoreID {
            get {
                return this.ChainStoreIDField;
            }
            set {
                this.ChainStoreIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Deleted {
            get {
                return this.DeletedField;
            }
            set {
                this.DeletedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DetailID {
            get {
                return this.DetailIDField;
            }
            set {
                this.DetailIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Expired {
            get {
                return this.ExpiredField;
            }
            set {
                this.ExpiredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Inactive {
            get {
                return this.InactiveField;
            }
            set {
                this.InactiveField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> IndicativePrice {
            get {
                return this.IndicativePriceField;
            }
            set {
                this.IndicativePriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> IsNoDiscountProduct {
            get {
                return this.IsNoDiscountProductField;
            }
            set {
                this.IsNoDiscountProductField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Maingroup {
            get {
                return this.MaingroupField;
            }
            set {
                this.MaingroupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> MaingroupNo {
            get {
                return this.MaingroupNoField;
            }
            set {
                this.MaingroupNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name2 {
            get {
                return this.Name2Field;
            }
            set {
                this.Name2Field = value;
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
        public string Subgropup {
            get {
                return this.SubgropupField;
            }
            set {
                this.SubgropupField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SubgroupNo {
            get {
                return this.SubgroupNoField;
            }
            set {
                this.SubgroupNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> VatPercent {
            get {
                return this.VatPercentField;
            }
            set {
                this.VatPercentField = value;
            }
        }
    }
}
