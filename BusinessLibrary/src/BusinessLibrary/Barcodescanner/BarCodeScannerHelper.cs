/*
 * Treats any input of five or more characters, from text fields or key events, as a barcode and
 * raises BarCode_Scanned. Subscribers can set Cancel on the args object. For text fields the
 * helper keeps the last accepted text for each view, and a canceled scan puts that text back.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Text;
using Android.Views;
using BusinessLibrary.Events;

namespace BusinessLibrary.Barcodescanner
{
    public class BarCodeScannerHelper
    {
        public event Action<BarcodeScannedEventHandler> BarCode_Scanned;

        /// <summary>
        /// Keyed by each view's native handle. Each entry holds the text last accepted for that
        /// view and starts empty on the view's first change.
        /// </summary>
        private Dictionary<IntPtr, string> textViewDictionary;
        public BarCodeScannerHelper()
        {
            textViewDictionary = new Dictionary<IntPtr, string>();
        }

        public void RegisterListnerToTextView(TextView textView)
        {
            textView.TextChanged += TextView_TextChanged;
        }

        private void TextView_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textView = sender as TextView;
            var value = e.Text.ToString();
            // Only the text from the change start to the end is tested. Typing one character at
            // the end yields a one-character string and no scan, while a pasted or scanned block
            // of five or more characters qualifies.
            var changedText = value.Substring(e.Start);

            if (!textViewDictionary.ContainsKey(textView.Handle))
            {
                textViewDictionary.Add(textView.Handle, "");
            }

            var eventArgs = ReadInput(textView, changedText);

            if (eventArgs != null && eventArgs.Cancel)
            {
                // The handler is detached while the saved text is restored. Otherwise the restore
                // would re-enter this method and be read as new input.
                textView.TextChanged -= TextView_TextChanged;
                textView.Text = textViewDictionary[textView.Handle];
                textView.TextChanged += TextView_TextChanged;
            }
            else
            {
                textViewDictionary[textView.Handle] = value;
            }
        }


        public bool ReadInput(string barCode)
        {
            return ReadInput(null, barCode) != null;
        }

        public BarcodeScannedEventHandler ReadInput(object sender, string barCode)
        {
            if (IsBarCode(barCode))
            {
                var eventArgs = new BarcodeScannedEventHandler(sender, barCode);

                BarCode_Scanned?.Invoke(eventArgs);

                return eventArgs;
            }

            return null;
        }

        public bool ReadInput(KeyEvent keyEvent, out bool cancel)
        {
            cancel = false;

            if (keyEvent == null) return false;

            var eventArgs = ReadInput(keyEvent, keyEvent.Characters);

            if(eventArgs != null)
            {
                cancel = eventArgs.Cancel;
            }

            return eventArgs != null;
        }

        private bool IsBarCode(string input)
        {
            return input?.Length >= 5;
        }
    }
}
