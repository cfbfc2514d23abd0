/*
 * Compares the version code of an APK file on disk with the installed package of the running app.
 * The package manager supplies both, and each result is wrapped in a small struct holding the
 * version code and name.
 */
using Android.Content;
using Android.Content.PM;

namespace BusinessLibrary.Utils
{
    public class ApkVersionComparer
    {
        private readonly Context _context;

        public ApkVersionComparer(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Determines if the APK at the given path has a higher version code than the installed app
        /// </summary>
        /// <param name="apkPath">Path to the APK file</param>
        /// <returns>True if the APK version is greater than installed version</returns>
        public bool IsVersionGreaterThanInstalled(string apkPath)
        {
            // False covers three cases: an archive that is older or equal, one the package manager
            // cannot parse, and any exception thrown during either lookup.
            try
            {
                var installedPackageInfo = GetCurrentApkInfo();
                var apkPackageInfo = GetApkInfoFromPath(apkPath);

                if (apkPackageInfo == null) return false;


                // With 41 installed and 42 in the archive the result is true. Equal codes give
                // false.
                return apkPackageInfo.Value.VersionCode > installedPackageInfo.VersionCode;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private ApkInfo GetCurrentApkInfo()
        {
            var packageInfo = _context.PackageManager
                .GetPackageInfo(_context.PackageName, 0);

            return new ApkInfo(packageInfo);
        }

        private ApkInfo? GetApkInfoFromPath(string path)
        {
            var packageInfo = _context.PackageManager
                .GetPackageArchiveInfo(path, PackageInfoFlags.Activities);

            return packageInfo != null
                ? new ApkInfo(packageInfo)
                : null;
        }

        private readonly struct ApkInfo
        {
            public long VersionCode { get; }
            public string VersionName { get; }

            public ApkInfo(PackageInfo packageInfo)
            {
                // LongVersionCode combines the major and minor version code parts into one 64-bit
                // value.
                VersionCode = packageInfo.LongVersionCode;
                VersionName = packageInfo.VersionName;
            }
        }
    }
}
