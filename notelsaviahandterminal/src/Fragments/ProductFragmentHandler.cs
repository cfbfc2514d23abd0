/*
 * Coordinates the product screen: it owns the info, actions and price fragments, tracks the
 * current product, and turns action taps into dialogs and stored transactions. The constructor
 * subscribes to AndroidContext.CurrentProductUpdated so that a new current product refreshes the
 * info fragment. The fragment properties create their fragments lazily; the action and price
 * getters also record which fragment is current, and ChangeProduct drops those two so they are
 * rebuilt. Taps are dispatched by tag to the print, property-edit, campaign and barcode flows, and
 * finished edits are written through the context's repositories before a TransactionSync run is
 * started.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using BusinessLibrary;
using DTOLibrary;
using DTOLibrary.Campaign;
using DTOLibrary.Settings;
using no.telsavia.handterminal.Adapters;
using no.telsavia.handterminal.BackgroundService;
using no.telsavia.handterminal.Dialogs;
using no.telsavia.handterminal.PrintDialog;

namespace no.telsavia.handterminal.Fragments
{
    public class ProductFragmentHandler
    {
        /// <summary>
        /// May be null; the action handlers check it before use, and ProductID falls back to 0 when
        /// it is null.
        /// </summary>
        private SimpleProduct currentProduct;

        private AndroidX.Fragment.App.Fragment currentFragment;
        private ProductActionsFragment productActions;
        private ProductChangePriceFragment productChangePriceFragment;
        private CampainFragment campaignFragment;
        private ProductInfoFragment productInfo;
        private AndroidContext context;
        private Android.App.FragmentManager fragmentManager;
        /// <summary>
        /// Position of the list row that was checked when the latest property edit began.
        /// </summary>
        private int currentSelectedProductProperty;

        /// <summary>
        /// Starts with default values, is passed to each new print dialog, and is replaced by the
        /// settings from each completed dialog.
        /// </summary>
        private PrinterSettings printerSettings = new PrinterSettings();
        private EditBarcodeDialog editBarcodeDialog;

        public ProductFragmentHandler(AndroidContext context, Android.App.FragmentManager fragmentManager)
        {
            this.context = context;
            currentProduct = context.Product.GetCurrent();
            this.fragmentManager = fragmentManager;

            // The static event lets product changes made elsewhere reach this handler.
            AndroidContext.CurrentProductUpdated += CurrentProductUpdated;
            // The static current product takes precedence over the value read from context.Product
            // above.
            currentProduct = AndroidContext.CurrentProduct;
        }

        private void CurrentProductUpdated()
        {
            currentProduct = AndroidContext.CurrentProduct;
            // The info fragment is refreshed only if it has already been created through
            // InfoFragment.
            if(productInfo != null)
                productInfo.UpdateViews(currentProduct);
        }

        public ProductInfoFragment InfoFragment
        {
            get
            {
                // Created once, with the product that is current at first access; later products
                // reach it through UpdateViews rather than by re-creation.
                if(productInfo == null)
                    productInfo = ProductInfoFragment.NewInstance(currentProduct);
                return productInfo;
            }
        }

        public ProductChangePriceFragment PriceFragment
        {
            get
            {
                // The price fragment captures the product when it is created; ChangeProduct clears
                // it so the next access builds one for the new product.
                if(productChangePriceFragment == null)
                    productChangePriceFragment = ProductChangePriceFragment.NewInstance(currentProduct);
                currentFragment = productChangePriceFragment;
                return productChangePriceFragment;
            }
        }

        public ProductActionsFragment ActionFragment
        {
            get
            {
                // Subscribing only on creation keeps one handler per fragment instance, so a
                // single tap is not dispatched twice.
                if(productActions == null)
                {
                    productActions = new ProductActionsFragment();
                    productActions.ActionButtonClicked += ProductActions_ActionButtonClicked;
                }
                currentFragment = productActions;
                return productActions;
            }
        }

        /// <summary>
        /// Dispatches on the row's Tag string; a tag that matches none of the four values does
        /// nothing.
        /// </summary>
        private void ProductActions_ActionButtonClicked(string buttonTag)
        {
            if(buttonTag == "ActionPrint")
            {
                // ProductID is the DetailID, so a product whose DetailID is 0 is treated like
                // having no product.
                if(ProductID == 0 || currentProduct == null)
                {
                    Toast.MakeText(InfoFragment.Context, "Du må scanne inn et produkt før du kan printe.", ToastLength.Long).Show();
                    return;
                }

                var printDialog = new PrintDialog.PrintDialog(fragmentManager, printerSettings);
                // The completion handler saves the chosen settings and creates the print job.
                printDialog.Completed += printDialog_Completed;
                printDialog.Show(fragmentManager, "PrintDialog");
                return;
            }
            if(buttonTag == "ActionEditProperty")
            {
                // An edit needs a checked row in the info list; CheckedItemPosition is negative
                // when nothing is checked.
                if(currentProduct == null || productInfo == null || productInfo.ProductInfoListView.CheckedItemPosition < 0)
                {
                    Toast.MakeText(Android.App.Application.Context, "Du må først velge en egenskap for redigering",
                        ToastLength.Short).Show();
                    return;
                }
                currentSelectedProductProperty = productInfo.ProductInfoListView.CheckedItemPosition;
                // Stores the list's current scroll position on the info fragment before the dialog
                // opens.
                productInfo.CurrentListViewFirstVisibleItemPosition = productInfo.ProductInfoListView.FirstVisiblePosition;

                var item = productInfo.ProductInfoListView.GetItemAtPosition(currentSelectedProductProperty);
                // List items are read by reflection through a property named Instance that holds a
                // ProductInfoData; if the item lacks that property, GetProperty returns null and
                // the chained call throws.
                var instance = item.GetType().GetProperty("Instance").GetValue(item, null) as ProductInfoData;
                // Derived or read-only values are refused; each of the following blocks likewise
                // shows a toast and returns without opening a dialog.
                if(instance.PropertyName == "MarginPercent" || instance.PropertyName == "MarginFactor" || instance.PropertyName == "LastSyncronized")
                {
                    Toast.MakeText(Android.App.Application.Context, "Denne egenskapen kan ikke endres direkte",
                        ToastLength.Short).Show();
                    return;
                }
                if(instance.PropertyName == "IndicativePrice")
                {
                    Toast.MakeText(Android.App.Application.Context,
                        "Gjør endring på Utpris, ikke Veil. pris", ToastLength.Long).Show();
                    return;
                }

                if(instance.PropertyName == "InStock")
                {
                    Toast.MakeText(Android.App.Application.Context,
                        "Endring av lagerstatus gjøres under 'Varetelling'", ToastLength.Long).Show();
                    return;
                }

                if(instance.PropertyName == "Reserved")
                {
                    Toast.MakeText(Android.App.Application.Context, "Reserverte viser kun antall reserverte fra Kasse!", ToastLength.Long).Show();
                    return;
                }

                // The dialog receives the property's name, display name and current value along
                // with the product, and its close event applies the edit.
                var editDialog = new EditPropertyDialog(instance.PropertyName, instance.DisplayName,
                    instance.PropertyValue, currentProduct);
                editDialog.ProductEditDialogClosed += ProductEditDialogClosed;
                editDialog.Show(fragmentManager, "editproperty");
                return;
            }
            if (buttonTag == "ActionCampaign")
            {
                if (ProductID == 0 || currentProduct == null)
                {
                    Toast.MakeText(Android.App.Application.Context, "Du må først velge en artikkel for kampanje", ToastLength.Short).Show();
                    return;
                }

                // A new campaign dialog is created on each tap and kept in campaignFragment so
                // that CampaignDialogClosed can read its Submit, IsPercent and NewValue.
                campaignFragment = new CampainFragment();
                campaignFragment.CampaignDialogClosed += CampaignDialogClosed;
                campaignFragment.Show(fragmentManager, "Campaign fragment");


                return;
            }

            if (buttonTag == "ActionEditBarcode")
            {
                if (currentProduct == null)
                {
                    Toast.MakeText(Android.App.Application.Context, "Du må først velge en artikkel for redigering", ToastLength.Short).Show();
                    return;
                }

                // Only the DetailID is passed to the barcode dialog, and no close handler is
                // attached here.
                editBarcodeDialog = new EditBarcodeDialog(currentProduct.DetailID);
                editBarcodeDialog.Show(fragmentManager, "editBarcode");
                
            }
        }

        private void printDialog_Completed(PrinterSettings printerSettings, bool canceled)
        {
            // Returns when no template or no amount was chosen, or when the dialog was canceled;
            // the single | evaluates both operands.
            if((!printerSettings.Template.HasValue || !printerSettings.Amount.HasValue)|canceled)
                return;

            this.printerSettings = printerSettings;
            // Each public property of the settings is saved as a named setting row, so a property
            // added to PrinterSettings is stored without any change here.
            foreach(var prop in printerSettings.GetType().GetProperties())
                SetSettingsPropertyInDB(prop.Name, prop.GetValue(printerSettings, null));

            SendToPrint(printerSettings);
        }

        #region Settings

        private void SetSettingsPropertyInDB(string propertyName, object value)
        {
            decimal decimalValue;
            // Only decimals are stored: a value whose text parses as a decimal is kept, and any
            // other value becomes null. Example: an Amount of 3 stores 3, while a true ToQueue
            // stores null because "True" does not parse.
            decimal? parseValue = decimal.TryParse(value.ToString(), out decimalValue) ? decimalValue : (decimal?)null;

            // Works as an upsert by name: an existing row is updated, and otherwise a new row is
            // inserted.
            var setting = context.Settings.Get(propertyName);
            if(setting != null)
            {
                setting.DecimalValue = parseValue;
                context.Settings.Update(setting);
            }
            else
            {
                setting = new SettingsDTO();
                setting.Name = propertyName;
                setting.DecimalValue = parseValue;
                context.Settings.Insert(setting);
            }
        }
        #endregion

        /// <summary>
        /// A percent campaign is sent as a fraction, so entering 25 sends 0.25, while a fixed value
        /// is sent unchanged.
        /// </summary>
        private void CampaignDialogClosed(string value)
        {
            // "----" is what the dialog shows when it is closed without a value.
            if(campaignFragment.Submit && value != "----")
                SendCampaignTransaction(campaignFragment.IsPercent, campaignFragment.IsPercent ? campaignFragment.NewValue / 100 : campaignFragment.NewValue);
        }

        /// <summary>
        /// Writes a campaign row for the current product, confirms it with a toast and starts the
        /// sync; currentProduct must not be null.
        /// </summary>
        private void SendCampaignTransaction(bool isPercent, decimal newValue)
        {

            var transaction = new CampaignTransactionDTO();
            transaction.DetailID = currentProduct.DetailID;
            transaction.IsPercent = isPercent;
            transaction.NewValue = newValue;
            context.CampaignTransaction.Insert(transaction);

            Toast.MakeText(Android.App.Application.Context, "Kampanjelinje er opprettet", ToastLength.Long).Show();

            RunTransactionService();
        }

        /// <summary>
        /// Applies an edit in this order: set the named property by reflection, update any
        /// dependent lookup number, save the product, refresh the info list on the UI thread, then
        /// record a change transaction and sync.
        /// </summary>
        private void ProductEditDialogClosed(string propertyName, string propertyValue)
        {
            if(currentProduct == null)
                return;

            var properties = currentProduct.GetType().GetProperties();
            Type parseType = null;
            foreach(var prop in properties)
            {
                // Names are matched exactly. If none matches, parseType stays null and the
                // transaction's NewValue becomes null, because ParseString returns null for an
                // unlisted type.
                if(prop.Name == propertyName)
                {
                    parseType = prop.PropertyType;
                    prop.SetValue(currentProduct, ParseString(prop.PropertyType, propertyValue));

                    // Runs before the product is saved, so a lookup number such as MaingroupNo is
                    // saved together with its name.
                    UpdateCorrespondingLookupProperty(prop.Name);
                    break;
                }
            }
            context.Product.Update(currentProduct);
            // Uses currentFragment's Activity, so ActionFragment or PriceFragment must have been
            // accessed first and that fragment must still be attached.
            currentFragment.Activity.RunOnUiThread(() =>
            {
                var adapter = InfoFragment.ProductInfoListView.Adapter as ProductInfoAdapter;
                adapter.NotifyDataSetChanged();

                InfoFragment.SetupListViewAdapter();
            });
            
            var transaction = new ProductChangeDTO();
            transaction.DetailID = currentProduct.DetailID;
            // Product changes recorded in this class always carry a GroupID of 0.
            transaction.GroupID = 0;
            transaction.PropertyName = propertyName;
            // The text is parsed again so that the transaction carries the typed value rather than
            // the raw text.
            transaction.NewValue = ParseString(parseType, propertyValue);

            context.ProductChange.Insert(transaction);
            RunTransactionService();
        }

        private void RunTransactionService()
        {
            // Runs MainSync for the TransactionSync type after transaction rows have been
            // inserted.
            new MainSync().Sync(typeof(TransactionSync));
        }

        #region print
        private void PrintDialogAction(object obj, bool toQueue)
        {
        }

        private void PrinterOptionsResult(object template, bool result)
        {
            // The template arrives as an object and is unboxed to int, so it must be a boxed int.
            printerSettings.Template = (int)template;
            var inflater = (LayoutInflater)InfoFragment.Context.GetSystemService(Context.LayoutInflaterService);
            // The template number is shown to the user by its PrinterTemplates enum name.
            DialogFactory.GetInputAmount(InfoFragment.Context, inflater, "Velg antall utskrifter", "",
                    PrintDialogAction, ((Dialogs.DialogPrintExample.PrinterTemplates)printerSettings.Template.Value).ToString());
        }

        private void SendToPrint(PrinterSettings printerSettings)
        {

            Toast.MakeText(Android.App.Application.Context, "Utskrifts jobb er opprettet", ToastLength.Short).Show();

            // Template and Amount have values here because printDialog_Completed returns early
            // otherwise; ProductID passes the DetailID.
            context.Transactions.CreatePrintAction(ProductID, printerSettings.Template.GetValueOrDefault(), printerSettings.ToQueue, printerSettings.Amount.GetValueOrDefault());

            new MainSync().Sync(typeof(TransactionSync));
        }
        #endregion

        /// <summary>
        /// The fragment last obtained through ActionFragment or PriceFragment, or null before
        /// either is used; InfoFragment does not change it.
        /// </summary>
        public AndroidX.Fragment.App.Fragment CurrentFragment
        {
            get { return currentFragment; }
        }

        /// <summary>
        /// Clears the cached action and price fragments so their getters build new ones; the info
        /// fragment and the event subscription are kept.
        /// </summary>
        public void ChangeProduct(SimpleProduct product)
        {
            currentProduct = product;
            productActions = null;
            productChangePriceFragment = null;
        }

        public int ProductID
        {
            get { return currentProduct?.DetailID ?? 0; }
        }

        /// <summary>
        /// Converts dialog text to a property's type. Null text or an unlisted type gives null, and
        /// text that does not fit the type makes Parse throw a FormatException.
        /// </summary>
        private object ParseString(Type type, string value)
        {
            if(value == null)
                return null;
            
            if(type == typeof(int) || type == typeof(int?))
                return int.Parse(value);
            if(type == typeof(decimal) || type == typeof(decimal?))
            {
                // Dots become commas so that both separators are read as a decimal comma: "12.50"
                // becomes "12,50" and parses as 12.5 under a culture such as Norwegian, whose
                // decimal separator is a comma.
                value = value.Replace(".", ","); //sett inn lokale dersom du vil støtte flere lokaler enn norsk
                return decimal.Parse(value);
            }
            if(type == typeof(string))
                return value;
            if(type == typeof(bool) || type == typeof(bool?))
                return bool.Parse(value);
            if(type == typeof(long) || type == typeof(long?))
                return long.Parse(value);
            // DateTime.Parse also follows the current culture's date format.
            if(type == typeof(DateTime) || type == typeof(DateTime?))
                return DateTime.Parse(value);

            return null;
        }

        /// <summary>
        /// Keeps a lookup number in step with its edited name: for Maingroup, Subgroup,
        /// SupplierName and StorageName it looks up the number, sets it on the product and records
        /// an extra change row; other names are ignored.
        /// </summary>
        private void UpdateCorrespondingLookupProperty(string  propertyName)
        {
            if (propertyName == "Maingroup")
            {
                var maingroupId = context.Groups.GetMainGroupNoFromMainGroup(currentProduct.Maingroup);
                currentProduct.MaingroupNo = maingroupId;

                SetTransaction("MaingroupNo", maingroupId);
            }
            else if (propertyName == "Subgroup")
            {
                var subgroupId = context.Groups.GetSubGroupNoFromSubGroup(currentProduct.Subgroup);
                currentProduct.SubgroupNo = subgroupId;
                SetTransaction("SubgroupNo", subgroupId);
            }

            else if (propertyName == "SupplierName")
            {
                var supplierNo = context.Supplier.GetSupplierNoFromSupplierName(currentProduct.SupplierName);
                currentProduct.SupplierNo = supplierNo;
                SetTransaction("SupplierNo", supplierNo);
            }

            else if(propertyName == "StorageName")
            {
                var storageId = context.Storage.GetStorageNoFromStorageName(currentProduct.StorageName);
                currentProduct.StorageNo = storageId;
                SetTransaction("StorageNo", storageId);
            }
        }

        /// <summary>
        /// Inserts a change row without starting a sync; ProductEditDialogClosed starts one after
        /// its own insert.
        /// </summary>
        private void SetTransaction(string propertyName, int? propertyValue)
        {
            var transaction = new ProductChangeDTO();
            transaction.DetailID = currentProduct.DetailID;
            transaction.GroupID = 0;
            transaction.PropertyName = propertyName;
            transaction.NewValue = propertyValue;
            context.ProductChange.Insert(transaction);
        }
    }
}
