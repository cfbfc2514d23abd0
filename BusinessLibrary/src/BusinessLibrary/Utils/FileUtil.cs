using System.IO;

namespace BusinessLibrary.Utils
{
    public static class FileUtil
    {
        /// <summary>
        /// The app cannot write to the data directory, so a file meant for it, such as
        /// /data/temp.apk, is kept under the same name on external storage instead.
        /// </summary>
        public static string ConvertToPublicPath(string path)
        {
            return Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Path.GetFileName(path));
        }
    }
}
