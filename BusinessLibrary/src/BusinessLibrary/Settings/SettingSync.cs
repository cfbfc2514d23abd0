using BusinessLibrary.Utils;

namespace BusinessLibrary.Settings {
    
    /// <summary>
    /// General settings that define how data is synchronized to and from the cloud. These
    /// shoud be set during setup and not during regular use of the terminal
    /// </summary>
    public class SettingSync : SettingsBase {

        public SettingSync(SettingsHandler settingsHandler) : base(settingsHandler) { }

        /// <summary>
        /// Gets the rowversion for the last product that was synchronized from the cloud
        /// </summary>
        public byte[] LastProductRowversion {
            get {
                string stringValue = ReadString("LastProductRowversion", "");
                if (stringValue == null) {
                    return null; 
                }
                return ByteArrayUtils.StringToByteArray(stringValue);
            }
            set {
                WriteString("LastProductRowversion", ByteArrayUtils.GetHex(value));
            }
        }

        /// <summary>
        /// Gets the rowversion for the last barcode that was synchronized from the cloud
        /// </summary>
        public byte[] LastBarcodeRowversion {
            get {
                string stringValue = ReadString("LastBarcodeRowversion", "");
                if (stringValue == null) {
                    return null;
                }
                return ByteArrayUtils.StringToByteArray(stringValue);
            }
            set {
                WriteString("LastBarcodeRowversion", ByteArrayUtils.GetHex(value));
            }
        }

        /// <summary>
        /// Gets the rowversion for the last inventory row that has been synchronized with the cloud
        /// </summary>
        public byte[] LastInventoryRowVersion {
            get {
                string stringValue = ReadString("LastInventoryRowversion", "");
                if (stringValue == null) {
                    return null;
                }
                return ByteArrayUtils.StringToByteArray(stringValue);
            }
            set {
                WriteString("LastInventoryRowversion", ByteArrayUtils.GetHex(value));
            }
        }

        /// <summary>
        /// Gets the rowversion for the last special price / campaign row that has been synchronized
        /// with the cloud
        /// </summary>
        public byte[] LastCampaignRowVersion {
            get {
                string stringValue = ReadString("LastCampaignRowversion", "");
                if (stringValue == null) {
                    return null;
                }
                return ByteArrayUtils.StringToByteArray(stringValue);
            }
            set {
                WriteString("LastCampaignRowversion", ByteArrayUtils.GetHex(value));
            }
        }

        /// <summary>
        /// Gets or sets when the last synchronization with the cloud took place
        /// </summary>
        public string LastSynchronized {
            get {
                return ReadString("LastSynchronized", "");
            }
            set {
                WriteString("LastSynchronized", value);
            }
        }
    }
}
