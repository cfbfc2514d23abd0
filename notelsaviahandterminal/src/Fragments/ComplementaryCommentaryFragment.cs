/*
 * One step of the product complaint flow where the user writes a free-text comment. NewInstance
 * stores the product's ID and supplier data in the arguments bundle. The back button hides the
 * soft keyboard, then raises SendAction with the typed text so the host can pick it up.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using DTOLibrary;
using Android.Views.InputMethods;

namespace no.telsavia.handterminal.Fragments
{
    public class ComplementaryCommentaryFragment : Fragment, IActionFragment
    {
        /// <summary>
        /// Argument keys, the same strings the other complaint fragments use.
        /// </summary>
        private static string PRODUCTID = "product_id";
        private static string PRODUCT_SUPPLIER_NO = "product_supplierNo";
        private static string PRODUCT_SUPPLIER_NAME = "product_supplierName";

        private EditText memoEdit;

        public event Action<Object, Object> SendAction;

        /// <summary>
        /// Stores the product's ID, supplier product number and supplier name in Arguments, where
        /// Android keeps them across fragment recreation. A null product throws.
        /// </summary>
        public static ComplementaryCommentaryFragment NewInstance(SimpleProduct product )
        {
            var productComplaintFragment = new ComplementaryCommentaryFragment { Arguments = new Bundle() };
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
            var view = inflater.Inflate(Resource.Layout.ComplementaryCommentary, container, false);

            memoEdit = view.FindViewById<EditText>(Resource.Id.etPrinterMemo);
            var backBtn = view.FindViewById<Button>(Resource.Id.btnBackMemo);
            backBtn.Click += Btn_Click;

            return view;
        }

        private void Btn_Click(object sender, EventArgs e)
        {
            //lukk bretttastaturet
            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Android.App.Activity.InputMethodService);
            // Hides the keyboard through the memo field's window token before SendAction is
            // raised.
            imm.HideSoftInputFromWindow(memoEdit.WindowToken, HideSoftInputFlags.None);

            //Oppdater GUI
            SendAction?.Invoke(this, GetText()); 
        }

        private string GetText()
        {
            // Returns null if the view has not been created yet, because memoEdit is only set in
            // OnCreateView.
            return memoEdit?.Text;
        }
    }
}
