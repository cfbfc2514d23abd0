// Stand-in for Android: Android.OS, Android.Provider, Android.Net, Android.Systems and the Android.Manifest/Android.Resource
// constants, as plain C# objects. Storage paths point into the host's device folder.
using System;
using System.Collections.Generic;
using Android.Host;

namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string InstallPackages = "android.permission.INSTALL_PACKAGES";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string ReceiveBootCompleted = "android.permission.RECEIVE_BOOT_COMPLETED";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    public sealed class Resource
    {
        public static class Style
        {
            public const int Theme = 0x01030005;
        }
    }
}

namespace Android.OS
{
    public interface IBinder { }

    public sealed class Looper : Java.Lang.Object
    {
        Looper() { }
        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>Posts to the UI looper of the host (the only looper there is).</summary>
    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// The looper argument is ignored, and every Handler posts to the host's UI looper. In
        /// Android, a Handler runs its work on the looper it was given.
        /// </summary>
        public Handler(Looper looper) { }

        public bool Post(Action action)
        {
            var host = DeviceHost.Current;
            host?.Looper.Post(action);
            // This returns false only when no host is current. Android returns false when the
            // looper is exiting.
            return host != null;
        }
    }

    internal sealed class Binder : Java.Lang.Object, IBinder { }

    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutDouble(string key, double value) => values[key] = value;

        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
        public string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public double GetDouble(string key, double defaultValue = 0) => values.TryGetValue(key, out var v) && v is double d ? d : defaultValue;
        public byte[] GetByteArray(string key) => values.TryGetValue(key, out var v) ? v as byte[] : null;
    }

    /// <summary>Storage locations of the device: external storage is &lt;device folder&gt;/sdcard, data is &lt;device folder&gt;/data.</summary>
    public static class Environment
    {
        public const string DirectoryDcim = "DCIM";

        public static Java.IO.File DataDirectory => new Java.IO.File(DeviceFolders.Data);
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(DeviceFolders.ExternalStorage);

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(System.IO.Path.Combine(DeviceFolders.ExternalStorage, type));
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
    }

    public sealed class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// Only android_id has a value in this stub, and every other setting name gives null.
            /// Android returns the stored value for any defined secure setting.
            /// </summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name) => name == AndroidId ? DeviceFolders.AndroidId : null;
        }
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        readonly string value;

        Uri(string value) { this.value = value; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public string Scheme => value.IndexOf(':') is int i && i > 0 ? value.Substring(0, i) : null;
        public string Path => Scheme == "file" ? value.Substring(7) : System.Uri.TryCreate(value, UriKind.Absolute, out var u) ? u.AbsolutePath : value;
        public override string ToString() => value;
    }
}

namespace Android.Systems
{
    /// <summary>Placeholder so that "using Android.Systems;" compiles; nothing in it is called.</summary>
    public static class Os { }
}
