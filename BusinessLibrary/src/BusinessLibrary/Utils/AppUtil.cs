/*
 * Returns the installed app's integer version code from the package manager. It uses the global
 * application context, so callers pass no context.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace BusinessLibrary.Utils
{
    public class AppUtil
    {
        public int GetVersion()
        {
            var context = Application.Context;

            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode;
        }
    }
}
