/*
 * Shows a message that no product was found for a barcode, and keeps listening for new scans while
 * it is open. Key events with the Multiple action are passed to BarCodeScannerHelper. On a
 * successful read the dialog plays a sound, stores the scanned characters and looks them up
 * through the AndroidContext. Only a failed lookup rewrites the message with the new barcode; a
 * found product leaves the text as it was. The OK button is the only way out.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using BusinessLibrary;
using BusinessLibrary.Barcodescanner;
using DTOLibrary;
using no.telsavia.handterminal;

namespace no.telsavia.handterminal.Dialogs
{
    public class CustomMessageDialog : DialogFragment, IDialogInterfaceOnKeyListener
    {
        private TextView tvMessage;
        private Button btnOk;
        /// <summary>
        /// Created in the constructor and used only in OnKey.
        /// </summary>
        private BarCodeScannerHelper barcodeHelper;

        private Activity callerActivity;
        private AndroidContext context;
        private string barcode;

        public CustomMessageDialog(Activity callerActivity, AndroidContext context, string barcode)
        {
            this.callerActivity = callerActivity;
            this.context = context;
            this.barcode = barcode;

            barcodeHelper = new BarCodeScannerHelper();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_message_dialog, container, false);
            tvMessage = view.FindViewById<TextView>(Resource.Id.tvMsg);
            btnOk = view.FindViewById<Button>(Resource.Id.btnOK);

            btnOk.Click += (object sender, System.EventArgs e) =>
            {
                Dismiss();
            };

            SetMessageText();

            // Non-cancelable, so the back key does not close the dialog either. Only OK dismisses
            // it.
            Dialog.SetCancelable(false);
            Dialog.SetCanceledOnTouchOutside(false);

            Dialog.SetOnKeyListener(this);

            return view;
        }

        public bool OnKey(IDialogInterface dialog, [Android.Runtime.GeneratedEnumAttribute] Keycode keyCode, KeyEvent e)
        {
            // Only Multiple events carry a character string in e.Characters, which is the value
            // read below. Returning false for every other action lets normal key handling
            // continue.
            if (e.Action != KeyEventActions.Multiple)
            {
                return false;
            }

            if (barcodeHelper.ReadInput(e, out _))
            {
                // play sound
                MediaPlayer player = MediaPlayer.Create(callerActivity, Resource.Raw.Barcode_readed);
                // Frees the player once the sound has finished.
                player.Completion += (s, a) => player.Release();
                player.Start();
                // set values
                barcode = e.Characters;
                SimpleProduct testProduct = context.Product.GetFromBarCode(barcode);
                if (testProduct == null)
                {
                    SetMessageText();
                }
                // The scan counts as handled whether or not a product was found.
                return true;
            }

            return false;
        }
        private void SetMessageText()
        {
            // Posts the update to the UI thread through the fragment's Activity, so the fragment
            // must be attached when this runs.
            Activity.RunOnUiThread(() =>
            {
                tvMessage.Text = $"Fant ikke produkt med strekkode {barcode}";
            });
        }
    }
}
