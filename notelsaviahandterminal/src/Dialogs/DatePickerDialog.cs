/*
 * Shows a date picker preset to the current date and reports the chosen date through DialogClose
 * when the dialog closes.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;

namespace no.telsavia.handterminal.Dialogs
{
    public class DatePickerDialog : DialogFragment
    {
        public Action<DateTime> DialogClose;
        private DatePicker dpDate;
        private Button btnOk;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_datepicker_dialog, container, false);
            Dialog.SetCanceledOnTouchOutside(false);

            InitControls(view);

            dpDate.DateTime = DateTime.Now;
            return view;
        }

        private void InitControls(View view)
        {
            dpDate = view.FindViewById<DatePicker>(Resource.Id.dpDateWplaceholder);
            btnOk = view.FindViewById<Button>(Resource.Id.btnOK);
            btnOk.Click += (sender, e) =>
            {
                Dismiss();
            };
        }

        /// <summary>
        /// Every dismissal, including the OK button, goes through this override. The callback runs
        /// after base.Dismiss and receives the picker's current value.
        /// </summary>
        public override void Dismiss()
        {
            base.Dismiss();

            DialogClose?.Invoke(dpDate.DateTime);
        }
    }
}
