using System;
using System.IO;

namespace TelsaVia.Handterminal.TsLibrary
{
    /// <summary>
    /// Appends timestamped error entries to a log file on external storage. It is called from the
    /// process-wide exception hooks, so it never throws, and a call made while it is writing on the
    /// same thread (an exception thrown by the write itself) is ignored.
    /// </summary>
    public static class ExceptionFileWriter
    {
        private const string LogFileName = "ts_handterminal_log.txt";
        private static readonly object fileLock = new object();

        [ThreadStatic]
        private static bool writing;

        public static void LogText(string text)
        {
            Write(text);
        }

        public static void ToLogUnhandledException(Exception ex)
        {
            Write(ex?.ToString());
        }

        private static void Write(string text)
        {
            if (writing)
                return;

            writing = true;
            try
            {
                var path = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, LogFileName);
                lock (fileLock)
                {
                    File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + System.Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                writing = false;
            }
        }
    }
}
