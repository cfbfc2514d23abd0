/*
 * Writes Android log lines at Info or Error priority. Each tag is the fixed prefix plus the class
 * name, with the function name added when one is given. LogAction puts the elapsed time, written
 * out in Norwegian, before the comment. Exceptions are logged through their ToString text.
 */
using Android.OS;
using Android.Util;
using System;

namespace BusinessLibrary.Common
{
    public static class TsLog
    {
        private const string Tag_Prefix = "TelsaVia.8844.";

        public static void LogInfo(string className, string text)
        {
            Write(LogPriority.Info, GetTag(className), text);
        }

        public static void LogAction(string className, string function, TimeSpan elapsed, string comment)
        {
            var text = TimeSpanToString(elapsed);

            if (comment != null)
            {
                text = text + "; " + comment;
            }

            Write(LogPriority.Info, GetTag(className, function), text);
        }

        public static void LogError(string className, Exception ex)
        {
            LogError(className, ex.ToString());
        }

        public static void LogError(string className, string text)
        {
            Write(LogPriority.Error, GetTag(className), text);
        }

        private static string GetTag(string className, string function = null)
        {
            // A className of DeviceController with function Load gives the prefix followed by
            // DeviceController.Load. A null function leaves out the dot and the function segment.
            string tag = $"{Tag_Prefix}{className}";
            if (function != null)
            {
                tag += $".{function}";
            }

            return tag;
        }

        private static void Write(LogPriority priority, string tag, string text)
        {
            Log.WriteLine(priority, tag, text);
        }

        private static string TimeSpanToString(TimeSpan timeSpan)
        {
            // 150 seconds gives TotalMinutes 2.5, which is floored to 2 with Seconds 30 and uses
            // the plural wording. Anything above one minute and below two uses the singular
            // wording. Exactly one minute is not above one, so it falls to the last branch and
            // shows 60 seconds with one decimal.
            if (timeSpan.TotalMinutes >= 2)
            {
                return $"{Math.Floor(timeSpan.TotalMinutes).ToString("N0")} minutter og {timeSpan.Seconds.ToString()} sekunder";
            }
            else if (timeSpan.TotalMinutes > 1)
            {
                return $"{Math.Floor(timeSpan.TotalMinutes).ToString("N0")} minutt og {timeSpan.Seconds.ToString()} sekunder";
            }
            else
            {
                return $"{timeSpan.TotalSeconds.ToString("N1")} sekunder";
            }
        }
    }
}
