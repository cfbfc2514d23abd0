/*
 * Shows the current product: an info fragment on top and an action fragment below. The product is
 * first taken from AndroidContext.CurrentProduct, which the main menu sets. OnCreate starts a
 * product sync and adds both fragments. After that, each scanner key event is looked up as a
 * barcode. A match becomes the new current product, both here and in AndroidContext, and
 * ProductFragmentHandler swaps the fragments to show it. An unknown barcode plays a sound and
 * opens a message dialog.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using AndroidX.Fragment.App;
using BusinessLibrary;
using BusinessLibrary.Barcodescanner;
using BusinessLibrary.Common;
using DTOLibrary;
using DTOLibrary.Campaign;
using no.telsavia.handterminal.BackgroundService;
using no.telsavia.handterminal.Dialogs;
using no.telsavia.handterminal.Fragments;
using no.telsavia.handterminal.Toolbars;

namespace no.telsavia.handterminal
{
    /// <summary>
    /// Portrait-only product screen. It extends FragmentActivity so it can use the AndroidX
    /// SupportFragmentManager.
    /// </summary>
    [Activity(Label = "Artikkelinfo", Theme = "@style/Theme.TelsaVia", Icon = "@drawable/cargo16x16", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ProductInfoActivity : FragmentActivity
    {
        private FrameLayout mFragmentContainer;
        private SimpleProduct currentProduct;
        private AndroidContext tsContext;
        private ProductFragmentHandler fragmentHandler;
        private BarCodeScannerHelper barcodeHelper;
        private MainToolbar toolbar;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            SetContentView(Resource.Layout.ProductInfo);
            SetCustomToolbar();

            // The static CurrentProduct must be read before the fragment handler is built and
            // fragments are added.
            tsContext = AndroidContext.GetInstance();
            currentProduct = AndroidContext.CurrentProduct;
            mFragmentContainer = FindViewById<FrameLayout>(Resource.Id.ProductInfoFragmentContainer);
            fragmentHandler = new ProductFragmentHandler(this.tsContext, this.FragmentManager);
            barcodeHelper = new BarCodeScannerHelper();

            // Fresh sync, from product.
            new MainSync().Sync(typeof(ProductSync));

            AddFragments();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        private void SetCustomToolbar()
        {
            toolbar = new MainToolbar(this);
            toolbar.SetToolbar();

            ActionBar.SetTitle(Resource.String.app_name);
            ActionBar.Subtitle = AndroidContext.GetInstance().Settings.StoreName;
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetHomeButtonEnabled(true);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // If MainToolbar fills the menu, true is returned at once and the base class is
            // skipped.
            if (toolbar.SetMenu(menu))
            {
                return true;
            }

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Fills both containers in one committed transaction: the info fragment goes in the top
        /// container and the handler's action fragment in the input container.
        /// </summary>
        private void AddFragments()
        {
            var transaction = SupportFragmentManager.BeginTransaction();

            transaction.Add(Resource.Id.ProductInfoFragmentContainer, fragmentHandler.InfoFragment);
            transaction.Add(Resource.Id.ProductInputFragmentContainer, fragmentHandler.ActionFragment);

            transaction.Commit();
        }

        /// <summary>
        /// bot chooses the container: true replaces the input (bottom) container, false replaces
        /// the info container. A fragment that is already visible is left alone, so no needless
        /// fade plays.
        /// </summary>
        private void ShowFragment(AndroidX.Fragment.App.Fragment fragment, bool bot = true)
        {
            if (fragment.IsVisible)
            {
                return;
            }

            var transaction = SupportFragmentManager.BeginTransaction();

            if (bot)
            {
                transaction.Replace(Resource.Id.ProductInputFragmentContainer, fragment);
            }
            else
            {
                transaction.Replace(Resource.Id.ProductInfoFragmentContainer, fragment);
            }
            

            transaction.SetTransition(AndroidX.Fragment.App.FragmentTransaction.TransitFragmentFade);
            transaction.Show(fragment);
            transaction.Commit();
        }

        /// <summary>
        /// The dialog is shown through RunOnUiThread, so callers off the UI thread can use it.
        /// </summary>
        private void ShowMessage(string message)
        {
            var diag = new AlertDialog.Builder(this);
            diag.SetTitle("Melding");
            diag.SetMessage(message);

            diag.SetPositiveButton("OK", (snderAlert, args) =>
            {
            });
            RunOnUiThread(() =>
            {
                diag.Show();
            });
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            // A scan arrives as one Multiple event holding the whole barcode, so only those are
            // checked for barcodes. All others go straight to the base class.
            if(e.Action != KeyEventActions.Multiple)
            {
                return base.DispatchKeyEvent(e);
            }

            if (barcodeHelper.ReadInput(e, out bool success))
            {
                // The barcode is looked up exactly as scanned, with no zero padding.
                var barcode = e.Characters;

                var product = tsContext.Product.GetFromBarCode(barcode);

                if (product == null)
                {
                    MediaPlayer mediaPlayer = MediaPlayer.Create(this, Resource.Raw.chinesegong);
                    mediaPlayer.Completion += (s, a) => mediaPlayer.Release();
                    mediaPlayer.Start();
                    CustomMessageDialog messageDialog = new CustomMessageDialog(this, AndroidContext.GetInstance(), barcode);
                    messageDialog.Show(FragmentManager, "Message Dialog");
                    // Takes the current product from AndroidContext again, so the screen keeps
                    // showing the last valid product. The event then passes on to the base class.
                    currentProduct = AndroidContext.CurrentProduct;
                    return base.DispatchKeyEvent(e);
                }

                // The new product is stored both locally and in the shared static, so other
                // screens see the same selection.
                currentProduct = product;
                AndroidContext.CurrentProduct = currentProduct;

                // The handler switches to the new product first. Then its current bottom fragment
                // and the info fragment are placed in their containers, and the event is consumed.
                fragmentHandler.ChangeProduct(currentProduct);
                ShowFragment(fragmentHandler.CurrentFragment, true);
                ShowFragment(fragmentHandler.InfoFragment, false);

                return true;
            }

            return base.DispatchKeyEvent(e);
        }
    }
}
