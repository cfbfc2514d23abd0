/*
 * Dialog for putting scanned articles on offer. The user types a value into one field, either a
 * price with a "Kr " prefix or a percent with a " %" suffix, and then scans a barcode into that
 * same field. NewValue_Changed treats any single insertion of five or more characters as a scan:
 * it cuts the scan out as the barcode, restores the typed value, checks it and looks the product
 * up through the shared AndroidContext. OnKey blocks keystrokes that would make the value
 * unparsable, or above 100 in percent mode. The button sets Submit, passes the field text to
 * CampaignDialogClosed and dismisses the dialog.
 */
using System;
using System.Linq;
using Android.App;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using BusinessLibrary;
using DTOLibrary;
using no.telsavia.handterminal.BackgroundService;
using no.telsavia.handterminal.Dialogs;
using DTOLibrary.Campaign;

namespace no.telsavia.handterminal.Fragments
{
    /// <summary>
    /// Campaign fragment inflated by the dialog.
    /// </summary>
    public class CampainFragment : DialogFragment, View.IOnKeyListener
    {
        /// <summary>
        /// Raised by the button handler just before dismissal. It receives the raw field text with
        /// any "Kr " or " %" decoration, or "----" when the value was left empty.
        /// </summary>
        public System.Action<string> CampaignDialogClosed;

        #region Properties

        private RadioButton rbPercent;
        private RadioButton rbPrice;
        private EditText etNewValue;
        private TextView tvScannedProduct;

        public bool IsPercent => rbPercent.Checked;

        /// <summary>
        /// Strips the decoration, turns '.' into ',' and parses with the current culture, so "Kr
        /// 49.90" becomes "49,90" and the result depends on the device's decimal separator.
        /// Anything unparsable, including an empty field, gives 0 instead of an error.
        /// </summary>
        public decimal NewValue
        {
            get
            {
                string value = this.etNewValue.Text.Replace(".", ",")
                    .Replace("Kr ", "").Replace(" %", "");
                if (decimal.TryParse(value, out decimal result))
                    return result;

                return 0;
            }
        }
            
        /// <summary>
        /// Set only by the button handler. Callers read it through Submit after
        /// CampaignDialogClosed fires.
        /// </summary>
        private bool submit;

        public bool Submit => submit;

        #endregion

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            submit = false;
        }

