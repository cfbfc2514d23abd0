/*
 * Dialog that lists the barcodes attached to one article detail and lets the user add barcodes by
 * scanning or remove a selected one. Scanned input arrives through OnKey and is checked for length
 * and for existing entries. It is then inserted, ignored as a duplicate, or moved from another
 * article after the user confirms. Each insert, move and delete writes to the barcode store held
 * by AndroidContext, reloads the list through UpdateAdapter and records a Transaction for later
 * synchronisation with the server.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using no.telsavia.handterminal.Adapters;
using BusinessLibrary;
using BusinessLibrary.Barcodescanner;
using BusinessLibrary.Utils;
using System;
using Android.OS;
using Android.Runtime;
using BusinessLibrary.Common;
using System.Linq;
using DTOLibrary;
using no.telsavia.handterminal.ProductSearch;

namespace no.telsavia.handterminal.Dialogs
{
    class EditBarcodeDialog : DialogFragment, IDialogInterfaceOnKeyListener
    {
        /// <summary>
        /// Identifies the article detail whose barcodes are shown; new barcodes are stored with
        /// this id.
        /// </summary>
        private int currentDetailID;
        private EditBarcodeAdapter adapter;
        private AndroidContext context;
        private ListView listView;
        private Button btnQuit;
        private Button btnRemove;
        private BarCodeScannerHelper barcodeHelper;

        public EditBarcodeDialog(int currentDetailID)
        {
            this.currentDetailID = currentDetailID;
            this.context = AndroidContext.GetInstance();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.edit_barcode_fragment, container, false);

            GetViews(view);
            SetHandlers();
            UpdateAdapter();

            // Created after the views are set up; OnKey returns false until it exists.
            barcodeHelper = new BarCodeScannerHelper();

            Dialog.SetOnKeyListener(this);
            // Taps outside the dialog do not close it.
            Dialog.SetCanceledOnTouchOutside(false);
            return view;
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }

        private void GetViews(View v)
        {
            listView = v.FindViewById<ListView>(Resource.Id.editbarcode_barcodeListView);
            btnQuit = v.FindViewById<Button>(Resource.Id.editBarcode_OKBtn);
            btnRemove = v.FindViewById<Button>(Resource.Id.editBarcode_deletBtn);
        }

        private void SetHandlers()
        {
            btnQuit.Click += BtnClicked;
            btnRemove.Click += BtnClicked;
        }

        /// <summary>
        /// Buttons are told apart by their resource entry name. Deleting requires a selected row:
        /// CheckedItemPosition is negative when no row is checked, and in that case a message is
        /// shown and nothing is removed.
        /// </summary>
        private void BtnClicked(object sender, EventArgs e)
        {

            Button btn = sender as Button;
            string resourceName = Resources.GetResourceEntryName(btn.Id);

            if (resourceName == "editBarcode_OKBtn")
            {
                Dismiss();
            }
            else if (resourceName == "editBarcode_deletBtn")
            {
                if (listView.CheckedItemPosition < 0)
                {
                    Toast.MakeText(Application.Context, $"Du må først velge strekkoden du ønsker å fjerne fra listen", ToastLength.Short).Show();
                    return;
                }

                var barcode = listView.GetItemAtPosition(listView.CheckedItemPosition).Cast<HandterminalBarcodeDTO>();
                if (barcode != null)
                {
                    var myAlertDialogBuilder = new Android.App.AlertDialog.Builder(Activity);

                    myAlertDialogBuilder.SetTitle("Bekreft sletting");
                    myAlertDialogBuilder.SetMessage("Er du sikker på at du vil slette strekkoden " + barcode.Barcode + "?");

                    // Confirming deletes the barcode, reloads the list and records a removal
                    // transaction with the barcode's detail id and raw value.
                    myAlertDialogBuilder.SetPositiveButton("Slett", (senderAlert, args) =>
                    {
                        Toast.MakeText(Application.Context, $"Strekkode slettet", ToastLength.Short).Show();
                        context.Barcodes.Delete(barcode);
                        UpdateAdapter();
                        CreateBarcodeTransaction(barcode, false);
                    });

                    myAlertDialogBuilder.SetNegativeButton("Avbryt", (senderAlert, args) =>
                    {
                        // Avbryter slettingen ved å gjøre ingenting
                    });

                    Dialog d = myAlertDialogBuilder.Create();
                    d.Show();
                }

            }
        }

        /// <summary>
        /// Builds a new adapter from the barcodes currently stored for this detail, so the list
        /// matches the store after each change.
        /// </summary>
        private void UpdateAdapter()
        {
            adapter = null;
            var barcodes = context.Barcodes.GetFromDetailID(currentDetailID);
            adapter = new EditBarcodeAdapter(Application.Context, barcodes);
            listView.Adapter = adapter;
        }

        /// <summary>
        /// Handles only KeyEventActions.Multiple, the action that carries a whole character string
        /// in e.Characters. All other keys return false, so the dialog processes them normally.
        /// </summary>
        public bool OnKey(IDialogInterface dialog, [GeneratedEnum]Keycode keyCode, KeyEvent e)
        {
            try
            {
                if (e.Action != KeyEventActions.Multiple)
                {
                    return false;
                }

                if (barcodeHelper == null)
                {
                    return false;
                }

                // When the helper accepts the event, the characters are taken as the scanned
                // barcode. The event is consumed by returning true, except when the code is too
                // long.
                if (barcodeHelper.ReadInput(e, out bool found))
                {
                    string barcode = e.Characters;

                    if (barcode.Length > 18)
                    {
                        Toast.MakeText(Application.Context, "Strekkoden er for lang. Maks lengde er 18.", ToastLength.Long).Show();
                        return false;
                    }

                    // Codes are compared in a form left-padded with zeros to 18 characters; a
                    // 13-character code, for example, gets five leading zeros. The unpadded code
                    // is kept in Barcode.
                    string formattedBarcode = barcode.PadLeft(18, '0');

                    // A code that is already on this detail is consumed with no change.
                    if (BarcodeExistForArticle(formattedBarcode))
                    {
                        return true;
                    }

                    HandterminalBarcodeDTO barcodeToTransfer = new HandterminalBarcodeDTO();
                    barcodeToTransfer.DetailID = currentDetailID;
                    barcodeToTransfer.Barcode = barcode;
                    barcodeToTransfer.BarcodeFormatted = formattedBarcode;

                    var barcodeOnExistingArticle = context.Barcodes.GetFromFormattedBarcode(formattedBarcode);
                    // A match on a different detail means the barcode belongs to another article.
                    // After confirmation, that record is reassigned to this detail and updated;
                    // when there is no such match, a new record is inserted instead.
                    if (barcodeOnExistingArticle != null && barcodeOnExistingArticle.DetailID != barcodeToTransfer.DetailID)
                    {
                        string webArticleNo = context.Product
                            .GetFromDetailID(barcodeOnExistingArticle.DetailID).ProductNo;

                        var myAlertDialogBuilder = new Android.App.AlertDialog.Builder(Activity);

                        myAlertDialogBuilder.SetTitle("Bekreft flytting");
                        myAlertDialogBuilder.SetMessage("Er du sikker på at du vil flytte strekkoden " + barcode + " fra artikkelen " + webArticleNo + " over til denne artikkelen?");

                        myAlertDialogBuilder.SetPositiveButton("Flytt", (senderAlert, args) =>
                         {
                             barcodeOnExistingArticle.DetailID = currentDetailID;
                             barcodeOnExistingArticle.Barcode = barcode;
                             // A move is recorded as an add transaction for this detail.
                             UpdateBarCode(barcodeOnExistingArticle);
                             });

                         myAlertDialogBuilder.SetNegativeButton("Avbryt", (senderAlert, args) =>
                         {
                                 // Avbryter flyttingen ved å gjøre ingenting
                             });

                         Dialog d = myAlertDialogBuilder.Create();
                        d.Show();
                        }
                        else
                        {
                            InsertBarCode(barcodeToTransfer);
                        }

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any failure is logged and the key is left unhandled.
                TsLog.LogError($"UpdateDeviceInfoService", ex);
                return false;
            }
        }

        private void InsertBarCode(HandterminalBarcodeDTO barcode)
        {
            context.Barcodes.Insert(barcode);
            UpdateAdapter();
            CreateBarcodeTransaction(barcode, true);
        }
        private void UpdateBarCode(HandterminalBarcodeDTO barcode)
        {
            context.Barcodes.Update(barcode);
            UpdateAdapter();
            CreateBarcodeTransaction(barcode, true);
        }

        /// <summary>
        /// Matches on the padded form, so "123" and "000123" count as the same code once both are
        /// padded.
        /// </summary>
        private bool BarcodeExistForArticle(string formattedBarcode)
        {
            var barcodes = context.Barcodes.GetFromDetailID(currentDetailID);

            if (barcodes.Any(b => b.BarcodeFormatted == formattedBarcode))
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// ActionValues joins the detail id and the raw barcode with a semicolon; for example,
        /// detail 42 and barcode "123" give "42;123". The insert flag chooses the add or the delete
        /// action id.
        /// </summary>
        private void CreateBarcodeTransaction(HandterminalBarcodeDTO webBarcode, bool insert)
        {
            // Oppretter transaksjon for endring av strekkode som skal synkroniseres mot server.
            DTOLibrary.Transaction transaction = new DTOLibrary.Transaction();
            transaction.ActionID = insert? "StrekkodeLeggTil" : "StrekkodeSlett";
            transaction.ActionValues = webBarcode.DetailID + ";" + webBarcode.Barcode;
            transaction.DateTime = DateTime.Now;
            context.Transactions.Insert(transaction);
        }
    }
}
