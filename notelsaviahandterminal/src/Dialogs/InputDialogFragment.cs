/*
 * Shows a modal text prompt with a title and a description. It reports the outcome through
 * DialogDismissed, either as the entered text with true or as an empty string with false. The
 * closeReported flag links the button handlers to OnDismiss, so a cancel is reported once and a
 * dismissal without any button press is still reported as a cancel.
 */
using System;

using Android.App;
using Content = Android.Content;
using OS = Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;
using no.telsavia.handterminal.TsLibrary.Enum;
using System.Threading;

namespace no.telsavia.handterminal.Dialogs
{
    public class InputDialogFragment : DialogFragment
    {
        TextView tvHeading, tvDescription;
        EditText etTextValue;
        Button btnOk, btnCancel;
        string heading, description;
        /// <summary>
        /// Set by either button so that OnDismiss does not raise DialogDismissed a second time.
        /// </summary>
        bool closeReported;

        public event Action<string, bool> DialogDismissed;

        public InputDialogFragment(string heading, string description)
        {
            this.heading = heading;
            this.description = description;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, OS.Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_inputdialog, container, false);
            InitControls(view);

            if (!etTextValue.HasFocus)
            {
                etTextValue.RequestFocus();
            }

            return view;
        }

        public override void OnActivityCreated(OS.Bundle savedInstanceState)
        {
            // Shows the keyboard with the input field focused when the dialog opens.
            Dialog.Window.SetSoftInputMode(SoftInput.StateVisible);
            etTextValue.RequestFocus();
            base.OnActivityCreated(savedInstanceState);
        }

        public override bool UserVisibleHint
        {
            get => base.UserVisibleHint;
            set
            {
                base.UserVisibleHint = value;
            }
        }

        void InitControls(View view)
        {
            tvHeading = view.FindViewById<TextView>(Resource.Id.inputdialog_heading);
            tvDescription = view.FindViewById<TextView>(Resource.Id.inputdialog_description);
            etTextValue = view.FindViewById<EditText>(Resource.Id.inputdialog_text);
            btnOk = view.FindViewById<Button>(Resource.Id.btnOk);
            btnOk.Click += Button_Click;
            btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
            btnCancel.Click += Button_Click;

            // The heading goes into the dialog's own title, so the layout's heading label is left
            // empty.
            Dialog.SetTitle(heading);
            tvHeading.Text = "";
            tvDescription.Text = description;
        }

        void Button_Click(object sender, EventArgs e)
        {
            var button = sender as Button;
            if (Resources.GetResourceEntryName(button.Id) == "btnCancel")
            {
                closeReported = true;
                DialogDismissed?.Invoke("", false);
                Dismiss();
                return;
            }

            // OK reports the text but does not dismiss, so the dialog stays open. When it is
            // dismissed later, the flag stops a second report as a cancel.
            closeReported = true;
            DialogDismissed?.Invoke(etTextValue.Text, true);
        }

        public override void OnDismiss(Content.IDialogInterface dialog)
        {
            // A back press or any other dismissal without a button press is reported as a cancel.
            if (!closeReported)
                DialogDismissed?.Invoke("", false);
            base.OnDismiss(dialog);
        }
    }
}
