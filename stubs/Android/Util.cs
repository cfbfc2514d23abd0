// Stand-in for Android: Android.Util, Android.Text and Android.Text.Method as plain C# objects. Log lines go to the host.
using System;
using System.Collections.Generic;
using Android.Host;

namespace Android.Util
{
    public enum LogPriority
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7,
    }

    public static class Log
    {
        public static int WriteLine(LogPriority priority, string tag, string msg)
        {
            DeviceHost.WriteLog(priority, tag, msg);
            // Always 0 here; Android's Log methods return the number of bytes written.
            return 0;
        }

        public static int Debug(string tag, string msg) => WriteLine(LogPriority.Debug, tag, msg);
        public static int Info(string tag, string msg) => WriteLine(LogPriority.Info, tag, msg);
        public static int Warn(string tag, string msg) => WriteLine(LogPriority.Warn, tag, msg);
        public static int Error(string tag, string msg) => WriteLine(LogPriority.Error, tag, msg);
    }

    /// <summary>A 480x800 hdpi handheld screen.</summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// The sizes are preset here, while on Android a DisplayMetrics is filled in from the real
        /// display, for example through Display.GetMetrics.
        /// </summary>
        public int WidthPixels { get; set; } = 480;
        public int HeightPixels { get; set; } = 800;
        public float Density { get; set; } = 1.5f;
        public int DensityDpi { get; set; } = 240;
    }

    public interface IAttributeSet { }

    public class AndroidRuntimeException : Exception
    {
        public AndroidRuntimeException(string message) : base(message) { }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public interface IEditable : Java.Lang.ICharSequence { }

    public interface INoCopySpan { }

    public interface ITextWatcher : INoCopySpan
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    internal sealed class Editable : Java.Lang.Object, IEditable
    {
        readonly string value;
        public Editable(string value) { this.value = value ?? ""; }
        public override string ToString() => value;
        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => value.GetEnumerator();
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        NumberFlagSigned = 0x1000,
        NumberFlagDecimal = 0x2000,
        TextFlagMultiLine = 0x20000,
    }
}

namespace Android.Text.Method
{
    public interface IKeyListener { }
}
