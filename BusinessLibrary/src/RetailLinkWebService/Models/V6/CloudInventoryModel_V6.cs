namespace RetailLinkWebService.Models.V6 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloudInventoryModel_V6", Namespace="http://schemas.datacontract.org/2004/07/RetailLinkWebService.Models.V6")]
    public partial class CloudInventoryModel_V6 : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private decimal AmountField;
        
        private int ProductDetailIDField;
        
        private byte[] RowversionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Amount {
            get {
                return this.AmountField;
            }
            set {
                this.AmountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProductDetailID {
            get {
                return this.ProductDetailIDField;
            }
            set {
                this.ProductDetailIDField = value;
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
    }
}
