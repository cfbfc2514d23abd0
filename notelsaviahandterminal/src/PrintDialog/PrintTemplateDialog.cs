/*
 * Lets the user pick one print template plus duplex, orientation and destination options, and
 * reports the outcome through Completed when the dialog closes. The checkboxes start from the
 * settings passed to the constructor, but OnCreateView then swaps in a fresh PrinterSettings. As a
 * result, the reported object has Template null unless a template button was pressed. Each
 * template button picks its value by resource entry name and closes the dialog. OnDismiss then
 * raises Completed, also when the dialog is closed by other means.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using DTOLibrary;
using System;
using System.Diagnostics;

namespace no.telsavia.handterminal.PrintDialog
{
    public class PrintTemplateDialog : DialogFragment
    {

        /// <summary>
        /// The numeric values are what PrinterSettings.Template stores, and 0 means no template.
        /// </summary>
        public enum PrinterTemplates
        {
            None = 0,
            Hylleforkant = 1,
            Prisetikett = 2,
            PlakatA3 = 3,
            PlakatA4 = 4,
            PlakatA5 = 5,
            Sløyfeetikett = 6
        }

        PrinterSettings printerSettings;
        CheckBox cbDoubleSided;
        CheckBox cbOrientationLandscape;
        CheckBox cbShoppa;

        public event Action<PrinterSettings> Completed;

        public PrintTemplateDialog(PrinterSettings printSettings)
        {
            printerSettings = printSettings;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var v = inflater.Inflate(Resource.Layout.print_dialog_print_select_template, container, false);
            SetupControllers(v);
            // Runs after SetupControllers, so the checkboxes show the caller's settings while the
            // returned object starts with every flag false and Template null.
            printerSettings = new PrinterSettings();
            return v;
        }

        void SetupControllers(View v)
        {
            cbDoubleSided = v.FindViewById<CheckBox>(Resource.Id.dialog_print_cb_doublesided);
            cbOrientationLandscape = v.FindViewById<CheckBox>(Resource.Id.dialog_print_cb_orientationlandscape);
            cbShoppa = v.FindViewById<CheckBox>(Resource.Id.dialog_print_cb_shoppa);

            cbDoubleSided.Checked = printerSettings.Doublesided;
            cbOrientationLandscape.Checked = printerSettings.OrientationLandscape;
            cbShoppa.Checked = printerSettings.Shoppa;

            v.FindViewById<Button>(Resource.Id.dialog_print_hylle).Click += Dialog_Click;
            v.FindViewById<Button>(Resource.Id.dialog_print_prisetikett).Click += Dialog_Click;
            v.FindViewById<Button>(Resource.Id.dialog_print_etikettA3).Click += Dialog_Click;
            v.FindViewById<Button>(Resource.Id.dialog_print_etikettA4).Click += Dialog_Click;
            v.FindViewById<Button>(Resource.Id.dialog_print_etikettA5).Click += Dialog_Click;
            v.FindViewById<Button>(Resource.Id.dialog_print_sløyfe).Click += Dialog_Click;
        }

        void Dialog_Click(object sender, EventArgs e)
        {
            // Maps the clicked button's resource id back to its entry name, so the case labels
            // must match the layout ids. An unknown name leaves Template untouched.
            switch (Application.Context.Resources.GetResourceEntryName((sender as Button).Id))
            {
                case "dialog_print_hylle":
                    printerSettings.Template = (int)PrinterTemplates.Hylleforkant;
                    break;
                case "dialog_print_prisetikett":
                    printerSettings.Template = (int)PrinterTemplates.Prisetikett;
                    break;
                case "dialog_print_etikettA3":
                    printerSettings.Template = (int)PrinterTemplates.PlakatA3;
                    break;
                case "dialog_print_etikettA4":
                    printerSettings.Template = (int)PrinterTemplates.PlakatA4;
                    break;
                case "dialog_print_etikettA5":
                    printerSettings.Template = (int)PrinterTemplates.PlakatA5;
                    break;
                case "dialog_print_sløyfe":
                    printerSettings.Template = (int)PrinterTemplates.Sløyfeetikett;
                    break;
            }
            // The click handler is already on the UI thread, so this runs immediately and the
            // flags are copied before Dismiss leads to OnDismiss.
            Activity.RunOnUiThread(() =>
            {
                printerSettings.Doublesided = cbDoubleSided.Checked;
                printerSettings.OrientationLandscape = cbOrientationLandscape.Checked;
                printerSettings.Shoppa = cbShoppa.Checked;
            });

            Dismiss();
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            // Raised before the base dismissal handling runs.
            Completed?.Invoke(printerSettings);
            base.OnDismiss(dialog);
        }
    }
}
