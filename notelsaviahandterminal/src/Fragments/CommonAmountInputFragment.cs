/*
 * Shows an editable amount and hands the typed text back to whoever listens on SendAction.
 * NewInstance stores the starting amount in the fragment's argument bundle, OnCreateView fills the
 * edit box from it, and the update button raises the event.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace no.telsavia.handterminal.Fragments
{
    public class CommonAmountInputFragment : Fragment, IActionFragment
    {

        static string AMOUNT = "product_id";
        EditText amountEdit;
        public event Action<Object, Object> SendAction;
        
        public static CommonAmountInputFragment NewInstance(decimal initAmount)
        {

            var newFragment = new CommonAmountInputFragment
            {
                Arguments = new Bundle()
            };
           
            newFragment.Arguments.PutDouble(AMOUNT, (double)initAmount);

            return newFragment;
        }

        /// <summary>
        /// Reads back the amount stored by NewInstance and returns 0 when the key is missing. The
        /// value passes through double, so 12.5m comes back as 12.5.
        /// </summary>
        public decimal Amount { get { return (decimal) Arguments.GetDouble(AMOUNT, 0); } }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.common_amount_input_layout, container, false);

            this.amountEdit = view.FindViewById<EditText>(Resource.Id.common_amount_input_edit);
            this.amountEdit.Text = Amount.ToString();


            Button btn_update_amount = view.FindViewById<Button>(Resource.Id.common_amount_input_btn_update);

            btn_update_amount.Click += Btn_Click;

            return view;
        }

        private void Btn_Click(object sender, EventArgs e)
        {
            // Sends the raw text, not a parsed number, so listeners must parse it themselves. The
            // text is null if the view was never created.
            SendAction?.Invoke(this, amountEdit?.Text);
        }
    }
}
