using System.Linq;
using Android.App;
using Android.Content.PM;

namespace TelsaVia.Handterminal.TsLibrary
{
    /// <summary>
    /// Asks the user for the permissions the activity does not hold yet. The request is not waited
    /// for: startup goes on with whatever is granted.
    /// </summary>
    public static class PermissionHelper
    {
        private const int RequestCode = 1;

        public static void RequestPermissions(string[] permissions, Activity activity)
        {
            var missing = permissions.Where(p => activity.CheckSelfPermission(p) != Permission.Granted).ToArray();
            if (missing.Length == 0)
                return;

            activity.RequestPermissions(missing, RequestCode);
        }
    }
}
