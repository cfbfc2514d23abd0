using Android.Content;
using Android.Graphics;
using System.IO;
using System.Linq;

namespace BusinessLibrary.ImageHelper
{
    /// <summary>
    /// Finds the camera's newest picture and writes a bitmap back over it.
    /// </summary>
    public static class ImageStorage
    {
        /// <summary>
        /// The camera is started without an output file, so its picture is the newest file in
        /// DCIM/Camera. Returns null when there is none.
        /// </summary>
        public static Java.IO.File GetLastTakeinPicture(Context context)
        {
            var dcim = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim);
            var folder = new DirectoryInfo(System.IO.Path.Combine(dcim.AbsolutePath, "Camera"));
            if (!folder.Exists)
                return null;

            FileInfo newest = folder.GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();
            return newest == null ? null : new Java.IO.File(newest.FullName);
        }

        public static void SaveFile(Java.IO.File file, Bitmap bitmap)
        {
            using (var stream = new FileStream(file.Path, FileMode.Create))
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
            }
        }
    }
}
