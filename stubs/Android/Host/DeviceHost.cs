// Stand-in for Android: the host that plays the device (plain C#, no drawing). It owns the UI looper, the activity
// stack, services, receivers and dialogs, and prints the top window after each console command.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Util;

namespace Android.Host
{
    public sealed partial class DeviceHost : IDisposable
    {
        static DeviceHost current;

        readonly object outputGate = new object();
        readonly List<string> toasts = new List<string>();
        readonly List<string> sounds = new List<string>();
        readonly List<string> logLines = new List<string>();
        readonly List<string> installs = new List<string>();
        readonly List<string> pending = new List<string>();
        int commandDepth;

        internal UiLooper Looper { get; }
        internal AppManifest Manifest { get; }
        internal ResourceTable Resources { get; }
        internal AppComponents Components { get; }
        internal Assembly App { get; }

        public DeviceHost(string deviceFolder, Assembly app, string androidId = null)
        {
            App = app;
            DeviceFolders.Root = deviceFolder ?? DeviceFolders.DefaultRoot;
            if (androidId != null) DeviceFolders.SetAndroidId(androidId);
            var appDir = Path.GetDirectoryName(app.Location);
            Manifest = AppManifest.Load(appDir);
            Resources = new ResourceTable(app, Path.Combine(appDir, "Resources"));
            Components = new AppComponents(app);
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = UiLooper.Culture;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = UiLooper.Culture;
            Looper = new UiLooper(OnUiException);
            current = this;
            // Code that ends the process (System.Environment.Exit) does so inside a command: print what it left.
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                lock (outputGate)
                {
                    if (Output != null) foreach (var p in pending) Output(p);
                    pending.Clear();
                }
            };
        }

        public static DeviceHost Current => current;

        /// <summary>Lines printed while no command runs (toasts from background work and the like).</summary>
        public Action<string> Output { get; set; }

        public IReadOnlyList<string> Toasts { get { lock (outputGate) return toasts.ToArray(); } }
        public IReadOnlyList<string> Sounds { get { lock (outputGate) return sounds.ToArray(); } }
        public IReadOnlyList<string> LogLines { get { lock (outputGate) return logLines.ToArray(); } }
        public IReadOnlyList<string> Installs { get { lock (outputGate) return installs.ToArray(); } }
        public string AndroidId => DeviceFolders.AndroidId;
        public string ExternalStorage => DeviceFolders.ExternalStorage;
        public string DeviceFolder => DeviceFolders.Root;

        public T RunOnUi<T>(Func<T> f) => Looper.Invoke(f);
        public void RunOnUi(Action a) => Looper.Invoke(() => { a(); return true; });

        /// <summary>Waits until the UI looper has nothing left to run (at most a minute).</summary>
        public void WaitIdle() => WaitIdle(TimeSpan.FromSeconds(60));

        internal bool WaitIdle(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (true)
            {
                if (!Looper.WaitIdle(end - DateTime.UtcNow)) return false;
                // Give work that was just handed to other threads a moment to post back.
                long before = Looper.PostedCount;
                Thread.Sleep(30);
                if (Looper.PostedCount == before) return true;
            }
        }

        internal void Emit(string line)
        {
            Action<string> sink = null;
            lock (outputGate)
            {
                if (commandDepth > 0 || Output == null) pending.Add(line);
                else sink = Output;
            }
            sink?.Invoke(line);
        }

        internal void Toast(string text)
        {
            lock (outputGate) toasts.Add(text);
            Emit("Toast: " + text);
        }

        internal void Sound(string name)
        {
            lock (outputGate) sounds.Add(name);
            Emit("Lyd: " + name);
        }

        internal void Install(string line)
        {
            lock (outputGate) installs.Add(line);
            Emit("Installerer: " + line);
        }

        internal static void WriteLog(LogPriority priority, string tag, string msg)
        {
            var host = current;
            if (host == null) return;
            var line = $"{priority.ToString()[0]}/{tag}: {msg}";
            lock (host.outputGate) host.logLines.Add(line);
            if (priority >= LogPriority.Error) host.Emit("Logg: " + line);
        }

        void OnUiException(Exception e)
        {
            if (Android.Runtime.AndroidEnvironment.Raise(e)) return;
            // Unlike Android, where an uncaught exception on the main thread ends the app's
            // process, this stub only logs the exception and prints a crash line, and the looper
            // goes on with the next callback.
            WriteLog(LogPriority.Error, "AndroidRuntime", "FATAL EXCEPTION: main " + e);
            Emit("Appen krasjet: " + e.GetType().Name + ": " + e.Message);
        }

        /// <summary>Destroys the running services (and stops timers they hold), then stops the UI looper.</summary>
        public void Dispose()
        {
            Service[] running;
            lock (services)
            {
                running = services.Values.ToArray();
                services.Clear();
            }
            foreach (var s in running)
            {
                var done = new ManualResetEventSlim();
                Looper.Post(() => { try { s.OnDestroy(); } finally { done.Set(); } });
                done.Wait(TimeSpan.FromSeconds(5));
                foreach (var f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                    if (f.FieldType == typeof(System.Timers.Timer) || f.FieldType == typeof(Timer)) (f.GetValue(s) as IDisposable)?.Dispose();
            }
            Looper.Dispose();
            if (current == this) current = null;
        }
    }
}
