using Android.App;
using Android.Content;
using BusinessLibrary.Utils;
using System.IO;

namespace BusinessLibrary.Updater
{
    /// <summary>
    /// Owns the downloaded update package: its fixed path, whether it is newer than the installed
    /// app, handing it to the package installer and deleting it.
    /// </summary>
    public class Installer
    {
        const string apkFileName = "ts_handterminal_update.apk";

        public string GetApkFullname()
        {
            return Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, apkFileName);
        }

        public bool IsUpdateAviable()
        {
            string apkFilename = GetApkFullname();
            return File.Exists(apkFilename) && new ApkVersionComparer(Application.Context).IsVersionGreaterThanInstalled(apkFilename);
        }

        /// <summary>
        /// Starts the package installer with the update package, when it is newer than the app.
        /// </summary>
        public void Update()
        {
            if (!IsUpdateAviable())
                return;

            Intent intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(GetApkFullname())), "application/vnd.android.package-archive");
            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.GrantReadUriPermission);
            Application.Context.StartActivity(intent);
        }

        public void DeleteUpdateFile()
        {
            string apkFilename = GetApkFullname();
            if (File.Exists(apkFilename))
                File.Delete(apkFilename);
        }
    }
}
