/*
 * One step of the product complaint flow where the user picks a complaint reason. Each of the four
 * buttons raises SendAction with its own fixed Norwegian reason label, and the host receives that
 * label as the chosen reason. NewInstance stores the product's ID and supplier data in the
 * arguments bundle, and the three properties read them back.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using DTOLibrary;

namespace no.telsavia.handterminal.Fragments
{
    public class ComplementaryReasonchoiceFragment : Fragment, IActionFragment
    {
        /// <summary>
        /// Argument keys, the same strings the other complaint fragments use.
        /// </summary>
        private static string PRODUCTID = "product_id";
        private static string PRODUCT_SUPPLIER_NO = "product_supplierNo";
        private static string PRODUCT_SUPPLIER_NAME = "product_supplierName";

        public event Action<Object, Object> SendAction;


        /// <summary>
        /// Creates the fragment with the product's ID, supplier product number and supplier name in
        /// Arguments. A null product throws.
        /// </summary>
        public static ComplementaryReasonchoiceFragment NewInstance(SimpleProduct product)
        {
            var productComplaintFragment = new ComplementaryReasonchoiceFragment { Arguments = new Bundle() };
            productComplaintFragment.Arguments.PutInt(PRODUCTID, product.ID);
            productComplaintFragment.Arguments.PutString(PRODUCT_SUPPLIER_NO, product.SupplierProductNo);
            productComplaintFragment.Arguments.PutString(PRODUCT_SUPPLIER_NAME, product.SupplierName);

            return productComplaintFragment;
        }

        /// <summary>
        /// Returns 0 when no ID was stored.
        /// </summary>
        public int ProductID => Arguments.GetInt(PRODUCTID, 0);

        public string SupplierProductNo => Arguments.GetString(PRODUCT_SUPPLIER_NO);

        public string SupplierName => Arguments.GetString(PRODUCT_SUPPLIER_NAME);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The four buttons differ only in the reason string they send.
            var view = inflater.Inflate(Resource.Layout.ComplaintReasonChoice, container, false);

            var customerBtn = view.FindViewById<Button>(Resource.Id.btnCustomerComplaint);
            var doaBtn = view.FindViewById<Button>(Resource.Id.btnDoaComplaint);
            var otherBtn = view.FindViewById<Button>(Resource.Id.btnOtherComplaint);
            var storeBtn = view.FindViewById<Button>(Resource.Id.btnStoreComplaint);

            customerBtn.Click += CustomerBtn_Click;
            doaBtn.Click += DoaBtn_Click;
            otherBtn.Click += OtherBtn_Click;
            storeBtn.Click += StoreBtn_Click;

            return view;
        }

        private void StoreBtn_Click(object sender, EventArgs e)
        {
            SendAction?.Invoke(this, "Ødelagt i butikk");
        }

        private void OtherBtn_Click(object sender, EventArgs e)
        {
            SendAction?.Invoke(this, "Annet");
        }

        private void DoaBtn_Click(object sender, EventArgs e)
        {
            // The sent text includes the quote characters around Dead on Arrival.
            SendAction?.Invoke(this, "''Dead on Arrival''");
        }

        private void CustomerBtn_Click(object sender, EventArgs e)
        {
            SendAction?.Invoke(this, "Kundereklamasjon");
        }
    }
}
