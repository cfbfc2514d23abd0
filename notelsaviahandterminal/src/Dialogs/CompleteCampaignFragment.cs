/*
 * Shows a dialog that collects a campaign name and a start and end date, and reports them to
 * whoever subscribes to the callback. The two date boxes cannot be typed into. Tapping one opens a
 * DatePickerDialog, and a shared field remembers which box the picked date should go to when that
 * picker closes. Submit passes the name and both dates with their seven-character labels removed.
 * Cancel passes three nulls. Both then close the dialog.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Android.Text.Method;
namespace no.telsavia.handterminal.Dialogs
{
    public class CompleteCampaignFragment : DialogFragment
    {
        /// <summary>
        /// Called with name, start date and end date on submit, or with three nulls on cancel. It
        /// is invoked before Dismiss, so the subscriber sees the values while the dialog still
        /// exists.
        /// </summary>
        public Action<string, string, string> CompleteCampaignFragmentClosed;
        private EditText etName;
        private EditText etStartDate;
        private EditText etEndDate;
        private Button btnCancel;
        private Button btnSubmit;
        /// <summary>
        /// Holds "StartDate" or "EndDate". It is set when a picker opens and read when that picker
        /// closes. There is only one field, so the box that was tapped last is the one that gets
        /// updated.
        /// </summary>
        private string selectedDatePicker;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_completecampaign_dialog, container, false);
            Dialog.SetCanceledOnTouchOutside(false);

            InitControls(view);

            return view;
        }
        private void InitControls(View view)
        {
            etName = view.FindViewById<EditText>(Resource.Id.etCampaignName);
            etStartDate = view.FindViewById<EditText>(Resource.Id.etCampaignStartdate);
            etEndDate = view.FindViewById<EditText>(Resource.Id.etCampaignEnddate);

            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancelCampaign);
            btnSubmit = view.FindViewById<Button>(Resource.Id.btnSubmitCampaign);

            btnCancel.Click += Button_Click;
            btnSubmit.Click += Button_Click;
            etStartDate.Click += Button_Click;
            etEndDate.Click += Button_Click;

            // Both labels, "Start: " and "Slutt: ", are exactly seven characters long. The
            // Substring(7) calls on submit rely on that length.
            etStartDate.Text = "Start: " + DateTime.Now.ToString("dd.MM.yyy");
            etEndDate.Text = "Slutt: " + DateTime.Now.AddDays(1).ToString("dd.MM.yyy");

            // With no key listener the boxes ignore typing, so their text keeps the
            // label-plus-date form. Clicks still reach Button_Click and open the picker.
            etStartDate.KeyListener = null;
            etEndDate.KeyListener = null;
        }

        /// <summary>
        /// One handler serves both buttons and both date boxes. It tells them apart by the resource
        /// entry name of the sender's id, not by which object sent the event.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            string resourceName = "";

            if (sender is Button button)
            {
                resourceName = Resources.GetResourceEntryName(button.Id);
            }
            else if (sender is EditText editText)
            {
                resourceName = Resources.GetResourceEntryName(editText.Id);
            }

            if (resourceName == "btnCancelCampaign")
            {
                CompleteCampaignFragmentClosed?.Invoke(null, null, null);
                Dismiss();
                return;
            }
            else if (resourceName == "btnSubmitCampaign")
            {
                // Strips the label from each date box. For example, "Start: " followed by a date
                // in dd.MM.yyyy form yields just the ten-character date.
                CompleteCampaignFragmentClosed?.Invoke(etName.Text, etStartDate.Text.Substring(7), etEndDate.Text.Substring(7));
                Dismiss();
                return;
            }
            else if (resourceName == "etStartDate" || resourceName == "etCampaignStartdate")
            {
                DatePickerDialog datePickerDialog = new DatePickerDialog();
                datePickerDialog.Show(FragmentManager, "DatePicker Fragment");
                // Subscribing after Show still works, because DialogClose is only raised when the
                // picker is dismissed.
                datePickerDialog.DialogClose += datePickerDialog_Close;
                selectedDatePicker = "StartDate";
                return;
            }
            else if (resourceName == "etEndDate" || resourceName == "etCampaignEnddate")
            {
                DatePickerDialog datePickerDialog = new DatePickerDialog();
                datePickerDialog.Show(FragmentManager, "DatePicker Fragment");
                datePickerDialog.DialogClose += datePickerDialog_Close;
                selectedDatePicker = "EndDate";
                return;
            }
        }

        private void datePickerDialog_Close(DateTime date)
        {
            // Any value other than "StartDate" writes to the end date box.
            if (selectedDatePicker == "StartDate")
            {
                etStartDate.Text = "Start: " + date.ToString("dd.MM.yyyy");
                return;
            }
            etEndDate.Text = "Slutt: " + date.ToString("dd.MM.yyyy");
        }
    }
}
