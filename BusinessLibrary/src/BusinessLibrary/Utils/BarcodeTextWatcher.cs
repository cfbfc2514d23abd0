/*
 * Raises BarcodeScanned when a single change to a text field inserts exactly 13 characters. It
 * passes the text from before the change and the text from the change start onward.
 * BeforeTextChanged captures the earlier text, since Android calls it ahead of OnTextChanged.
 */
using Android.Text;
using Java.Lang;
using System;
using BusinessLibrary.Events;

namespace BusinessLibrary.Utils
{
    public class BarcodeTextWatcher : Java.Lang.Object, ITextWatcher, INoCopySpan
    {
        public event Action<BarcodeScannedInTextViewEventHandler> BarcodeScanned;
        private string previousText;

        public BarcodeTextWatcher()
        {
        }

        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
            previousText = s.ToString();
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            if (count == 0)
            {
                return;
            }

            string sText = s.ToString();

            // When start is zero, or at or past the end of the text, the whole text is kept as it
            // is.
            if (start > 0 && sText.Length > start)
            {
                sText = sText.Substring(start);
            }

            if (count == 13) //assumer barcoden er 13 tegn...
            {
                //Barcode er skannet
                BarcodeScanned?.Invoke(new BarcodeScannedInTextViewEventHandler(null, previousText, sText));
            }
        }
    }
}