        /// <summary>
        /// Result of the last barcode lookup. It is null until a scan matches a product, and
        /// SendCampaignTransaction reads it, so it must be set before that method runs.
        /// </summary>
        SimpleProduct currentProduct = null;
        AndroidContext context = null;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.CampaignFragment, container, false);

            rbPercent = view.FindViewById<RadioButton>(Resource.Id.rbPercent);
            rbPrice = view.FindViewById<RadioButton>(Resource.Id.rbPrice);
            var btnCampaigin = view.FindViewById<Button>(Resource.Id.btnChangeCampaign);
            etNewValue = view.FindViewById<EditText>(Resource.Id.etNewPrice);
            tvScannedProduct = view.FindViewById<TextView>(Resource.Id.tvProductScanned);

            // Puts the cursor after any preset text so that typed digits follow it.
            etNewValue.SetSelection(etNewValue.Text.Length);

            // The key listener filters typed characters one by one. The TextChanged handler picks
            // up insertions of five or more characters and treats them as barcode scans.
            etNewValue.SetOnKeyListener(this);
            etNewValue.TextChanged += NewValue_Changed;
            rbPrice.CheckedChange += RadioButton_CheckedChanged;
            rbPercent.CheckedChange += RadioButton_CheckedChanged;
            btnCampaigin.Click += BtnCampaign_Click;

            // Taps outside the dialog do not dismiss it.
            Dialog.SetCanceledOnTouchOutside(false);
            etNewValue.Touch += NewValue_Touch;
            Dialog.SetTitle("Sett på tilbud");

            // Shared instance used for product lookup, product updates and campaign transaction
            // inserts.
            context = AndroidContext.GetInstance();
            return view;
        }


        private void NewValue_Touch(object sender, View.TouchEventArgs e)
        {
            // Keeps the soft keyboard hidden when the field is touched and lets the window resize.
            Dialog.Window.SetSoftInputMode(SoftInput.AdjustResize | SoftInput.StateAlwaysHidden);
        }

        private void NewValue_Changed(object sender, TextChangedEventArgs e)
        {
            // Only an insertion of at least five characters counts as a barcode scan. Ordinary
            // typing, one character at a time, passes through untouched.
            if (e.AfterCount < 5)
                return;
       
            var et = sender as EditText;
            // The handler unhooks itself while it rewrites the text, because setting et.Text
            // raises TextChanged again and would re-enter this handler. It is hooked back right
            // after.
            etNewValue.TextChanged -= NewValue_Changed;
            String barcode= "";
            if (et.Text.Contains("Kr"))
            {
                // Price mode. e.Text is the full new text, so everything before e.Start is the
                // typed value and the rest is the scan. Example: "Kr 49" followed by a 13-digit
                // scan at position 5 restores "Kr 49" and takes the 13 digits as the barcode.
                et.Text = e.Text.ToString().Substring(0, e.Start);
                barcode = e.Text.ToString().Substring(e.Start);
                etNewValue.SetSelection(e.Start);
            }
            else
            {
                // Percent mode. The scan was inserted before the " %" suffix, so the value before
                // e.Start is kept and the suffix is added back. The barcode runs from e.Start up
                // to, but not including, the last character of the new text.
                et.Text = e.Text.ToString().Substring(0,e.Start) + " %";
                barcode = e.Text.ToString().Substring(e.Start, e.Text.Count() - 1 - e.Start);
                etNewValue.SetSelection(e.Start);
            }
            etNewValue.TextChanged += NewValue_Changed;


            // The restored value is checked before any lookup. A scan made with no valid value
            // entered only shows a toast and never reaches the product lookup.
            if (NewValueIsLegal(et.Text))
            {
                SimpleProduct product = this.ProductWithArticleExists(barcode);
                if (product != null)
                {
                    string compareValue = et.Text;
                    decimal cValue;

                    // A price above the product's normal SalesPrice is rejected with a toast and
                    // the product is not updated. A failed parse leaves cValue at 0, which passes
                    // this check.
                    if (compareValue.Contains("Kr"))
                    {
                        compareValue = compareValue.Replace("Kr ", "").Replace(".", ",");
                        compareValue = compareValue.Trim();
                        decimal.TryParse(compareValue, out cValue);

                        if (cValue > product.SalesPrice)
                        {
                            Toast.MakeText(Application.Context, "Tilbudspris er høyere enn vanlig pris", ToastLength.Short).Show();
                            return;
                        }
                    }

                    else if (compareValue.Contains("%"))
                    {
                        compareValue = compareValue.Replace(" %", "").Replace(".", ",");
                        compareValue = compareValue.Trim();
                        decimal.TryParse(compareValue, out cValue);

                        // Percent values over 100 are rejected the same way.
                        if (cValue > 100)
                        {
                            Toast.MakeText(Application.Context, "Tilbudsposent kan ikke være større enn 100", ToastLength.Short).Show();
                            return;
                        }
                    }
                    // Reached only for a found product whose value passed the checks. It shows the
                    // product's name and calls Product.Update on it.
                    this.tvScannedProduct.Text = "Satt tilbud på artikkel " + product.Name;
                    this.context.Product.Update(product);
                }
            }
        }

        /// <summary>
        /// Builds a campaign line for currentProduct from the field value and the selected mode. It
        /// inserts the line through the shared context, then runs the transaction sync.
        /// currentProduct must already be set by a successful scan.
        /// </summary>
        private void SendCampaignTransaction()
        {
            decimal newValue = NewValue;

            // Percent input is stored as a fraction, so 25 becomes 0.25. A price is stored as
            // entered.
            if (IsPercent)
                newValue = newValue / 100;

            CampaignTransactionDTO ctDTO = new CampaignTransactionDTO();
            ctDTO.DetailID = currentProduct.DetailID;
            ctDTO.IsPercent = this.IsPercent;
            ctDTO.NewValue = newValue;
            context.CampaignTransaction.Insert(ctDTO);
            Toast.MakeText(Application.Context, "Kampanjelinje er opprettet", ToastLength.Long).Show();

            // Runs the TransactionSync sync immediately after the insert.
            new MainSync().Sync(typeof(TransactionSync));
        }

        /// <summary>
        /// Removes "Kr", "%" and surrounding whitespace, then checks that the rest parses as a
        /// decimal. An empty remainder, as from a bare "Kr " template, fails and shows a toast
        /// asking for a value before scanning.
        /// </summary>
        private bool NewValueIsLegal(string newValue)
        {
            newValue = newValue.Replace(".", ",");
            newValue = newValue.Replace("Kr", "");
            newValue = newValue.Replace("%", "");
            newValue = newValue.Trim();


            if (decimal.TryParse(newValue, out decimal value))
                return true;
            else
            {
                Toast.MakeText(Application.Context, "Legg inn gyldig verdi før skanning av strekkode", ToastLength.Short).Show();
                return false;
            }
        }

        /// <summary>
        /// Looks the barcode up and stores the result in currentProduct. On a miss it plays a
        /// sound, opens a CustomMessageDialog showing the barcode and returns null. On a hit it
        /// also publishes the product as AndroidContext.CurrentProduct.
        /// </summary>
        private SimpleProduct ProductWithArticleExists(string barcode)
        {
            UpdateCurrentProductFromBarcode(barcode);

            if(currentProduct == null)
            {
                MediaPlayer player = MediaPlayer.Create(Application.Context, Resource.Raw.granted);
                // Each player releases itself once playback completes.
                player.Completion += (s, a) => player.Release();
                player.Start();

                var dia = new CustomMessageDialog(Activity, this.context, barcode);
                dia.Show(this.FragmentManager, "MessageDialog");

                return null; //ingen matchende etiler er funne!!!
            }
            
            //Legg til i context
            AndroidContext.CurrentProduct = currentProduct;
            return currentProduct;
       }

        private void UpdateCurrentProductFromBarcode(string barcode)
        {
            currentProduct = context.Product.GetFromBarCode(barcode);
        }

        /// <summary>
        /// Clears the field, then writes the template chosen by the sender's label text: either a
        /// prefix with the cursor after it, or a suffix with the cursor before it.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            var rb = sender as RadioButton;

            etNewValue.Text = "";

            if (rb.Text == "Prosent")
            {
                etNewValue.Text = "Kr ";
                etNewValue.SetSelection(etNewValue.Text.Length);
            }  
            else if (rb.Text == "Pris")
            {
                etNewValue.Text = " %";
                etNewValue.SetSelection(0);
            }  


            etNewValue.Invalidate();
        }

        private void BtnCampaign_Click(object sender, EventArgs e)
        {
            var button = sender as Button;

            // Only the btnChangeCampaign button counts as a submit. Any other sender closes the
            // dialog with Submit false.
            if (Resources.GetResourceEntryName(button.Id) == "btnChangeCampaign")
            {
                string value = etNewValue.Text.Replace(".", ",");
                value = value.Replace("Kr", "");
                value = value.Replace("%", "");
                value = value.Trim();

                // An empty value is allowed and is replaced by "----". A non-empty value that does
                // not parse shows a toast and keeps the dialog open.
                if (!string.IsNullOrEmpty(value) && !decimal.TryParse(value, out decimal parsedValue))
                {
                    Toast.MakeText(this.Context, "Du må skrive inn en gyldig verdi", ToastLength.Long).Show();
                    return;
                }
                if (value == "")
                    etNewValue.Text = "----";
                submit = true;
            }
            else
                submit = false;

            CampaignDialogClosed?.Invoke(etNewValue.Text);// Call for main activity to update
            Dismiss();

        }

        /// <summary>
        /// Predicts the field text after inserting the pressed character at the cursor. It returns
        /// true, consuming the key, when that text would not parse or, in percent mode, would
        /// exceed 100. Example: "10 %" with the cursor after "10" and '5' pressed gives "105", so
        /// the key is blocked. Keys with no Unicode character, such as Backspace, report 0 and
        /// pass.
        /// </summary>
        public bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            EditText editText = null;

            // Only the etNewPrice field is filtered. For any other view editText stays null and
            // every key passes.
            if (Resources.GetResourceEntryName(v.Id) == "etNewPrice")
                editText = v as EditText;

            if (e.Action == KeyEventActions.Down)
            {
                if (editText != null && e.UnicodeChar != 0)
                {
                    String value = editText.Text.Insert(editText.SelectionStart, ((char)e.UnicodeChar).ToString());
                    decimal result;

                    if (rbPercent.Checked)
                    {
                        value = value.Replace(" %", "");
                        value = value.Replace(".", ",");
                        if (!decimal.TryParse(value, out result) || result > 100)
                        {
                            return true;
                        }
                    }
                    if (!rbPercent.Checked)
                    {
                        value = value.Replace("Kr ", "");
                        value = value.Replace(".", ",");
                        if (!decimal.TryParse(value, out result))
                        {
                            return true;
                        }
                    }
                }
            }


            // Returning false lets the key reach the field as usual.
            return false;
        }
    }
}
