/*
 * Asks the cloud service for the highest group ID of a device between a start and an end key,
 * folding every failure into the value -999.
 */
using System;

using Android.App;
using Android.Widget;
using BusinessLibrary;
using Plugin.Connectivity;

namespace no.telsavia.handterminal.Components
{
    public static class CloudComHelperClass
    {
        /// <summary>
        /// Offline gives a toast and -999, a null answer from the service becomes 0, and an
        /// exception becomes -999. For example, a device with no earlier groups returns 0.
        /// </summary>
        public static int GetHighestGroupIDFromCloud(int deviceID, string startID, string endID)
        {
            int? highestGroupID = null;
            var cloudService = AndroidContext.GetInstance().CreateCloudService();
            try
            {
                if (!IsOnline())
                {
                    Toast.MakeText(Application.Context, "Får ikke kontakt med serveren. Første gangs synk krever nettverkforbindelse!", ToastLength.Long).Show();
                    return -999;
                }

                highestGroupID = cloudService.GetHighestGroupID(deviceID, startID, endID);
                if (!highestGroupID.HasValue)
                    highestGroupID = 0;
            }
            catch (Exception)
            {
                highestGroupID = null;
            }

            if (highestGroupID.HasValue)
                return highestGroupID.Value;

            return -999;
        }

        /// <summary>
        /// Any exception from the connectivity plugin counts as offline.
        /// </summary>
        private static bool IsOnline()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                    return true;

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
