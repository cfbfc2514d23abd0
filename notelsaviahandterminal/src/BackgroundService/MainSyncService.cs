/*
 * Android background service that runs the full sync on a one-shot timer that it re-arms itself.
 * The first tick comes 3 seconds after creation. Each tick waits until the device has an ID, runs
 * MainSync.SyncAll between 08:00 and 19:59, and then re-arms the timer for 3 seconds if SyncAll
 * returns true, or 10 minutes otherwise. A later start request shortens the pending wait to half a
 * second. The timer fires on a pool thread, which is why the ID wait may sleep and why its toast
 * is posted to the main looper.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Systems;
using BusinessLibrary;
using BusinessLibrary.Common;
using BusinessLibrary.WebService;
using System;
using System.Threading;
using Timer = System.Timers.Timer;
using Debug = System.Diagnostics.Debug;

namespace no.telsavia.handterminal.BackgroundService
{
    [Service(Name = "com.VaretellingApp.VaretellingApp.MainSyncService", Exported = false)]
    public class MainSyncService : Service
    {
        const int Second = 1000;
        const int Minute = 60000;
        const int Polltime = 600000;     // 10 min
        const int PolltimeNotFinished = 3 * Second;
        private Timer timer;
        private bool running;

        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            // Changing Interval on an enabled timer restarts its countdown, so the next tick comes
            // 500 ms from now; the first start only sets running.
            if (running && timer != null && timer.Enabled)
                timer.Interval = 500;

            running = true;
            // Sticky asks Android to recreate the service after it is killed, which starts the
            // timer again through OnCreate.
            return StartCommandResult.Sticky;
        }

        public override void OnCreate()
        {
            timer = new Timer(PolltimeNotFinished);
            timer.Elapsed += HandleTimer;
            // With AutoReset false each tick fires once, and HandleTimer re-enables the timer in
            // its finally block.
            timer.AutoReset = false;
            timer.Enabled = true;

            base.OnCreate();
        }

        public override void OnDestroy()
        {
            timer.Dispose();
            base.OnDestroy();
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        private void HandleTimer(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The timer stays disabled while the work runs, and OnStartCommand only changes
                // the interval while the timer is enabled.
                timer.Enabled = false;
                GetDeviceIdOrWaitTilItGets();

                bool isNotFinished = false;
                // Hour 7 skips the sync, hour 19 runs it and hour 20 skips it. A skipped run
                // counts as finished and waits 10 minutes.
                if (DateTime.Now.Hour >= 8 && DateTime.Now.Hour < 20)
                    isNotFinished = new MainSync().SyncAll();

                timer.Interval = isNotFinished ?
                    PolltimeNotFinished :
                    Polltime;

                AndroidContext context = AndroidContext.GetInstance();
                // This is written even when the hour window skipped the sync. It ends in " Pågår"
                // when SyncAll returned true, or " Full" otherwise.
                context.SettingsCollection.Sync.LastSynchronized = DateTime.Now.ToString("dd.MM.yy HH:mm") + (isNotFinished ? " Pågår" : " Full");

                LogWeb.ExceptionLog.Instance().ResendFailedExceptions();
            }
            catch (Exception exp)
            {
                LogWeb.ExceptionLog.Instance().SendToWebLog(new global::no.telsavia.handterminal.LogWeb.ErrorMessageArgs(new LogWeb.ProgramInfo(), exp));

                TsLog.LogError(exp.Source, exp);
            }
            finally
            {
                // The timer is re-armed after errors too, keeping whatever interval was last set.
                timer.Enabled = true;
            }
        }
        /// <summary>
        /// Blocks until a device ID is known, asking the cloud by hardware ID and retrying every 10
        /// seconds with a toast. On success it creates a local device record when none exists and
        /// stores the ID on it before returning.
        /// </summary>
        private void GetDeviceIdOrWaitTilItGets()
        {
            AndroidContext context = AndroidContext.GetInstance();
            int? deviceId = context.GetDeviceID(Application.Context);
            while (deviceId == null || deviceId == 0)
            {
                var cloudService = new ServiceFactory().GetProductService();
                deviceId =
                    cloudService.GetDeviceID(new BusinessLibrary.Common.DeviceController().GetUniqueDeviceID(Application.Context));

                if (deviceId != null && deviceId != 0)
                {
                    DTOLibrary.Device.DeviceDTO device = context.Device.GetDevice();
                    int? chainStoreId = cloudService.GetChainStoreIDByDeviceID((int)deviceId);

                    if (device == null)
                    {
                        device = new DTOLibrary.Device.DeviceDTO()
                        {
                            Alias = "",
                            AppVersion = 0,
                            ChainStoreID = chainStoreId.GetValueOrDefault(),
                            HardwareID = context.UniqueDeviceID,
                            ID = (int)deviceId,
                            Model = "",
                            OS = "",
                            RowVersion = BusinessLibrary.Utils.ByteArrayUtils.GetHex(new byte[1])
                        };

                        context.Device.Insert(device);
                    }

                    device.DeviceID = deviceId;
                    context.Device.Update(device);

                    break;  // So we dont need to sleep before continuing.
                }

                new Handler(Looper.MainLooper).Post(() => Android.Widget.Toast.MakeText(global::Android.App.Application.Context, "Får ikke hentet smartterminal-ID. Sjekk nettverksforbindelsen", Android.Widget.ToastLength.Long).Show());
                Thread.Sleep(10000);
            }
        }
    }
}
