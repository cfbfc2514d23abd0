/*
 * Runs the main menu: it wires each menu tile to its screen, shows sync status and update
 * availability from broadcast receivers in the toolbar, and turns scanner input into a product
 * lookup that opens the product screen. OnCreate finds the tiles and hooks up their clicks.
 * OnStart then reads the device's blocked state and enables or disables the tiles to match, so the
 * lock is checked again each time the menu comes back into view. The blockedState field is shared
 * between that check and the About tile. AndroidContext.CurrentProduct passes the scanned product
 * on to ProductInfoActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using no.telsavia.handterminal.Components;
using no.telsavia.handterminal.BackgroundService;
using no.telsavia.handterminal.Dialogs;
using no.telsavia.handterminal.Campaign;
using Android.Graphics;
using BusinessLibrary.Transactions;
using BusinessLibrary.Updater;
using BusinessLibrary;
using DTOLibrary.Campaign;
using no.telsavia.handterminal.Broadcast;
using no.telsavia.handterminal.Broadcast.Event;
using BusinessLibrary.Barcodescanner;
using BusinessLibrary.Common;
using no.telsavia.handterminal.Selection;
using no.telsavia.handterminal.Toolbars;

namespace no.telsavia.handterminal
{
    /// <summary>
    /// Portrait-only launcher menu; its tiles are LinearLayouts acting as buttons, each holding an
    /// ImageButton for its icon.
    /// </summary>
    [Activity(Label = "Demo Handheld", MainLauncher = false, Icon = "@drawable/cargo16x16", Theme = "@style/Theme.TelsaVia", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainMenuActivity : Activity
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so the first back press never closes the menu; it only arms
        /// the second press.
        /// </summary>
        private DateTime backpressedLast;
        private MainToolbar toolbar;
        private SyncStatusBroadCastReceiver syncStatusReceiver;
        private UpdateAviableReceiver updateReceiver;
        private BarCodeScannerHelper barcodeHelper;
        /// <summary>
        /// Empty means the terminal is not blocked. HandleAppStatus sets it from the device record,
        /// and AboutBtn_Click checks it before opening the unit dialog.
        /// </summary>
        private string blockedState;

        private LinearLayout btnUpdate;
        private LinearLayout btnComplaint;
        private LinearLayout btnStockTaking;
        private LinearLayout btnProductInfo;
        private LinearLayout btnStructure;
        private LinearLayout btnPackingslip;
        private LinearLayout btnShoppingBasket;
        private LinearLayout btnPurchaseOrder;
        private LinearLayout btnCampaign;
        private LinearLayout btnAbout;
        private LinearLayout btnSmartSelection;

        protected override void OnCreate(Bundle bundle)
        {
            TsLog.LogInfo(nameof(MainMenuActivity), "OnCreate starting");
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MainMenuActivity);

            // The toolbar must exist before the receivers are registered, because the sync status
            // handler writes to it.
            SetCustomToolbar();
            RegisterBroadCastReceivers();

            AndroidContext context = AndroidContext.GetInstance();

            btnUpdate = FindViewById<LinearLayout>(Resource.Id.btnMainUpdate);
            btnComplaint = FindViewById<LinearLayout>(Resource.Id.btnMainComplaint);
            btnStockTaking = FindViewById<LinearLayout>(Resource.Id.btnMainStockTaking);
            btnProductInfo = FindViewById<LinearLayout>(Resource.Id.btnMainProductInfo);
            btnStructure = FindViewById<LinearLayout>(Resource.Id.btnMainStructure);
            btnPackingslip = FindViewById<LinearLayout>(Resource.Id.btnMainPackingslip);
            btnShoppingBasket = FindViewById<LinearLayout>(Resource.Id.btnMainShoppingBasket);
            btnPurchaseOrder = FindViewById<LinearLayout>(Resource.Id.btnMainPurchaseOrder);
            btnCampaign = FindViewById<LinearLayout>(Resource.Id.btnMainCampaign);
            btnAbout = FindViewById<LinearLayout>(Resource.Id.btnMainAbout);
            btnSmartSelection = FindViewById<LinearLayout>(Resource.Id.btnMainSmartSelection);

            // AssignClickEvent skips any tile the layout does not contain, so a missing id leaves
            // that tile without a click handler instead of throwing.
            AssignClickEvent(btnUpdate, UpdateBtn_Click);
            AssignClickEvent(btnComplaint, ComplaintBtn_Click);
            AssignClickEvent(btnStockTaking, StockTakingBtn_Click);
            AssignClickEvent(btnProductInfo, ProductinfoBtn_Click);
            AssignClickEvent(btnStructure, StructureBtn_Click);
            AssignClickEvent(btnPackingslip, PackingslipBtn_Click);
            AssignClickEvent(btnShoppingBasket, ShoppingBasket_Click);
            AssignClickEvent(btnPurchaseOrder, PurchaseOrder_Click);
            AssignClickEvent(btnCampaign, CampaignBtn_Click);
            AssignClickEvent(btnAbout, AboutBtn_Click);
            AssignClickEvent(btnSmartSelection, SmartSelectionBtn_Click);

            // OnKeyMultiple returns false until this helper exists. Scans that arrive while
            // OnCreate is still running are dropped.
            barcodeHelper = new BarCodeScannerHelper();
            blockedState = "";
            TsLog.LogInfo(nameof(MainMenuActivity), "OnCreate end");
        }


        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            return base.OnPrepareOptionsMenu(menu);
        }
        
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Hands the menu to MainToolbar to fill. HandleAppStatus later turns it on or off
            // through toolbar.MenuEnabled.
            toolbar.SetMenu(menu);
            return base.OnCreateOptionsMenu(menu);
        }


        /// <summary>
        /// The scanner sends a whole barcode as one multi-character key event, and e.Characters
        /// holds the scanned text. BarCodeScannerHelper.ReadInput decides whether the event is a
        /// scan.
        /// </summary>
        public override bool OnKeyMultiple([GeneratedEnum] Keycode keyCode, int repeatCount, KeyEvent e)
        {
            if(barcodeHelper == null)
            {
                return false;
            }

            if (barcodeHelper.ReadInput(e, out bool success))
            {
                var barcode = e.Characters;

                // The product store is searched with the 18-character zero-padded form, but the
                // dialog below shows the barcode as scanned.
                var correctBarcode = FormatBarcode(barcode);

                var product = AndroidContext.GetInstance().Product.GetFromBarCode(correctBarcode);

                // When no product matches the barcode, a gong sound plays and CustomMessageDialog
                // is shown with the scanned barcode; the menu stays.
                if(product == null)
                {
                    MediaPlayer mediaPlayer = MediaPlayer.Create(this, Resource.Raw.chinesegong);
                    mediaPlayer.Completion += (s, a) => mediaPlayer.Release();
                    mediaPlayer.Start();
                    CustomMessageDialog messageDialog = new CustomMessageDialog(this, AndroidContext.GetInstance(), barcode);
                    messageDialog.Show(FragmentManager, "Message Dialog");
                    return base.OnKeyMultiple(keyCode, repeatCount, e);
                }
                
                // ProductInfoActivity reads this static value in OnCreate as its starting product.
                AndroidContext.CurrentProduct = product;

                StartActivity(typeof(ProductInfoActivity));


            }

            return base.OnKeyMultiple(keyCode, repeatCount, e);
        }

        /// <summary>
        /// Pads the barcode on the left with zeros to 18 characters. For example, "12345" (5
        /// characters) gets 13 zeros and becomes "000000000000012345". A barcode of 18 or more
        /// characters is returned unchanged.
        /// </summary>
        private string FormatBarcode(string barcode)
        {
            var newBarcode = "";
            for (int i = 0; i < 18 - barcode.Length; i++)
            {
                newBarcode += "0";
            }

            newBarcode += barcode;
            return newBarcode;
        }

        private void AssignClickEvent(LinearLayout linearLayout, EventHandler clickEvent)
        {
            // The exact-type check also rejects subclasses of LinearLayout, so only plain
            // LinearLayout tiles get the handler.
            if (linearLayout == null || linearLayout.GetType() != typeof(LinearLayout))
            {
                return;
            }

            linearLayout.Click += clickEvent;
        }

        private void UpdateBtn_Click(object sender, EventArgs e)
        {
            // Asks the Installer whether a new version exists and shows a notice when none does.
            // Installer.Update is then called in both cases.
            Installer installer = new Installer();
            var isNewVersionAviable = installer.IsUpdateAviable();
            if (!isNewVersionAviable)
            {
                ShowMessage("Oppdatering er ikke klar","Oppdatering");
            }
            installer.Update();
        }

        /// <summary>
        /// Both receivers are kept in fields, so OnDestroy can unregister them.
        /// </summary>
        private void RegisterBroadCastReceivers()
        {
            //SyncStatusBroadCastReceiver
            syncStatusReceiver = new SyncStatusBroadCastReceiver();
            syncStatusReceiver.SyncStatusChanged += SyncStatusReceiver_SyncStatusChanged;
            RegisterReceiver(syncStatusReceiver, syncStatusReceiver.Filter);

            //UpdateAviableReceiver
            updateReceiver = new UpdateAviableReceiver();
            updateReceiver.AviableUpdateChecked += UpdateReceiver_AviableUpdateChecked;
            RegisterReceiver(updateReceiver, updateReceiver.Filter);
        }

        /// <summary>
        /// Shows the update tile when an update-check broadcast says an update is available, and
        /// hides it when one says none is.
        /// </summary>
        private void UpdateReceiver_AviableUpdateChecked(object sender, bool isUpdateAviable)
        {
            var btnMainUpdate = FindViewById<LinearLayout>(Resource.Id.btnMainUpdate);
            btnMainUpdate.Visibility = isUpdateAviable ? ViewStates.Visible : ViewStates.Gone;
        }

        private void CampaignBtn_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(CampaignActivity));
        }

        private void AboutBtn_Click(object sender, EventArgs e)
        {
            // The About tile stays enabled while the terminal is blocked, so the block is checked
            // here instead. A blocked terminal shows the block message in place of the unit ID
            // dialog.
            if (!string.IsNullOrEmpty(blockedState))
            {
                ShowMessage(blockedState, "Terminal blokkert");
                return;
            }

            UnitIDDialog dia = new UnitIDDialog(this);
            dia.Show(FragmentManager, "UnitID");
        }

        private void PurchaseOrder_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(PurchaseOrderActivity));
        }

        private void ShoppingBasket_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(QueBustingActivity));
        }

        private void SmartSelectionBtn_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(SelectionActivity));
        }

        /// <summary>
        /// statusOk is nullable and is passed to the toolbar as it arrives. The update is posted to
        /// the UI thread because the toolbar views may only be changed there.
        /// </summary>
        private void SyncStatusReceiver_SyncStatusChanged(object sender, bool? statusOk)
        {
            RunOnUiThread(() =>
            {
                toolbar.SetSyncStatus(statusOk);
            });
        }

        private void SetCustomToolbar()
        {
            toolbar = new MainToolbar(this);
            toolbar.SetToolbar();

            ActionBar.SetTitle(Resource.String.app_name);

            // If the store name cannot be read, for example before the settings exist on first
            // start, the subtitle falls back to a fixed first-start text.
            try
            {
                ActionBar.Subtitle = AndroidContext.GetInstance().Settings.StoreName ?? "Første oppstart!";
            }
            catch (Exception ex)
            {
                ActionBar.Subtitle = "Første oppstart!";
            }
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetHomeButtonEnabled(true);

        }

        /// <summary>
        /// Recolors the menu layout whenever a menu item is chosen. The empty catch ignores any
        /// failure, such as the layout not being found, so item handling always goes on to the base
        /// class.
        /// </summary>
        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            try
            {
                var menu = FindViewById<LinearLayout>(Resource.Id.menuLayout);
                menu.SetBackgroundColor(Color.ParseColor("#ff000099"));
            }
            catch
            {
            }
            
            return base.OnMenuItemSelected(featureId, item);
        }




        //BUTTONS
        private void PackingslipBtn_Click(object sender, EventArgs e)
        {
        }

        private void StructureBtn_Click(object sender, EventArgs e)
        {
        }

        private void ProductinfoBtn_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(ProductInfoActivity));
        }

        private void StockTakingBtn_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(StocktakingActivity));
        }

        private void ComplaintBtn_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(ComplimentaryActivity));
        }

        /// <summary>
        /// HandleAppStatus runs on every start, so a block set or lifted while another screen was
        /// open is applied when the menu becomes visible again.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            HandleAppStatus();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            UnregisterReceiver(syncStatusReceiver);
            UnregisterReceiver(updateReceiver);
            base.OnDestroy();
        }

        /// <summary>
        /// Exits only if the previous back press came less than one minute ago. Otherwise it
        /// records the time and shows a toast asking for a second press.
        /// </summary>
        public override void OnBackPressed()
        {
            if ((DateTime.Now - backpressedLast).TotalMinutes < 1)
            {
                base.OnBackPressed();
                return;
            }
            backpressedLast = DateTime.Now;
            Toast.MakeText(this, "Trykk tilbake engang til for å avslutte", ToastLength.Short).Show();
        }

        /// <summary>
        /// A simple OK-only alert. The empty handler just closes the dialog.
        /// </summary>
        private void ShowMessage(string message, string title)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetPositiveButton("OK", (snderAlert, args) =>
            {
            });
            builder.Show();
        }

        /// <summary>
        /// Reads the device record and syncs every tile's enabled state, icon and the toolbar menu
        /// with blockedState. It depends on OnCreate having found the tiles and SetCustomToolbar
        /// having created the toolbar.
        /// </summary>
        private void HandleAppStatus()
        {
            var device = AndroidContext.GetInstance().Device.GetDevice();

            // With no device record, blockedState keeps its previous value, which is empty after
            // OnCreate.
            if(device != null)
            {
                blockedState = device.BlockedState;
            }

            // A blocked terminal disables every tile except About, gives them the disabled icon
            // and turns off the toolbar menu. The About tile has its own check in AboutBtn_Click.
            if (!string.IsNullOrEmpty(blockedState))
            {
                btnComplaint.Enabled = false;
                SetBackgroundIcon(btnComplaint, Resource.Drawable.complaintdisabled);

                btnStockTaking.Enabled = false;
                SetBackgroundIcon(btnStockTaking, Resource.Drawable.complaintdisabled);

                btnProductInfo.Enabled = false;
                SetBackgroundIcon(btnProductInfo, Resource.Drawable.complaintdisabled);

                btnStructure.Enabled = false;
                SetBackgroundIcon(btnStructure, Resource.Drawable.complaintdisabled);

                btnPackingslip.Enabled = false;
                SetBackgroundIcon(btnPackingslip, Resource.Drawable.complaintdisabled);

                btnShoppingBasket.Enabled = false;
                SetBackgroundIcon(btnShoppingBasket, Resource.Drawable.complaintdisabled);

                btnPurchaseOrder.Enabled = false;
                SetBackgroundIcon(btnPurchaseOrder, Resource.Drawable.complaintdisabled);

                btnCampaign.Enabled = false;
                SetBackgroundIcon(btnCampaign, Resource.Drawable.complaintdisabled);

                btnSmartSelection.Enabled = false;
                SetBackgroundIcon(btnSmartSelection, Resource.Drawable.complaintdisabled);

                toolbar.MenuEnabled = false;
                ShowMessage(blockedState, "Terminal blokkert");
            }
            else
            {
                btnComplaint.Enabled = true;
                SetBackgroundIcon(btnComplaint, Resource.Drawable.complaint);

                btnStockTaking.Enabled = true;
                SetBackgroundIcon(btnStockTaking, Resource.Drawable.complaint);

                btnProductInfo.Enabled = true;
                SetBackgroundIcon(btnProductInfo, Resource.Drawable.complaint);

                btnStructure.Enabled = true;
                SetBackgroundIcon(btnStructure, Resource.Drawable.complaint);

                btnPackingslip.Enabled = true;
                SetBackgroundIcon(btnPackingslip, Resource.Drawable.packingslip);

                btnShoppingBasket.Enabled = true;
                SetBackgroundIcon(btnShoppingBasket, Resource.Drawable.shoppingbasker);

                btnPurchaseOrder.Enabled = true;
                SetBackgroundIcon(btnPurchaseOrder, Resource.Drawable.packingslip);

                btnCampaign.Enabled = true;
                SetBackgroundIcon(btnCampaign, Resource.Drawable.complaint);

                btnAbout.Enabled = true;
                SetBackgroundIcon(btnAbout, Resource.Drawable.about);

                btnSmartSelection.Enabled = true;
                SetBackgroundIcon(btnSmartSelection, Resource.Drawable.complaint);

                toolbar.MenuEnabled = true;
            }
            
        }

        /// <summary>
        /// Only direct children whose exact type is ImageButton get the new background. Other views
        /// and nested layouts are left alone.
        /// </summary>
        private void SetBackgroundIcon(LinearLayout ll, int resourceID)
        {
            for (int i = 0; i < ll.ChildCount; i++)
            {
                var child = ll.GetChildAt(i);

                if (child.GetType() != typeof(ImageButton))
                {
                    continue;
                }

                child.SetBackgroundResource(resourceID);
            }
        }

    }
}
