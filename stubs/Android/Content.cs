// Stand-in for Android: Android.Content (+ .PM, .Res) as plain C# objects; the host (Android.Host) does the work.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Host;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string AlarmService = "alarm";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";

        public virtual Java.Lang.Object GetSystemService(string name) => DeviceHost.GetSystemService(this, name);
        public ContentResolver ContentResolver => ContentResolver.Instance;
        public Resources Resources => Resources.Instance;
        public PackageManager PackageManager => PackageManager.Instance;
        public string PackageName => AppManifest.Current.Package;
        public Context ApplicationContext => Android.App.Application.Context;

        public Drawable GetDrawable(int id) => new Drawable(ResourceTable.Current.Name(id, "drawable"));
        public string GetString(int resId) => Resources.GetString(resId);

        public void SendBroadcast(Intent intent) => DeviceHost.Current?.SendBroadcast(intent);
        public ComponentName StartService(Intent service) => DeviceHost.Current?.StartService(service);
        public bool StopService(Intent service) => DeviceHost.Current?.StopService(service) ?? false;
        public virtual void StartActivity(Intent intent) => DeviceHost.Current?.StartActivity(this, intent, -1, null);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            DeviceHost.Current?.RegisterReceiver(this, receiver, filter);
            return null;
        }

        /// <summary>
        /// Every permission reports Granted here, while Android checks what the app actually holds.
        /// A caller that asks only for missing permissions, such as PermissionHelper, therefore
        /// finds none and never reaches RequestPermissions.
        /// </summary>
        public Permission CheckSelfPermission(string permission) => Permission.Granted;

        public void UnregisterReceiver(BroadcastReceiver receiver) => DeviceHost.Current?.UnregisterReceiver(receiver);
    }

    public class ActivityNotFoundException : Android.Util.AndroidRuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public sealed class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type) { Type = type; }
        public Type Type { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        NewTask = 0x10000000,
        BroughtToFront = 0x400000,
        ClearTask = 0x8000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionInstallPackage = "android.intent.action.INSTALL_PACKAGE";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(string action) { Action = action; }
        /// <summary>
        /// The context argument is ignored and the type is stored as the component. Android builds
        /// a ComponentName from the context's package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }

        public string Action { get; set; }
        public Type Component { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }

        public bool HasExtra(string name) => extras.ContainsKey(name);
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var v) && v is bool b ? b : defaultValue;

        public override string ToString() => $"Intent {{ act={Action} cmp={Component?.FullName} dat={Data} }}";
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();

        public IntentFilter(string action) { actions.Add(action); }

        public void AddAction(string action) => actions.Add(action);
        internal IReadOnlyList<string> Actions => actions;
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;
        public bool Exported { get; set; }
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnKeyListener
    {
        bool OnKey(IDialogInterface dialog, [Android.Runtime.GeneratedEnum] Android.Views.Keycode keyCode, Android.Views.KeyEvent e);
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 0x1,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
        public long LongVersionCode
        {
            get => VersionCode;
            // The value is cut to int and read back from VersionCode, so the upper 32 bits are
            // lost. Android's longVersionCode keeps them as versionCodeMajor.
            set => VersionCode = (int)value;
        }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var m = AppManifest.Current;
            // Only this app's own package is known, and any other name throws
            // NameNotFoundException. Android returns information for any installed package.
            if (packageName != m.Package) throw new NameNotFoundException(packageName);
            return m.ToPackageInfo();
        }

        /// <summary>An "APK" for the stand-in is a zip holding an AndroidManifest.xml of the app's own form; anything else gives null.</summary>
        public PackageInfo GetPackageArchiveInfo(string archiveFilePath, PackageInfoFlags flags) => AppManifest.FromArchive(archiveFilePath)?.ToPackageInfo();
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public string GetResourceEntryName(int resid) => ResourceTable.Current.Name(resid) ?? throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));

        public string GetString(int id) => ResourceTable.Current.GetString(id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));

    }
}
