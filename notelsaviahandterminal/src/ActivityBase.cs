/*
 * Gives every derived screen the main layout, a custom toolbar and barcode scanning fed from
 * hardware key events. OnCreate sets the layout first, then creates the scanner helper, then
 * builds the toolbar and action bar titles. Every key event goes to the helper before normal
 * dispatch. When the helper reports a scan, the event is marked cancelled if its sender is a
 * TextView and is then passed to OnBarcodeScanned for subclasses to handle. Subclasses attach text
 * fields with AddBarCodeWatcher.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using no.telsavia.handterminal.Toolbars;
using Android.Widget;
using BusinessLibrary;
using BusinessLibrary.Barcodescanner;
using BusinessLibrary.Events;

namespace no.telsavia.handterminal
{
    public class ActivityBase : Activity
    {
        BarCodeScannerHelper barcodeHelper;
        MainToolbar toolbar;
        protected AndroidContext AndroidContext { get; private set; }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            InitDesign();
            AssignVariables();

            SetCustomToolbar();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // When the toolbar supplies its own menu, returning true shows that menu and skips the
            // default menu creation.
            if(toolbar.SetMenu(menu))
                return true;

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Only valid after OnCreate, because barcodeHelper is created in AssignVariables.
        /// </summary>
        protected void AddBarCodeWatcher(TextView textView)
        {
            barcodeHelper.RegisterListnerToTextView(textView);
        }

        void SetCustomToolbar()
        {
            toolbar = new MainToolbar(this);
            toolbar.SetToolbar();

            ActionBar.SetTitle(Resource.String.app_name);
            ActionBar.SetSubtitle(Resource.String.mainmenu_countryName);
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetHomeButtonEnabled(true);
        }

        void InitDesign()
        {
            SetContentView(Resource.Layout.MainLayout);
        }

        void AssignVariables()
        {
            barcodeHelper = new BarCodeScannerHelper();
            barcodeHelper.BarCode_Scanned += BarCode_Scanned;
        }

        void BarCode_Scanned(BarcodeScannedEventHandler barcodeEvent)
        {
            // The type test already fails for null, so the event is cancelled only when a TextView
            // sent it; subclasses are notified in both cases.
            if (barcodeEvent.Sender != null && barcodeEvent.Sender is TextView)
                barcodeEvent.Cancel = true;

            OnBarcodeScanned(barcodeEvent);
        }

        /// <summary>
        /// Does nothing by default, so scans are ignored unless a subclass overrides this.
        /// </summary>
        protected virtual void OnBarcodeScanned(BarcodeScannedEventHandler barcodeEvent)
        {
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (e == null)
                return base.DispatchKeyEvent(e);

            // The consumed flag is not checked, so every key, including scanner input, still
            // reaches base dispatch below, except the released Back handled here.
            barcodeHelper.ReadInput(e, out bool isConsumed);

            // Back is acted on only at key release, so one press triggers OnBackPressed once and
            // not twice for down and up.
            if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up)
            {
                OnBackPressed();
                return true;
            }

            return base.DispatchKeyEvent(e);
        }
    }
}
