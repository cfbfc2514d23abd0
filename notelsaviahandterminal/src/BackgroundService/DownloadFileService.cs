/*
 * Android IntentService that downloads one file per start request. The URL comes from the intent's
 * DownloadService_Url extra and the target path from its DownloadService_TargetFile extra. AppSync
 * starts it with the update URL and the temp.apk path, and a later AppSync run moves a file found
 * there into place. The work runs on the IntentService worker thread, one intent at a time, so the
 * download does not hold up the component that started it.
 */
using Android.App;
using BusinessLibrary;
using BusinessLibrary.Common;
using BusinessLibrary.Updater;
using BusinessLibrary.Utils;
using System.IO;

namespace no.telsavia.handterminal.BackgroundService
{
    [Service]
    public class DownloadFileService : IntentService
    {
        public const string Argument_FileUrl = "DownloadService_Url";
        public const string Argument_TargetFile = "DownloadService_TargetFile";
        const string tempFileName = "temp.apk";

        public DownloadFileService()
            : base("DownloadFileService")
        { }

        protected override void OnHandleIntent(Android.Content.Intent intent)
        {
            Log("Starter");

            // Either extra is null when the starter did not set it.
            string url = intent.GetStringExtra(Argument_FileUrl);
            string targetFile = intent.GetStringExtra(Argument_TargetFile);

            Log("Url: " + url);
            Log("Target: " + targetFile);

            if (!ValidateUrl(url))
                return;

            if (!ValidateTargetFile(targetFile))
                return;

            new Downloader().DownloadFile(url, targetFile);
        }

        void Log(string text)
        {
            TsLog.LogInfo("DownloadFileService", text);
        }

        bool ValidateUrl(string url)
        {
            return true;
        }

        bool ValidateTargetFile(string targetFile)
        {
            return true;
        }

        private string GetUpdateUrl()
        {
            AndroidContext context = AndroidContext.GetInstance();

            int? deviceId = context.Device.GetDevice().DeviceID;
            if (!deviceId.HasValue)
                return null;

            int version = new AppUtil().GetVersion();
            return context.CreateCloudService().GetUpdatePath(deviceId.Value, version);
        }



        string GetTempFilePath()
        {
            return FileUtil.ConvertToPublicPath(Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, tempFileName));
        }


    }
}
