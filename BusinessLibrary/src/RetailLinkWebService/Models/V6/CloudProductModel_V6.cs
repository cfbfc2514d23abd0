namespace RetailLinkWebService.Models.V6 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloudProductModel_V6", Namespace="http://schemas.datacontract.org/2004/07/RetailLinkWebService.Models.V6")]
    public partial class CloudProductModel_V6 : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<decimal> CostField;
        
        private System.Nullable<bool> DeletedField;
        
        private string DescriptionField;
        
        private int DetailIDField;
        
        private System.Nullable<bool> ExpiredField;
        
        private System.Nullable<decimal> InPriceField;
        
        private System.Nullable<bool> InactiveField;
        
        private System.Nullable<decimal> IndicativePriceField;
        
        private System.Nullable<bool> IsNoDiscountProductField;
        
        private System.Nullable<int> LocationField;
        
        private string MaingroupField;
        
        private System.Nullable<int> MaingroupNoField;
        
        private System.Nullable<int> MaxStockField;
        
        private System.Nullable<int> MinStockField;
        
        private string NameField;
        
        private string Name2Field;
        
        private string ProductNoField;
        
        private byte[] RowversionField;
        
        private decimal SalesPriceField;
        
        private System.Nullable<int> StorageField;
        
        private string StorageLocationField;
        
        private string StorageNameField;
        
        private string SubgropupField;
        
        private System.Nullable<int> SubgroupNoField;
        
        private string SupplierField;
        
        private System.Nullable<int> SupplierNoField;
        
        private string SupplierProductNoField;
        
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
        public System.Nullable<decimal> Cost {
            get {
                return this.CostField;
            }
            set {
                this.CostField = value;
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
        public System.Nullable<decimal> InPrice {
            get {
                return this.InPriceField;
            }
            set {
                this.InPriceField = value;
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
        public System.Nullable<int> Location {
            get {
                return this.LocationField;
            }
            set {
                this.LocationField = value;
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
        public System.Nullable<int> MaxStock {
            get {
                return this.MaxStockField;
            }
            set {
                this.MaxStockField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> MinStock {
            get {
                return this.MinStockField;
            }
            set {
                this.MinStockField = value;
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
        public string ProductNo {
            get {
                return this.ProductNoField;
            }
            set {
                this.ProductNoField = value;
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
        public decimal SalesPrice {
            get {
                return this.SalesPriceField;
            }
            set {
                this.SalesPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Storage {
            get {
                return this.StorageField;
            }
            set {
                this.StorageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StorageLocation {
            get {
                return this.StorageLocationField;
            }
            set {
                this.StorageLocationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StorageName {
            get {
                return this.StorageNameField;
            }
            set {
                this.StorageNameField = value;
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
        public string Supplier {
            get {
                return this.SupplierField;
            }
            set {
                this.SupplierField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SupplierNo {
            get {
                return this.SupplierNoField;
            }
            set {
                this.SupplierNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SupplierProductNo {
            get {
                return this.SupplierProductNoField;
            }
            set {
                this.SupplierProductNoField = value;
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
