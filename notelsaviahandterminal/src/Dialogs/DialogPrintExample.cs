/*
 * Shows a dialog with one button per print template and reports the chosen template to a callback.
 * ShowPrintDialog stores the callback, inflates the layout and wires every template button to
 * Dialog_Click. Dialog_Click closes the dialog and maps the pressed button's resource entry name
 * to a PrinterTemplates value. It passes that value as an int, with false as the second argument.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using TextView = Android.Widget.TextView;

namespace no.telsavia.handterminal.Dialogs
{
    public class DialogPrintExample
    {
        private Context                          context;
        private LayoutInflater                   inflater;
        private AlertDialog                      dialog;
        private event System.Action<object, bool> Completed;

        /// <summary>
        /// Values count up from None = 0 in declaration order, and the callback receives them cast
        /// to int; for example, PlakatA4 arrives as 4.
        /// </summary>
        public enum PrinterTemplates { None, Hylleforkant, Prisetikett, PlakatA3, PlakatA4, PlakatA5, Sløyfeetikett};

        public DialogPrintExample(Context context, LayoutInflater inflater)
        {
            this.context  = context;
            this.inflater = inflater;
        }

        public void ShowPrintDialog(string title, string description, System.Action<object, bool> completed)
        {
            // Stored before the dialog is shown because Dialog_Click reads it.
            Completed = completed;
            var view          = inflater.Inflate(Resource.Layout.dialog_print_example, null);
            var dialog        = CreateDialog(view);
            var btnHylle      = view.FindViewById<Button>(Resource.Id.dialog_print_hylle);
            var btnPrisett    = view.FindViewById<Button>(Resource.Id.dialog_print_prisetikett);
            var btnPlakatA3   = view.FindViewById<Button>(Resource.Id.dialog_print_etikettA3);
            var btnPlakatA4   = view.FindViewById<Button>(Resource.Id.dialog_print_etikettA4);
            var btnPlakatA5   = view.FindViewById<Button>(Resource.Id.dialog_print_etikettA5);
            var btnSløyfe     = view.FindViewById<Button>(Resource.Id.dialog_print_sløyfe);
            var tvTitle       = view.FindViewById<TextView>(Resource.Id.tvHeader);
            var tvDescription = view.FindViewById<TextView>(Resource.Id.tvDescription);

            btnHylle.Click     += Dialog_Click;
            btnPrisett.Click   += Dialog_Click;
            btnPlakatA3.Click  += Dialog_Click;
            btnPlakatA4.Click  += Dialog_Click;
            btnPlakatA5.Click  += Dialog_Click;
            btnSløyfe.Click    += Dialog_Click;
            tvTitle.Text        = title;
            tvDescription.Text  = description;

            // Ved lukking svis
            dialog.DismissEvent += (sender, e) =>
            {
                this.Dispose();
            };

            dialog.Show();
            // Dette fikset dialog for varemottak, for øvrig ikke sikker om dette hadde noen funksjonell betydning på de gamle dialogene
            dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        /// <summary>
        /// The name comes from GetResourceEntryName on the clicked view's id, so each case must
        /// match an id in the layout. A button with any other id leaves the result at None (0). The
        /// dialog is closed first and the callback runs after.
        /// </summary>
        void Dialog_Click(object sender, System.EventArgs e)
        {
            Dispose();

            var pressedButton = context.Resources.GetResourceEntryName((sender as View).Id);
            int template = (int)PrinterTemplates.None;

            switch (pressedButton)
            {
                case "dialog_print_hylle":
                    template = (int)PrinterTemplates.Hylleforkant;
                    break;

                case "dialog_print_prisetikett":
                    template = (int)PrinterTemplates.Prisetikett;
                    break;

                case "dialog_print_etikettA3":
                    template = (int)PrinterTemplates.PlakatA3;
                    break;

                case "dialog_print_etikettA4":
                    template = (int)PrinterTemplates.PlakatA4;
                    break;

                case "dialog_print_etikettA5":
                    template = (int)PrinterTemplates.PlakatA5;
                    break;

                case "dialog_print_sløyfe":
                    template = (int)PrinterTemplates.Sløyfeetikett;
                    break;
            }

            Completed?.Invoke(template, false);
        }

        /// <summary>
        /// Keeps the created dialog in the field that Dispose checks, and routes every dismissal
        /// through Dispose.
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
        /// Dismisses only while the dialog is showing, so calls from the dismiss handlers after it
        /// has closed have no effect.
        /// </summary>
        private void Dispose()
        {
            if (dialog != null && dialog.IsShowing)
            {
                dialog.Dismiss();
            }
        }
    }
}
