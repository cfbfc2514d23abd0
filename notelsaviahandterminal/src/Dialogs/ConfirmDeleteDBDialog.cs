/*
 * Deletes the app's local database file after two confirmations and then restarts the app. First
 * the user must type a control word exactly. Then an alert asks again. "Ja" stops the sync
 * service, deletes the database file in the public DCIM folder, schedules SplashScreenActivity
 * through an alarm, and ends the process. The activity passed to the constructor is used for the
 * restart intents, while the fragment's own Activity is used for the toasts and the alert.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using no.telsavia.handterminal.BackgroundService;
using System;
using System.IO;

namespace no.telsavia.handterminal.Dialogs
{
    class ConfirmDeleteDBDialog : DialogFragment
    {
        EditText etWord;
        /// <summary>
        /// Kept apart from the fragment's Activity property and used only to build the restart
        /// intent and pending intent.
        /// </summary>
        Activity activity;

        public ConfirmDeleteDBDialog(Activity activity)
        {
            this.activity = activity;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.SetTitle("Bekreft slette DB");
            var view = inflater.Inflate(Resource.Layout.fragment_confirmdelete_dialog, container, false);
            etWord = view.FindViewById<EditText>(Resource.Id.msgTxt);
            Button okButton = view.FindViewById<Button>(Resource.Id.button_ok);
            Button cancelButton = view.FindViewById<Button>(Resource.Id.button_cancel);
            okButton.Click += BtnOK_Click;
            cancelButton.Click += BtnCancel_Click;

            Dialog.SetCanceledOnTouchOutside(false);
            return view;
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        void BtnOK_Click(object sender, EventArgs e)
        {
            // The comparison is exact and case-sensitive. Any other text only shows a toast and
            // leaves the dialog open.
            if (etWord.Text != "Nullstill")
            {
                Toast.MakeText(Activity, "Kontrollord stemmer ikke", ToastLength.Short).Show();
                return;
            }

            var dialog = new AlertDialog.Builder(Activity).Create();
            dialog.SetCanceledOnTouchOutside(false);
            dialog.SetTitle("Nullstill database");
            dialog.SetMessage("Er du fremdeles sikker på at du vil nullstille alle lokale data?\n\r\n\r(AUTOMATISK RESTART!)");
            // "Nei" shows a toast and closes this fragment. The alert itself closes on its own
            // when a button is pressed.
            dialog.SetButton("Nei", (c, ev) =>
            {
                Toast.MakeText(Activity, "Nullstilling av lokale data avbrutt", ToastLength.Short).Show();
                DismissDialog();
            });
            dialog.SetButton2("Ja", (c, ev) =>
            {

                // A failure to stop the service is swallowed, so the file is still deleted.
                try
                {
                    var mainIntent = new Intent(Activity.ApplicationContext, typeof(MainSyncService));
                    Application.Context.StopService(mainIntent);
                }
                catch { }

                var path = Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim).AbsolutePath, "ts_handterminal.db");
                // File.Delete does not throw when the file does not exist.
                File.Delete(path);

                Toast.MakeText(Activity, "Nullstilling av lokale data utført. App blir nå restartet.", ToastLength.Short).Show();

                // trikk for å restarte App
                Intent intent = new Intent(activity, typeof(SplashScreenActivity));

                // #General app restart logic
                int mPendingIntentId = 123456;
                // CancelCurrent replaces any earlier pending intent with the same request code, so
                // only one restart is scheduled.
                PendingIntent mPendingIntent = PendingIntent.GetActivity(activity, mPendingIntentId, intent, PendingIntentFlags.CancelCurrent);
                AlarmManager mgr = (AlarmManager)Context.GetSystemService(Context.AlarmService);
                // Rtc takes an absolute wall-clock time in milliseconds. A value of 1000 is
                // already in the past, so the alarm fires as soon as possible.
                mgr.Set(AlarmType.Rtc, 1000, mPendingIntent);
                // Ends the process. From here on, only the scheduled alarm brings the app back.
                System.Environment.Exit(0);

                DismissDialog();
            });

            dialog.Show();
        }
        private void DismissDialog()
        {
            Dismiss();
        }
    }
}
