using Android.Widget;

namespace BusinessLibrary.Events {

    /// <summary>
    /// Class for sending information about a barcode read on a text view
    /// </summary>
    public class BarcodeScannedInTextViewEventHandler {

        /// <summary>
        /// Method that initialize the object with all information needed
        /// </summary>
        /// <param name="sender">The sendint text view</param>
        /// <param name="oldText">The text previously in the text view</param>
        /// <param name="barCode">The scanned barcode</param>
        public BarcodeScannedInTextViewEventHandler(TextView sender, string oldText, string barCode) {
            Sender = sender;
            OldText = oldText;
            BarCode = barCode;
        }

        /// <summary>
        /// The previous text in the text view
        /// </summary>
        public string OldText {
            get;
        }

        /// <summary>
        /// The scanned barcode
        /// </summary>
        public string BarCode {
            get;
        }

        /// <summary>
        /// The sender
        /// </summary>
        public TextView Sender {
            get;
        }
    }
}
