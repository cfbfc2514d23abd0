// Stand-in for Android: Android.Media as plain C# objects. Sounds are not played; the host prints their names,
// and a player completes at once.
using System;
using Android.Content;
using Android.Host;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        readonly string name;

        MediaPlayer(string name) { this.name = name; }

        /// <summary>Never null: a raw id without a file still gives a player (it only prints the name).</summary>
        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer(ResourceTable.Current.Name(resid, "raw") ?? "#" + resid);

        public event EventHandler Completion;

        public void Start()
        {
            DeviceHost.Current?.Sound(name);
            Completion?.Invoke(this, EventArgs.Empty);
        }

        public void Release() { }
    }

    public enum Orientation
    {
        Normal = 1,
        Rotate180 = 3,
        Rotate90 = 6,
        Rotate270 = 8,
    }

    /// <summary>Reads no tags: the stand-in's pictures carry no EXIF data, so every lookup gives the default.</summary>
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public const int OrientationNormal = 1;
        public const int OrientationRotate180 = 3;
        public const int OrientationRotate90 = 6;
        public const int OrientationRotate270 = 8;

        public ExifInterface(string filename) { }

        public int GetAttributeInt(string tag, int defaultValue) => defaultValue;
    }
}
