/*
 * Shows device information: store, device ID, an editable unit name, product and barcode counts,
 * last sync time and app version. It also offers a resync, a database reset and a close button.
 * The unit name is saved on dismissal: it always goes into Settings, but the device record's Alias
 * is only updated when the record exists and the name has changed. Resetting the database takes
 * two confirmations, the alert here and then ConfirmDeleteDBDialog.
 */
using System;

using Android.App;
using Content = Android.Content;
using OS = Android.OS;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BusinessLibrary;
using no.telsavia.handterminal.BackgroundService;
using no.telsavia.handterminal.BaseActivity;
using System.Globalization;
using DTOLibrary.Device;


namespace no.telsavia.handterminal.Dialogs
{
    public class UnitIDDialog : DialogFragment
    {
        AndroidContext context;
        EditText etUnitName;
        /// <summary>
        /// The activity given at construction, passed on to ConfirmDeleteDBDialog.
        /// </summary>
        Activity activity;

        public UnitIDDialog(Activity activity)
        {
            this.activity = activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, OS.Bundle savedInstanceState)
        {
            Dialog.SetTitle("Enhetsinfo");
            var view = inflater.Inflate(Resource.Layout.fragment_remote_info, container, false);
            var tableLayout = view.FindViewById<TableLayout>(Resource.Id.layoutremote_infotable);

            var tvStoreTextValue = view.FindViewById<TextView>(Resource.Id.layoutremote_info_store);
            var tvDeviceID = view.FindViewById<TextView>(Resource.Id.layoutremote_info_deviceid);
            etUnitName = view.FindViewById<EditText>(Resource.Id.layoutremote_info_unitname);

            var tvProductsCount = view.FindViewById<TextView>(Resource.Id.unitIDDialog_ProductsCount);
            var tvBarcodesCount = view.FindViewById<TextView>(Resource.Id.unitIDDialog_BarcodeCount);

            var btnReSync = view.FindViewById<Button>(Resource.Id.layoutremote_info_refresh_settings);
            var btnClose = view.FindViewById<Button>(Resource.Id.layoutremote_info_close);
            var btnDeleteDB = view.FindViewById<Button>(Resource.Id.layoutremote_info_delete_db);

            var tvLastSynchronized = view.FindViewById<TextView>(Resource.Id.unitIDDialog_LastSynchronized);

            btnReSync.Click += ButtonReSync_Click;
            btnClose.Click += ButtonClose_Click;
            btnDeleteDB.Click += ButtonDeleteDB_Click;

            this.context = AndroidContext.GetInstance();

            // Lets the value column shrink so long values wrap instead of widening the table.
            tableLayout.SetColumnShrinkable(1, true);

            // Each view is filled only when the layout contains it, and the store name may span
            // several lines.
            if (tvStoreTextValue != null)
            {
                tvStoreTextValue.Text = this.context.Settings.StoreName;
                tvStoreTextValue.SetSingleLine(false);
            }
            if (tvDeviceID != null)
                tvDeviceID.Text = context.GetDeviceID(Android.App.Application.Context).ToString();

            if (etUnitName != null)
                etUnitName.Text = this.context.Settings.DeviceName;

            if (tvProductsCount != null)
            {
                tvProductsCount.Text = this.context.Product.Count().ToString();
            }

            if (tvBarcodesCount != null)
            {
                tvBarcodesCount.Text = this.context.Barcodes.Count().ToString();
            }

            if (tvLastSynchronized != null)
            {
                tvLastSynchronized.Text = context.SettingsCollection.Sync.LastSynchronized;
            }

            var versionInfo = Android.App.Application.Context?.PackageManager?.GetPackageInfo(Android.App.Application.Context?.PackageName, 0);
            var tvVersionNumber = view.FindViewById<TextView>(Resource.Id.unitIDDialog_VersionNumber);
            // get first two parts of the version number      
            var versionParts = (versionInfo?.VersionName ?? "1.0.0").Split('.');
            // Only the first two parts of the version name are kept: "2.5.1" becomes "2.5". A
            // missing name falls back to "1.0.0" and so gives "1.0", and a name with a single part
            // also gives "1.0".
            string versionString = versionParts.Length >= 2 ? versionParts[0] + "." + versionParts[1] : "1.0";

            // With version name "2.5.1" and version code 42 the label reads "2.5 (42)". Missing
            // package info shows code 0.
            tvVersionNumber.Text = versionString + " (" + (versionInfo?.VersionCode ?? 0).ToString() + ")";

            //Do not dismiss dialog unless explicitly clicked on cancel button
            Dialog.SetCanceledOnTouchOutside(false);
            return view;
        }

        private void ButtonDeleteDB_Click(object sender, EventArgs e)
        {
            // Reset confirmation: "Nei" only shows a toast, while "Ja" opens ConfirmDeleteDBDialog
            // with the stored activity for the second confirmation.
            var dialog = new Android.App.AlertDialog.Builder(Activity).Create();
            dialog.SetCanceledOnTouchOutside(false);
            dialog.SetTitle("Nullstill database");

            dialog.SetMessage("Dette vil nullstille alle lokale endringer. Alle data vil bli synkronisert på nytt til terminalen. Dette vil kunne ta fra rundt 1 time og mer.\n\nEr du sikker på at du vil gjøre dette?");

            dialog.SetButton("Nei", new EventHandler<Content.DialogClickEventArgs>((Object obj, Content.DialogClickEventArgs ev) =>
            {
                Toast.MakeText(this.Activity, "Du har valgt å avbryte sletting av DB", ToastLength.Short).Show();
            }));

            dialog.SetButton2("Ja", new EventHandler<Content.DialogClickEventArgs>((Object obj, Content.DialogClickEventArgs ev) =>
            {
                new ConfirmDeleteDBDialog(activity).Show(FragmentManager, "DeleteDB");
            }));

            dialog.Show();
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Starts MainSyncService from the application context. Any exception is ignored, and in
        /// that case no toast is shown.
        /// </summary>
        void ButtonReSync_Click(object sender, EventArgs e)
        {
            try
            {
                var intent = new Content.Intent(this.Activity.ApplicationContext, typeof(MainSyncService));
                Application.Context.StartService(intent);
                Toast.MakeText(Application.Context, "Synkronisering startet", ToastLength.Long).Show();
            }
            catch (Exception)
            {
            }
        }

        public override void OnDismiss(Content.IDialogInterface dialog)
        {
            // The typed name goes into Settings first, so it is kept even when the device record
            // cannot be loaded.
            this.context.Settings.DeviceName = etUnitName.Text;
            var deviceDTO = context.Device.GetDevice();
            if (deviceDTO == null)
            {
                Toast.MakeText(Application.Context, "Feilet ved lagring av navn. Prøv igjen senere.", ToastLength.Long).Show();
                base.OnDismiss(dialog);
                return;
            }

            // An unchanged alias skips the update, but every path still calls base.OnDismiss.
            if (etUnitName.Text == deviceDTO.Alias)
            {
                base.OnDismiss(dialog);
                return;
            }

            deviceDTO.Alias = etUnitName.Text;
            context.Device.Update(deviceDTO);

            base.OnDismiss(dialog);
        }

        private string IncRowVersion(string rowVersion)
        {
            long tempID = Int64.Parse(rowVersion, NumberStyles.HexNumber);
            tempID++;
            string newRowVersion = tempID.ToString("X");
            int bufferLeft = 16 - newRowVersion.Length;
            for (int i = 0; i < bufferLeft; i++)
            {
                newRowVersion = "0" + newRowVersion;
            }
            return newRowVersion;
        }
    }
}
