/*
 * Builds and shows Android alert dialogs from inflated layouts: one asks for free text, the other
 * for a whole number with a print-queue checkbox and a print-template button. The static entry
 * points each create a fresh instance, show its dialog, then store the caller's callback in the
 * private Completed event. Button handlers read the input, close the dialog through Dispose and
 * report the result to that callback, or raise StartPrintExample when the template button is
 * pressed. textEdit, dialog and the button fields are instance state, so each instance should
 * drive a single dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Application = Android.App.Application;
using Color = Android.Graphics.Color;
using TextView = Android.Widget.TextView;

namespace no.telsavia.handterminal.Dialogs
{
    public class DialogFactory
    {
        private Context context;
        private LayoutInflater inflater;
        private EditText textEdit;
        /// <summary>
        /// Set by CreateDialog. The show methods keep a local of the same name that refers to the
        /// same object, and Dispose closes the dialog through this field.
        /// </summary>
        private AlertDialog dialog;
        private CheckBox cbToPrintQueue;
        private Button btnTemplate;
        public event System.Action StartPrintExample;
        /// <summary>
        /// Receives the result and the checkbox state: the raw string for the text dialog, and a
        /// parsed int or null for the amount dialog.
        /// </summary>
        private event System.Action<object, bool> Completed;

        public DialogFactory(Context context, LayoutInflater inflater)
        {
            this.context = context;
            this.inflater = inflater;
        }

        /// <summary>
        /// Inflates the text layout, fills in the header and description, and attaches the OK
        /// button to TextDialogFactory_Click. textEdit is kept in a field because that handler
        /// reads it.
        /// </summary>
        public void ShowTextDialog(string title, string description)
        {
            var view          = inflater.Inflate(Resource.Layout.text_input_dialog, null);
            var dialog        = CreateDialog(view);
            var tvTitle       = view.FindViewById<TextView>(Resource.Id.tvHeader);
            var tvDescription = view.FindViewById<TextView>(Resource.Id.tvDescription);
            textEdit          = view.FindViewById<EditText>(Resource.Id.etTextInput);
            var button        = view.FindViewById<Button>(Resource.Id.dialog_okBtn);

            // Innstillinger for dialog vindu
            tvTitle.Text = title;
            tvDescription.Text = description;

            button.Click += TextDialogFactory_Click;

            // Ved lukking svis
            dialog.DismissEvent += (sender, e) =>
            {
                this.Dispose();
            };

            // The text field starts with "1", so pressing OK without typing returns that value.
            textEdit.Text = "1";
            dialog.Show();
            // Dette fikset dialog for varemottak, for øvrig ikke sikker om dette hadde noen funksjonell betydning på de gamle dialogene
            dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <summary>
        /// Sets a fixed text colour on every checked-state change, whether the box was checked or
        /// unchecked, then redraws the box.
        /// </summary>
        private void CheckBoxClicked(object sender, EventArgs e)
        {
            var checkbox = sender as CheckBox;
            checkbox.SetTextColor(Color.ParseColor("#ff000000"));
            checkbox.Invalidate();
        }

        /// <summary>
        /// Works like ShowTextDialog but also keeps the print-queue checkbox and the template
        /// button in fields, because the click handler and GetInputAmount use them.
        /// </summary>
        public void ShowAmountDialog(string title, string description)
        {
            var view = inflater.Inflate(Resource.Layout.amount_input_dialog, null);
            var dialog = CreateDialog(view);
            var tvTitle = view.FindViewById<TextView>(Resource.Id.tvHeader);
            var tvDescription = view.FindViewById<TextView>(Resource.Id.tvDescription);
            textEdit = view.FindViewById<EditText>(Resource.Id.etTextInput);
            cbToPrintQueue = view.FindViewById<CheckBox>(Resource.Id.cbToPrintQueue);
            var btnOk = view.FindViewById<Button>(Resource.Id.dialog_okBtn);
            var btnCancel = view.FindViewById<Button>(Resource.Id.dialog_cancelbtn);

            // Innstillinger for dialog vindu
            tvTitle.Text = title;
            tvDescription.Text = description;

            // The OK, cancel and template buttons share one handler, which tells them apart by
            // their text.
            btnOk.Click += AmountDialogFactory_Click;
            btnCancel.Click += AmountDialogFactory_Click;

            // Ved lukking svis
            dialog.DismissEvent += (sender, e) =>
            {
                this.Dispose();
            };

            btnTemplate = view.FindViewById<Button>(Resource.Id.dialog_btnTemplate);
            btnTemplate.Click += AmountDialogFactory_Click;
            cbToPrintQueue.CheckedChange += CheckBoxClicked;

            dialog.Show();
            // Dette fikset dialog for varemottak, for øvrig ikke sikker om dette hadde noen funksjonell betydning på de gamle dialogene
            dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <summary>
        /// Creates the dialog for the inflated view and stores it in the dialog field so Dispose
        /// can close it later. The dismiss handler added here routes every close path through
        /// Dispose.
        /// </summary>
        private AlertDialog CreateDialog(View view)
        {
            var builder = new AlertDialog.Builder(context);
            builder.SetView(view);
            dialog = builder.Create();

            dialog.DismissEvent += (sender, e) =>
            {
                this.Dispose();
            };

            return dialog;
        }

        /// <summary>
        /// Click event for tekstdialogen
        /// </summary>
        private void TextDialogFactory_Click(object sender, EventArgs e)
        {
            if (textEdit == null)
            {
                throw new System.Exception("Finner ikke inputtekst i dialog vindu");
            }

            string inputText = textEdit.Text;
            Dispose();
            // The dialog closes before the entered string is passed on, and the second argument is
            // always false.
            Completed?.Invoke(inputText, false);
        }

        /// <summary>
        /// Branches on the pressed button's text. "Avbryt" reports (null, false). "OK" parses the
        /// input and reports an integer with the checkbox state, so "12" gives (12, true) when the
        /// box is checked, while "abc" closes the dialog with no callback. Any other text, such as
        /// the template button's "Valgt utskriftsmal: ..." label, closes the dialog and raises
        /// StartPrintExample.
        /// </summary>
        private void AmountDialogFactory_Click(object sender, EventArgs e)
        {
            var button = sender as Button;

            if (button.Text == "Avbryt")
            {
                Completed?.Invoke(null, false);
                Dispose();
            }
            else if (button.Text == "OK")
            {
                if (textEdit == null)
                {
                    throw new System.Exception("Finner ikke inputtekst i dialog vindu");
                }

                string inputText = textEdit.Text;
                int number = 0;

                if (int.TryParse(inputText, out number))
                {
                    Completed?.Invoke(number, cbToPrintQueue.Checked);
                }

                Dispose();
            }
            else
            {
                Dispose();
                StartPrintExample?.Invoke();
            }
        }

        /// <summary>
        /// Dismisses only a dialog that is still showing, so repeat calls from the dismiss handlers
        /// after it has closed do nothing.
        /// </summary>
        private void Dispose()
        {
            if (dialog != null && dialog.IsShowing)
            {
                dialog.Dismiss();
            }
        }

        public static void GetInputString(Context context, LayoutInflater inflater, string title, string description, System.Action<object, bool> completed)
        {
            var dialogFactory = new DialogFactory(context, inflater);
            dialogFactory.ShowTextDialog(title, description);
            // The callback is stored after the dialog is shown; only the click handlers read it.
            dialogFactory.Completed = completed;
        }

        public static void GetInputAmount(Context context, LayoutInflater inflater, string title, string description, System.Action<object, bool> completed, string templateButtonText = "")
        {
            var dialogFactory = new DialogFactory(context, inflater);

            dialogFactory.ShowAmountDialog(title, description);
            // Must come after ShowAmountDialog, which assigns btnTemplate. The prefix also keeps
            // this button's text from matching "OK" or "Avbryt" in the click handler.
            dialogFactory.btnTemplate.Text = "Valgt utskriftsmal: " + templateButtonText;
            dialogFactory.Completed = completed;
        }
    }
}
