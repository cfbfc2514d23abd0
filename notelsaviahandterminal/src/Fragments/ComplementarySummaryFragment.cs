/*
 * Displays a read-only summary of a complaint and signals when the user chooses to send it.
 * NewInstance copies each field of the ComplaintDTO into the fragment's argument bundle, the
 * properties read them back, and OnCreateView writes them into the layout's text views. Because
 * the values live in Arguments rather than in fields, Android restores them along with the
 * fragment when it recreates it. The send button raises SendAction with true, and acting on it is
 * left to the listener.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using DTOLibrary;

namespace no.telsavia.handterminal.Fragments
{
    public class ComplementarySummaryFragment : Fragment, IActionFragment
    {
        TextView productNoView;
        TextView supplierNameView;
        TextView reasonView;
        TextView memoView;
        TextView picturaView;
        TextView amountView;

        static string PRODUCTID = "product_id";
        static string PRODUCT_SUPPLIER_PRODUCTNO = "product_supplierNo";
        static string PRODUCT_SUPPLIER_NAME = "product_supplierName";
        static string COMPLEMENTARY_REASON = "complaint_reason";
        static string COMPLEMENTARY_MEMO = "complaint_memo";
        static string COMPLEMENTARY_PICTURE = "complaint_picture";
        static string COMPLEMENTARY_AMOUNT = "complaint_amount";

        public event Action<Object, Object> SendAction;

        /// <summary>
        /// Requires a non-null complaint. Each string field is stored as is, so a null field later
        /// shows as empty text.
        /// </summary>
        public static ComplementarySummaryFragment NewInstance(ComplaintDTO complaint)
        {

            var newFragment = new ComplementarySummaryFragment
            {
                Arguments = new Bundle()
            };

            newFragment.Arguments.PutString(PRODUCTID, complaint.ProductNo);
            newFragment.Arguments.PutString(PRODUCT_SUPPLIER_PRODUCTNO, complaint.SupplierProductNo);
            newFragment.Arguments.PutString(PRODUCT_SUPPLIER_NAME, complaint.SupplierName);
            newFragment.Arguments.PutString(COMPLEMENTARY_REASON, complaint.Reason);
            newFragment.Arguments.PutString(COMPLEMENTARY_MEMO, complaint.Memo);
            newFragment.Arguments.PutString(COMPLEMENTARY_PICTURE, complaint.PictureString);
            // Amount goes through double because Bundle has no decimal type, so a decimal with
            // many significant digits may lose some of them on the way.
            newFragment.Arguments.PutDouble(COMPLEMENTARY_AMOUNT, (double)complaint.Amount);

            return newFragment;
        }

        /// <summary>
        /// Each getter reads its key from Arguments, so these values depend on the bundle filled by
        /// NewInstance.
        /// </summary>
        public string ProductID { get { return Arguments.GetString(PRODUCTID); } }
        public string SupploierProductNo { get { return Arguments.GetString(PRODUCT_SUPPLIER_PRODUCTNO); } }
        public string SupplierName { get { return Arguments.GetString(PRODUCT_SUPPLIER_NAME); } }
        public string Reason { get { return Arguments.GetString(COMPLEMENTARY_REASON); } }
        public string Memo { get { return Arguments.GetString(COMPLEMENTARY_MEMO); } }
        public string PictureString { get { return Arguments.GetString(COMPLEMENTARY_PICTURE); } }
        public decimal Amount { get { return (decimal)Arguments.GetDouble(COMPLEMENTARY_AMOUNT, 0); } }


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Use this to return your custom view for this Fragment
            var view = inflater.Inflate(Resource.Layout.complementary_layout_summary, container, false);

            memoView = view.FindViewById<TextView>(Resource.Id.complementary_layout_summary_memo);
            memoView.Text = Memo;

            amountView = view.FindViewById<TextView>(Resource.Id.complementary_layout_summary_amount);
            // N0 rounds to whole units and adds group separators for the current culture. For
            // example, 1234.6 shows as 1,235 under an English culture.
            amountView.Text = Amount.ToString("N0");

            picturaView = view.FindViewById<TextView>(Resource.Id.complementary_layout_summary_pictute);
            picturaView.Text = PictureString;

            reasonView = view.FindViewById<TextView>(Resource.Id.complementary_layout_summary_reason);
            reasonView.Text = Reason;

            supplierNameView = view.FindViewById<TextView>(Resource.Id.complementary_layout_summary_supplier_name);
            // Shows supplier name and supplier product number on one line. A supplier with product
            // number 4711 becomes "Name/4711", and a null part leaves its side empty.
            supplierNameView.Text = string.Format("{0}/{1}", SupplierName, SupploierProductNo);

            productNoView = view.FindViewById<TextView>(Resource.Id.complementary_layout_summary_product_name);
            productNoView.Text = ProductID;

            Button sendMessageBtn = view.FindViewById<Button>(Resource.Id.complementary_layout_summary_send);

            sendMessageBtn.Click += SendBtn_Click;


            return view;
        }

        private void SendBtn_Click(object sender, EventArgs e)
        {
            // Passes true as the payload, with the fragment itself as sender so listeners can tell
            // which fragment fired.
            SendAction?.Invoke(this, true);
        }
    }
}
