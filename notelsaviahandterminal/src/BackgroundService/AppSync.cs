/*
 * Keeps a downloaded app update package on the device and tells the app when one is ready. Each
 * Synchronize run first checks the path given by Installer: a package there that is younger than
 * one day triggers the "ts.update.isAviable" broadcast, and an older one is deleted. It then looks
 * for temp.apk, the path DownloadFileService is told to write to; one created today is moved to
 * the Installer path and announced, and an older one is deleted. Only when neither file is usable
 * does it ask the cloud for an update URL and start DownloadFileService, so a later run picks up
 * what that download leaves.
 */
using Android.App;
using Android.Content;
using BusinessLibrary;
using BusinessLibrary.Common;
using BusinessLibrary.Updater;
using BusinessLibrary.Utils;
using BusinessLibrary.WebService;
using RetailLinkWebService.Models.V6;
using System;
using System.IO;

namespace no.telsavia.handterminal.BackgroundService
{
    public class AppSync : BaseSync
    {
        const string tempFileName = "temp.apk";
        const int daysUpdateFileLifetime = 1;

        public AppSync(AndroidContext context, int? deviceID)
            : base(context, deviceID, true)
        {
        }

        protected override bool Synchronize()
        {
            string apkFilename = new Installer().GetApkFullname();

            if (File.Exists(apkFilename))
            {
                DateTime lastUpdate = File.GetCreationTime(apkFilename);
                // Age is measured in fractional days: a file made 30 hours ago gives 1.25 and is
                // deleted, while one made 20 hours ago gives 0.83 and is announced again.
                if ((DateTime.Now - lastUpdate).TotalDays > daysUpdateFileLifetime)
                    File.Delete(apkFilename);
                else
                {
                    NotifyAppAboutUpdate();
                    return false;
                }
            }

            string newApkFilename = GetTempFilePath();

            if (File.Exists(newApkFilename))
            {
                DateTime lastUpdate = File.GetCreationTime(newApkFilename);
                // Only the calendar date counts here, so a file created at 23:50 is deleted by a
                // run at 00:10 the next day.
                if (DateTime.Today == lastUpdate.Date)
                {
                    File.Move(newApkFilename, apkFilename);
                    NotifyAppAboutUpdate();
                    return false;
                }
                else
                    File.Delete(newApkFilename);
            }

            // No File found, or File is outdated
            CheckWebForUpdate();

            return false;
        }
        private void NotifyAppAboutUpdate()
        {
            // Receivers must register this exact action string to hear about the update.
            var refreshUIIntent = new global::Android.Content.Intent("ts.update.isAviable");
            global::Android.App.Application.Context.SendBroadcast(refreshUIIntent);
        }

        private void CheckWebForUpdate()
        {
            string url = GetUpdateUrl();

            // Null comes back when the device has no ID yet, and an empty path is treated the same
            // way, so no download starts in either case.
            if (string.IsNullOrEmpty(url))
                return;

            // We have a new version to download..
            var installer = new Installer();

            string currentApkFilename = installer.GetApkFullname();

            string temporaryfile = GetTempFilePath();

            Intent downloadIntent = new Intent(global::Android.App.Application.Context, typeof(DownloadFileService));
            downloadIntent.PutExtra(DownloadFileService.Argument_FileUrl, url);
            downloadIntent.PutExtra(DownloadFileService.Argument_TargetFile, temporaryfile);
            global::Android.App.Application.Context.StartService(downloadIntent);
            TsLog.LogInfo("AppSync", "*** Downloading new .apk ***");
        }

        private string GetUpdateUrl()
        {
            int? deviceId = AndroidContext.GetInstance().Device.GetDevice().DeviceID;
            if (!deviceId.HasValue)
                return null;

            int version = new AppUtil().GetVersion();
            return CreateCloudService().GetUpdatePath(deviceId.Value, version);
        }



        string GetTempFilePath()
        {
            return FileUtil.ConvertToPublicPath(Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, tempFileName));
        }
    }
}
