namespace RetailLinkWebService.CloudService.Models.V6 {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloudProductDetailModel_V6", Namespace="http://schemas.datacontract.org/2004/07/RetailLinkWebService.CloudService.Mo" +
        "dels.V6")]
    public partial class CloudProductDetailModel_V6 : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int ChainStoreIDField;
        
        private System.Nullable<decimal> CostField;
        
        private System.Nullable<bool> DeletedField;
        
        private int DetailIDField;
        
        private int IDField;
        
        private System.Nullable<decimal> InPriceField;
        
        private decimal InStockField;
        
        private System.Nullable<int> LocationField;
        
        private System.Nullable<int> MaxStockField;
        
        private System.Nullable<int> MinStockField;
        
        private string ProductNoField;
        
        private byte[] RowversionField;
        
        private decimal SalesPriceField;
        
        private System.Nullable<int> StorageField;
        
        private string StorageLocationField;
        
        private string StorageNameField;
        
        private string SupplierField;
        
        private System.Nullable<int> SupplierNoField;
        
        private string SupplierProductNoField;
        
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
        public int DetailID {
            get {
                return this.DetailIDField;
            }
            set {
                this.DetailIDField = value;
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
        public System.Nullable<decimal> InPrice {
            get {
                return this.InPriceField;
            }
            set {
                this.InPriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal InStock {
            get {
                return this.InStockField;
            }
            set {
                this.InStockField = value;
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
    }
}
