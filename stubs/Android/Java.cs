// Stand-in for Android: Java.Lang and Java.IO as plain C# objects (no JVM behind them).
using System;
using System.Linq;
using System.Threading;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        static long lastHandle = 0x1000;
        /// <summary>
        /// Handle is a process-wide counter that starts at 0x1000 and steps by 8. It is not a JNI
        /// reference to a Java object as it is in Xamarin.Android.
        /// </summary>
        readonly IntPtr handle = new IntPtr(Interlocked.Add(ref lastHandle, 8));

        public IntPtr Handle => handle;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface ICharSequence : System.Collections.Generic.IEnumerable<char>
    {
        string ToString();
    }
}

namespace Java.IO
{
    /// <summary>A file path, as java.io.File: nothing is touched until a method asks the disk.</summary>
    public class File : Java.Lang.Object
    {
        readonly string path;

        public File(string path) { this.path = path; }
        public File(File parent, string child) { path = System.IO.Path.Combine(parent.Path, child); }

        public string Path => path;
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public string Name => System.IO.Path.GetFileName(path.TrimEnd('/'));
        public bool IsFile => System.IO.File.Exists(path);
        public bool IsDirectory => System.IO.Directory.Exists(path);

        public bool Exists() => IsFile || IsDirectory;
        public long Length() => IsFile ? new System.IO.FileInfo(path).Length : 0;
        public long LastModified() => Exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds() : 0;

        public bool Delete()
        {
            if (IsFile) { System.IO.File.Delete(path); return true; }
            if (IsDirectory && !System.IO.Directory.EnumerateFileSystemEntries(path).Any()) { System.IO.Directory.Delete(path); return true; }
            return false;
        }

        public File[] ListFiles() =>
            IsDirectory ? System.IO.Directory.GetFileSystemEntries(path).OrderBy(p => p, StringComparer.Ordinal).Select(p => new File(p)).ToArray() : null;

        public override string ToString() => path;
    }
}
