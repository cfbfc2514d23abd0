using Android.App;

namespace BusinessLibrary.Events {
    /// <summary>
    /// Event handler class for sending information about the sending object and the barcode scanned
    /// </summary>
    public class BarcodeScannedEventHandler {

        /// <summary>
        /// Method that initilizes all values
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="barCode">The scanned barcode</param>
        public BarcodeScannedEventHandler(object sender, string barCode) {
            Sender = sender;
            Cancel = false;
            BarCode = barCode;
        }

        /// <summary>
        /// Gets the scanned barcode
        /// </summary>
        public string BarCode {
            get;
        }

        /// <summary>
        /// Gets the sender
        /// </summary>
        public object Sender {
            get;
        }

        /// <summary>
        /// Gets or sets if the event should be canceled or not
        /// </summary>
        public bool Cancel {
            get;
            set;
        }
    }
}
