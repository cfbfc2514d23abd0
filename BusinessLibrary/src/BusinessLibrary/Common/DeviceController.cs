/*
 * Reads the device's Android ID from secure settings. It logs the ID through TsLog with a zero
 * elapsed time and returns it unchanged.
 */
using Android.Content;
using Android.Provider;
using System;
using System.Text;

namespace BusinessLibrary.Common
{
    public class DeviceController
    {
        public string GetUniqueDeviceID(Context context)
        {
            string deviceId = Android.Provider.Settings.Secure.GetString(context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            TsLog.LogAction(GetType().Name, null, TimeSpan.Zero, "DEVICE ID: " + deviceId);

            return deviceId;
        }
    }
}
