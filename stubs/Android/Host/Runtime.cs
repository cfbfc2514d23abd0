// Stand-in for Android: the device's runtime inside the host - activity stack, services, receivers, dialogs,
// popup menus, camera and package installer (plain C#, everything runs on the UI looper).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Host
{
    public sealed partial class DeviceHost
    {
        readonly List<Activity> stack = new List<Activity>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        readonly List<(BroadcastReceiver Receiver, List<string> Actions, Context Context)> receivers = new List<(BroadcastReceiver, List<string>, Context)>();
        PopupMenu popup;
        int startIds;
        bool booting;
        Application appContext;

        internal Application AppContext => appContext ??= new Application();

        /// <summary>The activity on top of the stack (null before boot and after the last one finished).</summary>
        public Activity TopActivity { get { lock (stack) return stack.LastOrDefault(); } }

        /// <summary>The top window: the newest showing dialog of the top activity, else the top activity.</summary>
        internal object TopWindow
        {
            get
            {
                var top = TopActivity;
                lock (dialogs) return (object)dialogs.LastOrDefault(d => d.Owner == top) ?? top;
            }
        }

        internal PopupMenu Popup => popup;

        internal string LabelOf(Type t) =>
            t.GetCustomAttribute<ActivityAttribute>(true)?.Label ?? Resources.Text("@string/app_name");

        /// <summary>Sets up the application, delivers BOOT_COMPLETED to the manifest receivers and starts the launcher activity.</summary>
        public void Boot()
        {
            lock (commandGate)
            {
                lock (outputGate) commandDepth++;
                try
                {
                    Looper.Post(() => AppContext.OnCreate());
                    // Each call to Boot sends BOOT_COMPLETED to the manifest receivers, ahead of
                    // the launcher activity. Android instead sends it once after the device
                    // starts, and launching an app does not send it.
                    DeliverBootCompleted();
                    var launcher = Components.Launcher ?? throw new InvalidOperationException("Ingen aktivitet med MainLauncher = true");
                    var intent = new Intent(AppContext, launcher).SetFlags(ActivityFlags.NewTask);
                    booting = true;
                    Looper.Post(() => Launch(intent));
                    // The launcher activity may hand over from a worker thread: wait until it has.
                    var end = DateTime.UtcNow.AddMinutes(5);
                    while (WaitIdle(TimeSpan.FromMinutes(5)) && TopActivity?.GetType() == launcher && DateTime.UtcNow < end)
                        System.Threading.Thread.Sleep(50);
                }
                finally
                {
                    booting = false;
                    lock (outputGate) commandDepth--;
                }
            }
        }

        /// <summary>While booting, the launcher activity's texts are printed as they change (the splash screen's steps).</summary>
        internal void TextShown(Android.Widget.TextView view)
        {
            var top = TopActivity;
            if (booting && top != null && top.GetType() == Components.Launcher && view.Text.Length > 0)
            {
                var line = top.GetType().Name + ": " + view.Text;
                if (Output != null) Output(line);
                else Emit(line);
            }
        }

        void DeliverBootCompleted()
        {
            foreach (var (action, type) in Components.Receivers.Where(r => r.Action == Intent.ActionBootCompleted))
                Looper.Post(() => ((BroadcastReceiver)Create(type)).OnReceive(AppContext, new Intent(Intent.ActionBootCompleted)));
        }

        static object Create(Type type)
        {
            try { return Activator.CreateInstance(type); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Only these four names give a service object here, and each call builds a new one. Any
        /// other name gives null, including ones such as Context.ConnectivityService or
        /// Context.NotificationService, for which Android returns its manager.
        /// </summary>
        internal static Java.Lang.Object GetSystemService(Context context, string name) => name switch
        {
            Context.ActivityService => new ActivityManager(),
            Context.AlarmService => new AlarmManager(),
            Context.InputMethodService => new InputMethodManager(),
            Context.LayoutInflaterService => new LayoutInflater(context),
            _ => null,
        };

        // ---- activities ----

        internal void StartActivity(Context from, Intent intent, int requestCode, object resultTarget)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            if (intent.Action == MediaStore.ActionImageCapture)
            {
                // Only the request code and result target reach the camera here. An EXTRA_OUTPUT
                // URI in the intent is never used, and the picture always goes into DCIM/Camera.
                // Under Android's image-capture contract, the camera app writes the photo to that
                // URI.
                Looper.Post(() => TakePicture(requestCode, resultTarget));
                return;
            }
            if ((intent.Action == Intent.ActionView || intent.Action == Intent.ActionInstallPackage) && IsApk(intent))
            {
                var path = intent.Data.Path;
                var m = AppManifest.FromArchive(path);
                Install(m == null ? path + " (ikke en gyldig pakke)" : $"{path} ({m.Package} versjon {m.VersionName}, versionCode {m.VersionCode})");
                return;
            }
            var type = intent.Component;
            if (type == null || !Components.Activities.Contains(type))
                throw new ActivityNotFoundException(type == null
                    ? "No Activity found to handle " + intent
                    : $"Unable to find explicit activity class {type.FullName}; have you declared this activity in your AndroidManifest.xml?");
            if (!(from is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
                throw new AndroidRuntimeException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag. Is this really what you want?");
            Looper.Post(() => Launch(intent, requestCode, resultTarget));
        }

        static bool IsApk(Intent intent) =>
            intent.Data != null && (intent.Type == "application/vnd.android.package-archive" || (intent.Data.Path ?? "").EndsWith(".apk", StringComparison.OrdinalIgnoreCase));

        void Launch(Intent intent, int requestCode = -1, object resultTarget = null)
        {
            if ((intent.Flags & (ActivityFlags.NewTask | ActivityFlags.ClearTask)) == (ActivityFlags.NewTask | ActivityFlags.ClearTask))
                foreach (var old in Stack().Reverse()) Destroy(old);
            var below = TopActivity;
            var a = (Activity)Create(intent.Component);
            a.Intent = intent;
            a.RequestCode = requestCode;
            a.ResultTarget = resultTarget;
            if (below != null && below.State == ActivityState.Resumed) Pause(below);
            ClosePopup();
            lock (stack) stack.Add(a);
            a.Attached = true;
            a.State = ActivityState.Created;
            a.CallCreate(null);
            if (a.IsFinishing)
            {
                // Finish() inside OnCreate: straight to OnDestroy.
                Destroy(a);
                if (below != null && TopActivity == below) Resume(below);
                return;
            }
            if (a is AndroidX.Fragment.App.FragmentActivity fa) Fragments.ExecutePending(fa.SupportFragmentManager);
            Start(a);
            Resume(a);
            CreateOptionsMenu(a);
            a.Window.FocusedView(true);
            if (below != null && below.State == ActivityState.Paused) Stop(below);
        }

        Activity[] Stack() { lock (stack) return stack.ToArray(); }

        void Start(Activity a)
        {
            a.State = ActivityState.Started;
            a.CallStart();
            Fragments.Dispatch(a, ActivityState.Started);
        }

        void Resume(Activity a)
        {
            if (a.State == ActivityState.Stopped)
            {
                a.CallRestart();
                Start(a);
            }
            a.State = ActivityState.Resumed;
            a.CallResume();
            Fragments.Dispatch(a, ActivityState.Resumed);
        }

        void Pause(Activity a)
        {
            a.State = ActivityState.Paused;
            a.CallPause();
            Fragments.Dispatch(a, ActivityState.Paused);
        }

        void Stop(Activity a)
        {
            a.State = ActivityState.Stopped;
            a.CallStop();
            Fragments.Dispatch(a, ActivityState.Stopped);
        }

        void Destroy(Activity a)
        {
            if (a.State == ActivityState.Destroyed) return;
            if (a.State == ActivityState.Resumed) Pause(a);
            if (a.State == ActivityState.Paused || a.State == ActivityState.Started) Stop(a);
            lock (dialogs) dialogs.RemoveAll(d => { if (d.Owner != a) return false; d.IsShowing = false; return true; });
            Fragments.Dispatch(a, ActivityState.Destroyed);
            a.State = ActivityState.Destroyed;
            a.IsFinishing = true;
            lock (stack) stack.Remove(a);
            a.CallDestroy();
            lock (receivers)
                if (receivers.RemoveAll(r => r.Context == a) > 0)
                    WriteLog(LogPriority.Error, "ActivityThread", $"Activity {a.GetType().FullName} has leaked IntentReceiver that was originally registered here. Are you missing a call to unregisterReceiver()?");
        }

        internal void FinishActivity(Activity a) => Looper.Post(() => Finished(a));

        void Finished(Activity a)
        {
            if (a.State == ActivityState.Destroyed) return;
            bool wasTop = TopActivity == a;
            if (a.State == ActivityState.Resumed) Pause(a);
            lock (stack) stack.Remove(a);
            var next = TopActivity;
            if (wasTop && next != null)
            {
                if (a.RequestCode >= 0) DeliverResult(a.ResultTarget, a.RequestCode, a.ResultCode, a.ResultData);
                Resume(next);
                next.Window.FocusedView(true);
            }
            Destroy(a);
            if (TopActivity == null) Emit("(Appen har ingen aktivitet igjen)");
        }

        void DeliverResult(object target, int requestCode, Result result, Intent data)
        {
            if (target is IHostedFragment f) f.ActivityResult(requestCode, (int)result, data);
            else if (target is Activity act) act.CallActivityResult(requestCode, result, data);
        }

        /// <summary>The camera app: writes a small picture into DCIM/Camera and answers Result.Ok.</summary>
        void TakePicture(int requestCode, object target)
        {
            var dir = System.IO.Path.Combine(DeviceFolders.ExternalStorage, "DCIM", "Camera");
            Directory.CreateDirectory(dir);
            var stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            var file = System.IO.Path.Combine(dir, $"IMG_{stamp}.jpg");
            for (int i = 1; File.Exists(file); i++) file = System.IO.Path.Combine(dir, $"IMG_{stamp}_{i}.jpg");
            File.WriteAllBytes(file, ImageFiles.GreyJpeg(640, 480));
            Emit("Kamera: bilde lagret i " + file);
            var top = TopActivity;
            if (top == null) return;
            if (top.State == ActivityState.Resumed) Pause(top);
            DeliverResult(target, requestCode, Result.Ok, new Intent(MediaStore.ActionImageCapture));
            Resume(top);
        }

        internal void CreateOptionsMenu(Activity a)
        {
            var menu = new Android.Views.Menu();
            a.OptionsMenu = a.OnCreateOptionsMenu(menu) && a.OnPrepareOptionsMenu(menu) ? menu : null;
        }

        // ---- services ----

        internal ComponentName StartService(Intent intent)
        {
            var type = intent?.Component;
            if (type == null || !typeof(Service).IsAssignableFrom(type)) return null;
            Looper.Post(() =>
            {
                Service s;
                bool created = false;
                lock (services)
                    if (!services.TryGetValue(type, out s))
                    {
                        services[type] = s = (Service)Create(type);
                        created = true;
                    }
                if (created) s.OnCreate();
                s.OnStartCommand(intent, 0, ++startIds);
            });
            return new ComponentName(type);
        }

        internal bool StopService(Intent intent)
        {
            var type = intent?.Component;
            if (type == null) return false;
            lock (services)
                if (!services.ContainsKey(type)) return false;
            Looper.Post(() =>
            {
                Service s;
                lock (services)
                    if (!services.Remove(type, out s)) return;
                s.OnDestroy();
            });
            return true;
        }

        internal void StopServiceInstance(Service s) => Looper.Post(() =>
        {
            lock (services)
                if (!services.TryGetValue(s.GetType(), out var running) || running != s || !services.Remove(s.GetType())) return;
            s.OnDestroy();
        });

        // ---- broadcasts ----

        internal void RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers)
            {
                var i = receivers.FindIndex(r => r.Receiver == receiver);
                if (i < 0) receivers.Add((receiver, filter.Actions.ToList(), context));
                else receivers[i].Actions.AddRange(filter.Actions.Except(receivers[i].Actions));
            }
        }

        internal void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (receivers)
                if (receivers.RemoveAll(r => r.Receiver == receiver) == 0)
                    throw new ArgumentException("Receiver not registered: " + receiver);
        }

        /// <summary>Delivered later on the UI thread to every registered receiver whose filter has the action.</summary>
        internal void SendBroadcast(Intent intent) => Looper.Post(() =>
        {
            (BroadcastReceiver Receiver, List<string> Actions, Context Context)[] targets;
            // Receivers are matched on the action alone. The data, type and categories of the
            // intent and filter are not compared, unlike Android's IntentFilter matching.
            lock (receivers) targets = receivers.Where(r => r.Actions.Contains(intent.Action)).ToArray();
            foreach (var t in targets)
            {
                bool still;
                lock (receivers) still = receivers.Any(r => r.Receiver == t.Receiver);
                if (still) t.Receiver.OnReceive(t.Context, intent);
            }
        });

        // ---- dialogs and popups ----

        internal void ShowDialog(Dialog d)
        {
            if (!Looper.IsCurrent)
            {
                Looper.Post(() => ShowDialog(d));
                return;
            }
            if (d.IsShowing) return;
            d.Owner ??= d.Context as Activity ?? TopActivity;
            if (!d.Created)
            {
                d.Created = true;
                d.OnCreateContent();
            }
            ClosePopup();
            d.IsShowing = true;
            lock (dialogs) dialogs.Add(d);
            d.Window.FocusedView(true);
        }

        internal void DismissDialog(Dialog d)
        {
            if (!Looper.IsCurrent)
            {
                Looper.Post(() => DismissDialog(d));
                return;
            }
            if (!d.IsShowing) return;
            DropDialog(d);
            Looper.Post(d.RaiseDismiss);
        }

        internal void DropDialog(Dialog d)
        {
            d.IsShowing = false;
            lock (dialogs) dialogs.Remove(d);
        }

        internal void ShowPopup(PopupMenu p)
        {
            if (!Looper.IsCurrent)
            {
                Looper.Post(() => ShowPopup(p));
                return;
            }
            ClosePopup();
            popup = p;
        }

        internal void DismissPopup(PopupMenu p)
        {
            if (popup != p) return;
            popup = null;
            Looper.Post(p.RaiseDismiss);
        }

        void ClosePopup()
        {
            if (popup != null) DismissPopup(popup);
        }

        // ---- keys ----

        /// <summary>A key event to the top window: a showing popup takes Back, a dialog gets keys before its activity.</summary>
        internal bool DispatchKey(KeyEvent e)
        {
            if (popup != null && e.KeyCode == Keycode.Back)
            {
                if (e.Action == KeyEventActions.Up) ClosePopup();
                return true;
            }
            return TopWindow switch
            {
                Dialog d => d.DispatchKeyEvent(e),
                Activity a => a.DispatchKeyEvent(e),
                _ => false,
            };
        }

        // ---- printed device events ----

        internal void Alarm(AlarmType type, long triggerAtMillis, PendingIntent operation) =>
            Emit($"Alarm satt ({type}, {triggerAtMillis} ms): {operation}");

        internal void BackgroundCrash(Exception e)
        {
            WriteLog(LogPriority.Error, "AndroidRuntime", "FATAL EXCEPTION: " + System.Threading.Thread.CurrentThread.Name + " " + e);
            Emit("Appen krasjet (bakgrunnstråd): " + e.GetType().Name + ": " + e.Message);
        }
    }
}
