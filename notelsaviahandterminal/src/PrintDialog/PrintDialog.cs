/*
 * Lets the user choose a copy count, whether to queue the job, and which print template to use,
 * then reports the result through Completed. The PrinterSettings passed in is edited in place and
 * handed back. A template of null or 0 at start opens PrintTemplateDialog at once, and that
 * dialog's result either replaces the settings, is ignored, or closes this dialog as well. Buttons
 * are told apart by their visible caption, so the layout's texts must match the comparisons in
 * PrintDialog_Click.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using DTOLibrary;
using no.telsavia.handterminal.Dialogs;
using System;

namespace no.telsavia.handterminal.PrintDialog
{
    public class PrintDialog : DialogFragment
    {
        EditText textEdit;
        CheckBox cbToPrintQueue;
        Button btnTemplate;
        PrintTemplateDialog printTemplateDialog;
        FragmentManager fragmentManager;
        /// <summary>
        /// The bool is true when the user cancelled and false when OK was pressed.
        /// </summary>
        public event Action<PrinterSettings, bool> Completed;

        public PrintDialog(FragmentManager fragmentManager, PrinterSettings printerSettings)
        {
            this.fragmentManager = fragmentManager;
            this.printerSettings = printerSettings;
        }

        PrinterSettings printerSettings;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            var v = inflater.Inflate(Resource.Layout.print_dialog_print, container, false);
            Dialog.SetCanceledOnTouchOutside(false);
            SetupControllers(v);

            return v;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Runs each time the dialog starts, after the view exists, so the template picker can
            // appear on top and the checkbox is already found.
            if (printerSettings.Template == null || printerSettings.Template == 0)
                StartPrintTemplateDialog();
            else
            {
                SetButtonText();
                cbToPrintQueue.Checked = printerSettings.ToQueue;
            }
        }

        void SetupControllers(View v)
        {
            textEdit = v.FindViewById<EditText>(Resource.Id.dialog_print2_input);
            // Places the cursor after any preset text so typing appends to it.
            textEdit.SetSelection(textEdit.Text.Length);
            cbToPrintQueue = v.FindViewById<CheckBox>(Resource.Id.dialog_print2_cbprintqueue);
            var btnCancel = v.FindViewById<Button>(Resource.Id.dialog_print2_btn2);
            var btnOk = v.FindViewById<Button>(Resource.Id.dialog_print2_btn1);
            btnTemplate = v.FindViewById<Button>(Resource.Id.dialog_print2_btn_template);
            btnCancel.Click += PrintDialog_Click;
            btnOk.Click += PrintDialog_Click;
            btnTemplate.Click += PrintDialog_Click;

            cbToPrintQueue.CheckedChange += CheckBoxClicked;
        }

        void CheckBoxClicked(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            (sender as CheckBox).SetTextColor(Color.ParseColor("#ff000000"));
            (sender as CheckBox).Invalidate();
        }

        void PrintDialog_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            // Cancel hands back the settings unchanged, with true as the second argument.
            if (btn.Text == "Avbryt")
            {
                Completed?.Invoke(printerSettings, true);
                Dismiss();
            }

            else if (btn.Text == "OK")
            {
                if (textEdit == null)
                    throw new Exception("Finner ikke inputtekst i dialog vindu");
                var text = textEdit.Text;

                printerSettings.ToQueue = cbToPrintQueue.Checked;
                int number = 0;
                // Empty or non-numeric input clears Amount to null. For example, "3" gives 3,
                // while "" or "tre" give null.
                if (!Int32.TryParse(text, out number))
                    printerSettings.Amount = null;
                else
                    printerSettings.Amount = number;

                Completed?.Invoke(printerSettings, false);
                Dismiss();
            }
            else
                StartPrintTemplateDialog();
        }

        void StartPrintTemplateDialog()
        {
            printTemplateDialog = new PrintTemplateDialog(this.printerSettings);
            printTemplateDialog.Completed += PrintTemplateDialog_Completed;
            printTemplateDialog.Show(fragmentManager, "PrintTemplate");
        }

        /// <summary>
        /// There are three outcomes. If neither the new nor the current settings has a template
        /// (null counts as 0), this dialog also closes without raising Completed. If only the new
        /// one lacks a template, the current choice is kept. Otherwise the new object replaces the
        /// current one and the caption is refreshed. For example, opening with Template null and
        /// closing the picker without a choice closes both dialogs.
        /// </summary>
        void PrintTemplateDialog_Completed(PrinterSettings settings)
        {
            if (settings.Template.GetValueOrDefault() == 0 && this.printerSettings.Template.GetValueOrDefault() == 0)
            {
                Dismiss();
            }

            else if (settings.Template == null)
            {
                return;
            }
            else
            {
                this.printerSettings = settings;
                SetButtonText();
            }
        }

        void SetButtonText()
        {
            // Builds a multi-line caption from template, duplex, orientation and destination. It
            // needs Template to have a value, because the nullable is cast to an enum.
            var doublesided = printerSettings.Doublesided ? "Ja" : "Nei";
            var orientation = printerSettings.OrientationLandscape ? "Liggende" : "Stående";
            var shoppa = printerSettings.Shoppa ? "Shoppa" : "Utskriftssenter";
            btnTemplate.Text = "Utskriftsmal: " +
                ((DialogPrintExample.PrinterTemplates)printerSettings.Template).ToString()
                + "\nDobbelsidig: " + doublesided + "" + "\nOrientering: " + orientation + "\nSendes til: " + shoppa;
        }

    }

    /// <summary>
    /// Plain value holder shared by both print dialogs. A null Amount means no number was entered.
    /// </summary>
    public class PrinterSettings
    {
        public int? Template { get; set; }
        public bool Doublesided { get; set; }
        public bool OrientationLandscape { get; set; }
        public bool Shoppa { get; set; }
        public bool ToQueue { get; set; }
        public int? Amount { get; set; }
    }
}
