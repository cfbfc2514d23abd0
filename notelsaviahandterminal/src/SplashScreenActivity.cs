/*
 * Launcher screen that runs the startup steps in order, shows each step's status text, and then
 * always opens the main menu. DoStartupCheck runs on a worker thread started from OnCreate, so
 * its steps and sleeps do not hold up the UI thread. The steps are: request permissions, delete
 * the update file, get the shared context, check the database, make sure a device ID is stored,
 * then read the highest transaction ID from the cloud. An exception stops the remaining steps, and its message
 * is shown for five seconds. The finally block then starts the sync service and the main menu.
 * Three process-wide exception hooks report errors to the web log, to the context when it exists,
 * to a file and to logcat.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using BusinessLibrary;
using BusinessLibrary.Common;
using BusinessLibrary.Updater;
using BusinessLibrary.Utils;
using BusinessLibrary.WebService;
using DTOLibrary;
using TelsaVia.Handterminal.TsLibrary;
using Exception = System.Exception;
using Thread = System.Threading.Thread;

namespace no.telsavia.handterminal
{
    [Activity(Label = "Handterminal", MainLauncher = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Icon = "@drawable/app_logo", Theme = "@style/Theme.TelsaVia")]
    public class SplashScreenActivity : Activity
    {
        TextView splashScreenText;
        AndroidContext tsContext;
        static readonly AsyncLocal<bool> reportingFirstChance = new AsyncLocal<bool>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // FirstChanceException fires for every thrown exception, even ones caught later, such
            // as those swallowed in DeleteOldUpdateFile and ReadHighestIdsFromCloud, so all of
            // them are still reported.
            AppDomain.CurrentDomain.FirstChanceException += CurrentDomain_FirstChanceException;

            SetContentView(Resource.Layout.SplashScreenLayout);
            splashScreenText = FindViewById<TextView>(Resource.Id.splashScreenText);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            new Thread(() => DoStartupCheck(UpdateStatusText, StartUpComplete)).Start();
        }

        void DoStartupCheck(Action<string> statusText, Action completeAction)
        {
            try
            {
                statusText?.Invoke("Kontrollerer rettigheter");
                CheckPermissions();

                statusText?.Invoke("Sletter gammel oppdateringsfil");
                DeleteOldUpdateFile();

                statusText?.Invoke("Henter context");
                tsContext = AndroidContext.GetInstance();

                statusText?.Invoke("Kontrollerer database");
                CheckDatabase(tsContext);

                statusText?.Invoke("Kontrollerer hånterminal ID");
                GetDevice();

                // This step shows no status text and swallows its own errors, so it never stops
                // startup.
                ReadHighestIdsFromCloud();
            }
            catch (Exception ex)
            {
                UpdateStatusText(ex.Message);
                // The pause keeps the error text on screen before the finally block moves on to
                // the main menu.
                System.Threading.Thread.Sleep(5000);
            }

            finally
            {
                // Runs after success or failure, so the app always goes on to the main menu.
                completeAction?.Invoke();
            }
        }

        /// <summary>
        /// Uses a stored DeviceID when it is set and not zero. Otherwise it asks the cloud, by
        /// hardware ID, until it gets a non-zero ID. It then creates the local device row if none
        /// exists, and always saves the ID on it. A stored DeviceID of 0 counts as missing.
        /// </summary>
        private void GetDevice()
        {
            int? deviceID = null;

            DTOLibrary.Device.DeviceDTO device = tsContext.Device.GetDevice();
            if (device != null)
            {
                deviceID = device.DeviceID; 
            }

            while (deviceID == null || deviceID == 0)
            {

                // A new service client is made on each attempt.
                TsCloudServiceClient service = new ServiceFactory().GetProductService();

                String hardwareID = new DeviceController().GetUniqueDeviceID(Android.App.Application.Context);
                deviceID = service.GetDeviceID(hardwareID);

                // A null or 0 reply shows a toast and waits 10 seconds before the loop tries
                // again. The loop ends only on a valid ID or an exception.
                if (deviceID == null || deviceID == 0)
                {
                    RunOnUiThread(() => Android.Widget.Toast.MakeText(Android.App.Application.Context, "Får ikke hentet smartterminal-ID. Sjekk nettverksforbindelsen", ToastLength.Long).Show());
                    System.Threading.Thread.Sleep(10000);
                }
                else
                {
                    int? chainStoreID = service.GetChainStoreIDByDeviceID((int)deviceID);
                    // A new local row is inserted only when none exists yet; in both cases the ID
                    // is then written by the Update below.
                    if (device == null)
                    {
                        AndroidContext context = AndroidContext.GetInstance();
                        device = new DTOLibrary.Device.DeviceDTO();
                        device.Alias = "";
                        device.AppVersion = 0;
                        device.ChainStoreID = chainStoreID.GetValueOrDefault();
                        device.HardwareID = context.UniqueDeviceID;
                        device.ID = (int)deviceID;
                        device.Model = "";
                        device.OS = "";
                        device.RowVersion = ByteArrayUtils.GetHex(new byte[1]);

                        context.Device.Insert(device);
                    }

                    device.DeviceID = (int)deviceID;
                    tsContext.Device.Update(device);
                }

            }
        }

        void setStartTransaction(String actionID)
        {
            TsCloudServiceClient service = tsContext.CreateCloudService();

            int groupID = service.GetLastUploadedGroupID(tsContext.Device.GetDevice().DeviceID.GetValueOrDefault(), actionID).GetValueOrDefault();
            groupID = groupID + 1;

            Transaction transaction = new Transaction();
            transaction.ActionID = actionID;
            transaction.GroupID = groupID;
            transaction.DateTime = DateTime.Now;
            tsContext.Transactions.Insert(transaction);
        }

        /// <summary>
        /// Failures here are only logged, so startup continues.
        /// </summary>
        void DeleteOldUpdateFile()
        {
            try
            {
                new Installer().DeleteUpdateFile();
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "SplashScreenActivity.DeleteOldUpdateFile", ex.ToString());
            }
        }

        void StartUpComplete()
        {
            StartMainSyncService();


            Intent mainActivity = new Intent(this, typeof(MainMenuActivity));
            // NewTask together with ClearTask empties the back stack, so Back from the main menu
            // does not return to this screen.
            mainActivity.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            // Posted to the UI thread so the activity start works from whichever thread calls the
            // completion action.
            RunOnUiThread(() => { StartActivity(mainActivity); });
        }

        private void CheckPermissions()
        {
            try
            {
                String[] PERMISSIONS = { Android.Manifest.Permission.ReadPhoneState, Android.Manifest.Permission.WriteExternalStorage, Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.Camera, Android.Manifest.Permission.Internet, Android.Manifest.Permission.ReceiveBootCompleted, Android.Manifest.Permission.InstallPackages };
                // Errors from the request are only logged, and startup continues whatever
                // permissions were granted.
                PermissionHelper.RequestPermissions(PERMISSIONS, this);
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "SplashScreenActivity.CheckPermissions", ex.ToString());
            }
        }

        private void UpdateStatusText(string status)
        {
            // Does nothing if the status view was not found, or before OnCreate has looked it up.
            if (splashScreenText == null)
                return;

            RunOnUiThread(() => { splashScreenText.Text = status; });
        }

        private void StartMainSyncService()
        {
            ActivityManager manager = (ActivityManager)GetSystemService(Context.ActivityService);
            try
            {
                Intent mainSyncServiceIntent = new Intent(this, typeof(BackgroundService.MainSyncService));
                StartService(mainSyncServiceIntent);
            }
            catch
            {
                // A failure to start the service is logged, and navigation to the main menu still
                // happens.
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "SplashScreen", "Feiler i start av mainSyncService");
            }
        }

        private void CheckDatabase(AndroidContext tsContext)
        {
            tsContext.CheckDatabase();
        }

        private void ShowMessage(string message, string title)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetPositiveButton("OK", (snderAlert, args) => { });
            alert.Show();
        }

        /// <summary>
        /// The context report is skipped until tsContext is set during startup. The other channels
        /// report in every case.
        /// </summary>
        private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, Android.Runtime.RaiseThrowableEventArgs e)
        {
            LogWeb.ExceptionLog.Instance().SendToWebLog(new LogWeb.ErrorMessageArgs(new LogWeb.ProgramInfo(), e.Exception));
            if (tsContext != null)
                tsContext.SendError(e.Exception?.ToString());

            ExceptionFileWriter.ToLogUnhandledException(new System.Exception("AndroidEnvironmentUnhandledExceptionRaiser", e.Exception));
            Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "TelsaVia", e.Exception?.ToString());
        }

        /// <summary>
        /// Exceptions thrown while this hook reports, such as a failed send, raise it again, also
        /// on the threads that carry on the send; those are not reported. The flag is an
        /// AsyncLocal so that it follows the send onto those threads.
        /// </summary>
        private void CurrentDomain_FirstChanceException(object sender, System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
        {
            if (reportingFirstChance.Value)
                return;

            reportingFirstChance.Value = true;
            try
            {
                LogWeb.ExceptionLog.Instance().SendToWebLog(new LogWeb.ErrorMessageArgs(new LogWeb.ProgramInfo(), e.Exception));
                if (tsContext != null)
                    tsContext.SendError(e.Exception?.ToString());

                ExceptionFileWriter.LogText(e.ToString());
                ExceptionFileWriter.ToLogUnhandledException(new System.Exception("CurrentDomainFirstChanceException", e.Exception));
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "TelsaVia", e.Exception?.ToString());
            }
            finally
            {
                reportingFirstChance.Value = false;
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogWeb.ExceptionLog.Instance().SendToWebLog(new LogWeb.ErrorMessageArgs(new LogWeb.ProgramInfo(), e.ExceptionObject as Exception));
            if (tsContext != null)
                tsContext.SendError(e.ExceptionObject?.ToString());

            ExceptionFileWriter.LogText(e.ExceptionObject?.ToString());
            ExceptionFileWriter.ToLogUnhandledException(new System.Exception("CurrentDomainOnUnhandledException", e.ExceptionObject as Exception));
            Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "TelsaVia", e.ExceptionObject?.ToString());
        }

        /// <summary>
        /// Skips the cloud call when no device row or no DeviceID exists. Any cloud error is
        /// swallowed, so this call leaves CloudIds unchanged.
        /// </summary>
        void ReadHighestIdsFromCloud()
        {
            var device = tsContext.Device.GetDevice();
            if (device == null)
                return;

            if (!device.DeviceID.HasValue)
                return;

            try
            {
                var service = tsContext.CreateCloudService();
                // IsRead is set to true only after the ID has been fetched without an exception.
                BusinessLibrary.Transactions.CloudIds.HighestTransactionId = service.GetHighestExternalIDFromDeviceID(device.DeviceID.Value);
                BusinessLibrary.Transactions.CloudIds.ReadAt = DateTime.Now;
                BusinessLibrary.Transactions.CloudIds.IsRead = true;
            }
            catch (Exception)
            {
            }
        }
    }
}
