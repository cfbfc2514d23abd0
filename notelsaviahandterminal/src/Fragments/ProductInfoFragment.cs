/*
 * Shows one product's details as a list of name and value rows, together with a campaign panel
 * that expands and collapses on click. The product is kept in a static field shared by every
 * instance, set by NewInstance and UpdateViews. A few product fields are also copied into the
 * Arguments bundle for the accessor properties. UpdateViews rebuilds the list by reflection over
 * SimpleProduct's properties, toggles the start label, and picks a campaign: the running one that
 * started latest, otherwise the next upcoming one. The campaign panel always starts collapsed, and
 * each click toggles it.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using no.telsavia.handterminal.Adapters;
using DTOLibrary;
using Fragment = AndroidX.Fragment.App.Fragment;
using BusinessLibrary;
using System.Collections.Generic;
using DTOLibrary.Campaign;
using System.Reflection;
using System.Linq;
using System.ComponentModel;

namespace no.telsavia.handterminal.Fragments
{
    public class ProductInfoFragment : Fragment
    {
        private const string PRODUCT_ID = "product_id";
        private static string PRODUCT_SUPPLIER_PRODUCTNO = "product_supplierNo";
        private const string PRODUCT_No = "product_no";
        private const string PRODUCT_PRICE = "product_price";
        private const string PRODUCT_STOCK = "product_stock";
        private const string PRODUCT_RESERVED = "product_reserved";
        private static string PRODUCT_SUPPLIER_NAME = "product_supplierName";
        private const string PRODUCT_IMAGE = "product_image";
        private const string PRODUCT_NAME = "product_name";
        private const string PRODUCT_LOCATION = "product_location";

        /// <summary>
        /// Static, so every instance shares it. OnCreateView, OnResume and the campaign code read
        /// this field, not the Arguments bundle.
        /// </summary>
        private static SimpleProduct currentProduct;
        private ListView productInfoListView;
        private View fragmentView;

        private TextView tvStartLabel;

        private TableLayout campaignButton;
        private CampaignDTO currentCampaign;

        private TextView tvCampaignDescription;
        /// <summary>
        /// True while the panel shows the table of name and dates with the full description below
        /// it. False while it shows only a single description row.
        /// </summary>
        private bool campaignMaximized;

        /// <summary>
        /// Records whether CampaignButton_Click is attached, so GetCampaignInfo can detach it
        /// before attaching again. This keeps at most one subscription.
        /// </summary>
        private bool campaignButtonEventRegistered;

        /// <summary>
        /// A null product is allowed. The bundle then stays empty and the accessors fall back to 0,
        /// an empty string or null.
        /// </summary>
        public static ProductInfoFragment NewInstance(SimpleProduct product)
        {
            currentProduct = product;

            ProductInfoFragment productInfoFragment = new ProductInfoFragment { Arguments = new Bundle() };

            if (currentProduct != null)
            {
                productInfoFragment.Arguments.PutInt(PRODUCT_ID, currentProduct.DetailID);
                // A Bundle has no decimal type, so prices and quantities are stored as double and
                // cast back to decimal by the accessors.
                productInfoFragment.Arguments.PutDouble(PRODUCT_PRICE, (double)currentProduct.SalesPrice);
                productInfoFragment.Arguments.PutDouble(PRODUCT_STOCK, (double)currentProduct.InStock);
                productInfoFragment.Arguments.PutDouble(PRODUCT_RESERVED, (double)currentProduct.Reserved);
                productInfoFragment.Arguments.PutString(PRODUCT_SUPPLIER_PRODUCTNO, currentProduct.SupplierProductNo);
                productInfoFragment.Arguments.PutString(PRODUCT_SUPPLIER_NAME, currentProduct.SupplierName);
                productInfoFragment.Arguments.PutString(PRODUCT_No, currentProduct.ProductNo);
                productInfoFragment.Arguments.PutString(PRODUCT_NAME, currentProduct.Name);
            }

            return productInfoFragment;
        }
        /// <summary>
        /// Set by the caller and used by SetupListViewAdapter to scroll the rebuilt list back to
        /// the same position.
        /// </summary>
        public int CurrentListViewFirstVisibleItemPosition { get; set; }
        public int ProductID => Arguments.GetInt(PRODUCT_ID, 0);
        public string SupploierProductNo => Arguments.GetString(PRODUCT_SUPPLIER_PRODUCTNO);
        public string SupplierName => Arguments.GetString(PRODUCT_SUPPLIER_NAME);
        public string ProductNo => Arguments.GetString(PRODUCT_No, "");
        public decimal ProductPrice => (decimal)Arguments.GetDouble(PRODUCT_PRICE, 0);
        public Byte[] ProductImage => Arguments.GetByteArray(PRODUCT_IMAGE);
        public decimal ProducStock => (decimal)Arguments.GetDouble(PRODUCT_STOCK, 0);
        public decimal ProducReserved => (decimal)Arguments.GetDouble(PRODUCT_RESERVED, 0);
        public string ProductName => Arguments.GetString(PRODUCT_NAME, "");
        public string ProductLocation => Arguments.GetString(PRODUCT_LOCATION, "");

        public ListView ProductInfoListView => productInfoListView;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            fragmentView = inflater.Inflate(Resource.Layout.fragment_productinfo, container, false);

            tvStartLabel = fragmentView.FindViewById<TextView>(Resource.Id.tvStartLabel);

            if (currentProduct == null)
            {
                tvStartLabel.Visibility = ViewStates.Visible;
            }
            else
            {
                tvStartLabel.Visibility = ViewStates.Gone;
            }

            campaignButton = fragmentView.FindViewById<TableLayout>(Resource.Id.campaignButton);
            tvCampaignDescription = fragmentView.FindViewById<TextView>(Resource.Id.tvCampaignDescription);
            campaignMaximized = false;

            // Runs after the campaign views are found, because GetCampaignInfo uses campaignButton
            // and tvCampaignDescription.
            UpdateViews(currentProduct);

            return fragmentView;
        }

        /// <summary>
        /// Toggles the panel. Expanding replaces its contents with three rows (name, from date and
        /// to date) and shows the full description below, prefixed "Kun kundeklubb: " when
        /// CustomerClub is set. Collapsing hides that text and leaves one wrapping row with the
        /// same prefixed description.
        /// </summary>
        private void CampaignButton_Click(object sender, EventArgs e)
        {
            if (!campaignMaximized)
            {
                campaignMaximized = true;

                campaignButton.RemoveAllViews();
                // Only the expanded layout gets bottom padding.
                campaignButton.SetPadding(5, 0, 5, 5);

                TableRow titleRow = new TableRow(Context);
                titleRow.AddView(new TextView(Context) { Text = "Kampanje", TextSize = 14 }, 0);
                titleRow.AddView(new TextView(Context) { Text = currentCampaign.CampaignName, TextSize = 14 }, 1);
                campaignButton.AddView(titleRow);

                TableRow startTimeRow = new TableRow(Context);
                startTimeRow.AddView(new TextView(Context) { Text = "Fra dato", TextSize = 14 }, 0);
                startTimeRow.AddView(new TextView(Context) { Text = currentCampaign.FromDateTime.ToString("dd.MM.yyyy HH:mm"), TextSize = 14 }, 1);
                campaignButton.AddView(startTimeRow);

                TableRow endTimeRow = new TableRow(Context);
                endTimeRow.AddView(new TextView(Context) { Text = "Til dato", TextSize = 14 }, 0);
                endTimeRow.AddView(new TextView(Context) { Text = currentCampaign.ToDateTime.ToString("dd.MM.yyyy HH:mm"), TextSize = 14 }, 1);
                campaignButton.AddView(endTimeRow);

                tvCampaignDescription.Visibility = ViewStates.Visible;
                tvCampaignDescription.Text = (currentCampaign.CustomerClub ? "Kun kundeklubb: " : string.Empty) + currentCampaign.CampaignDescription;
            }
            else
            {
                campaignMaximized = false;

                tvCampaignDescription.Visibility = ViewStates.Gone;

                campaignButton.RemoveAllViews();

                TableRow descriptionRow = new TableRow(Context);

                TextView tvDescription = new TextView(Context);

                tvDescription.Text = (currentCampaign.CustomerClub ? "Kun kundeklubb: " : string.Empty) + currentCampaign.CampaignDescription;

                tvDescription.TextSize = 16;
                tvDescription.SetSingleLine(false);

                descriptionRow.AddView(tvDescription, 0);
                // Making column 0 shrinkable lets a long description wrap inside the table.
                campaignButton.SetColumnShrinkable(0, true);

                campaignButton.AddView(descriptionRow);
            }
        }

        /// <summary>
        /// Checks the label again because the static product may have changed while the fragment
        /// was paused.
        /// </summary>
        public override void OnResume()
        {
            if (currentProduct == null)
            {
                tvStartLabel.Visibility = ViewStates.Visible;
            }
            else
            {
                tvStartLabel.Visibility = ViewStates.Gone;
            }

            base.OnResume();
        }

        public void UpdateViews(SimpleProduct product)
        {
            currentProduct = product;

            // With a null product this returns without touching the list, so the previous rows
            // stay visible.
            SetupListViewAdapter();

            if (currentProduct == null)
            {
                tvStartLabel.Visibility = ViewStates.Visible;
            }
            else
            {
                tvStartLabel.Visibility = ViewStates.Gone;
            }

            GetCampaignInfo();
        }

        private void GetCampaignInfo()
        {
            // Detaching first means repeated calls do not pile up click handlers.
            if (campaignButtonEventRegistered)
            {
                campaignButton.Click -= CampaignButton_Click;
            }

            // Context is null when the fragment is not attached. A product marked "Ja" as a
            // no-discount product gets no campaign panel.
            if (currentProduct == null || Context == null || currentProduct?.IsNoDiscountProduct == "Ja")
            {
                campaignButton.Visibility = ViewStates.Gone;
                campaignButtonEventRegistered = false;
                tvCampaignDescription.Visibility = ViewStates.Gone;
                return;
            }

            currentCampaign = GetCurrentCampaign();

            if (currentCampaign == null || currentCampaign.Active == false)
            {
                campaignButton.Visibility = ViewStates.Gone;
                tvCampaignDescription.Visibility = ViewStates.Gone;
                campaignButtonEventRegistered = false;
                return;
            }

            campaignButton.Visibility = ViewStates.Visible;
            campaignButton.Click += CampaignButton_Click;
            campaignButtonEventRegistered = true;

            campaignButton.RemoveAllViews();
            campaignButton.SetPadding(5, 0, 5, 0);
            TableRow descriptionRow = new TableRow(Context);
            TextView tvDescription = new TextView(Context);

            tvDescription.Text = currentCampaign.CampaignDescription;

            tvDescription.TextSize = 16;
            tvDescription.SetSingleLine(false);

            descriptionRow.AddView(tvDescription, 0);
            campaignButton.SetColumnShrinkable(0, true);

            campaignButton.AddView(descriptionRow);

            // Forcing the flag to true makes the handler take its collapse branch. The panel
            // therefore always starts collapsed, with the row above rebuilt to include the
            // customer-club prefix.
            campaignMaximized = true;
            CampaignButton_Click(campaignButton, null);
        }

        /// <summary>
        /// Takes the active campaigns for the product's DetailID. If any are running now, it
        /// returns the one that started most recently; for example, of two running campaigns
        /// started three days and one day ago, it returns the one started one day ago. With none
        /// running, it returns the upcoming campaign that starts soonest. Otherwise it returns
        /// null.
        /// </summary>
        private CampaignDTO GetCurrentCampaign()
        {
            // Active is nullable, and null counts as inactive.
            List<CampaignDTO> allCampaigns =
                AndroidContext.GetInstance().Campaign.GetByDetailID(currentProduct.DetailID).Where(c => c.Active ?? false).ToList();

            if (allCampaigns == null || allCampaigns.Count < 1)
            {
                return null;
            }

            CampaignDTO campaign =
                allCampaigns
                .Where(c => c.FromDateTime < DateTime.Now && c.ToDateTime > DateTime.Now)
                .OrderByDescending(c => c.FromDateTime)
                .FirstOrDefault();

            if (campaign != null)
            {
                return campaign;
            }

            campaign =
                allCampaigns
                .Where(c => c.FromDateTime > DateTime.Now)
                .OrderBy(c => c.FromDateTime)
                .FirstOrDefault();

            if (campaign != null)
            {
                return campaign;
            }

            return null;
        }

        private void SetImage(byte[] image)
        {
        }

        /// <summary>
        /// Builds one row per public property of SimpleProduct, skipping six id and number
        /// properties. Each row shows the property's DisplayName attribute, or its name when the
        /// attribute is absent, plus a formatted value. The adapter is replaced on every call.
        /// </summary>
        public void SetupListViewAdapter()
        {
            if (currentProduct == null)
            {
                return;
            }

            productInfoListView = fragmentView.FindViewById<ListView>(Resource.Id.productInfoListView);
            var productInfoDataList = new List<ProductInfoData>();
            foreach (PropertyInfo item in typeof(SimpleProduct).GetProperties())
            {
                if (item.Name == "ID"
                    || item.Name == "DetailID"
                    || item.Name == "MaingroupNo"
                    || item.Name == "SubgroupNo"
                    || item.Name == "SupplierNo"
                    || item.Name == "StorageNo")
                {
                    continue;
                }

                var productInfoData = new ProductInfoData();

                productInfoData.PropertyName = item.Name;

                productInfoData.DisplayName = GetDisplayName(item) ?? item.Name;

                if (item.Name == "SalesPrice" || item.Name == "Cost" || item.Name == "InPrice")
                {
                    // The ".00" format always shows two decimals but has no integer digit
                    // placeholder. So 12.5 shows as "12.50" and 0.5 as ".50", using the current
                    // culture's decimal separator.
                    productInfoData.PropertyValue = string.Format("{0:.00}", (decimal)(item.GetValue(currentProduct) ?? 0));
                }
                else if (item.Name == "IndicativePrice")
                {
                    decimal indicativePrice = (decimal)(item.GetValue(currentProduct) ?? 0);
                    // A zero indicative price is shown as an empty value rather than as a number.
                    productInfoData.PropertyValue = indicativePrice == decimal.Zero ? "" : string.Format("{0:.00}", indicativePrice);
                }
                else
                {
                    // Other properties use ToString, and a null value shows as an empty string.
                    productInfoData.PropertyValue = (item.GetValue(currentProduct) ?? "").ToString();
                }
                productInfoDataList.Add(productInfoData);
            }

            var productInfoAdapter = new ProductInfoAdapter(Context, productInfoDataList);
            productInfoListView.Adapter = productInfoAdapter;
            ProductInfoListView.SetSelection(CurrentListViewFirstVisibleItemPosition);
        }

        /// <summary>
        /// Returns null when the property has no DisplayName attribute, which lets the caller fall
        /// back to the property name.
        /// </summary>
        private string GetDisplayName(PropertyInfo propertyInfo)
        {
            return propertyInfo.GetCustomAttribute(typeof(DisplayNameAttribute)) is DisplayNameAttribute attribute ? attribute.DisplayName : null;
        }
    }
}
