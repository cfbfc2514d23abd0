// Stand-in for Android: Android.Graphics (+ .Drawables) as plain C# objects. A Bitmap is only its size (no pixels,
// no drawing); files it writes are valid grey JPEG images of that size, and it reads the size of JPEG and PNG files.
using System;
using System.IO;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        /// <summary>
        /// Sizes below 1 become 1, whereas Android's createBitmap and createScaledBitmap throw for
        /// a width or height of 0 or less.
        /// </summary>
        internal Bitmap(int width, int height) { Width = Math.Max(1, width); Height = Math.Max(1, height); }

        public int Width { get; }
        public int Height { get; }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat(string name) { this.name = name; }
            readonly string name;
            public static readonly CompressFormat Jpeg = new CompressFormat("JPEG");
            public static readonly CompressFormat Png = new CompressFormat("PNG");
            public override string ToString() => name;
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            // Only the size follows the matrix, and only a turn by an odd multiple of 90 degrees
            // swaps it; Android sizes the result to the bounds of the transformed rectangle, so
            // other angles give a larger bitmap there.
            bool turned = m != null && Math.Abs(m.Degrees % 180) == 90;
            return turned ? new Bitmap(height, width) : new Bitmap(width, height);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // Format and quality are ignored, so Png also gets JPEG bytes, unlike Android, which
            // encodes in the format asked for.
            var bytes = ImageFiles.GreyJpeg(Width, Height);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        public void Recycle() { }
    }

    public static class BitmapFactory
    {
        public sealed class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (pathName == null || !File.Exists(pathName)) return null;
            return Decode(File.ReadAllBytes(pathName), opts);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) =>
            data == null ? null : Decode(new ReadOnlySpan<byte>(data, offset, length).ToArray(), null);

        static Bitmap Decode(byte[] data, Options opts)
        {
            // Only JPEG and PNG are measured, so GIF, BMP or WebP data that Android decodes gives
            // null here.
            var size = ImageFiles.SizeOf(data);
            if (size == null)
            {
                if (opts != null) { opts.OutWidth = -1; opts.OutHeight = -1; }
                return null;
            }
            int w = size.Value.Width, h = size.Value.Height;
            if (opts != null)
            {
                opts.OutWidth = w;
                opts.OutHeight = h;
                if (opts.InJustDecodeBounds) return null;
                int sample = 1;
                while (sample * 2 <= Math.Max(1, opts.InSampleSize)) sample *= 2;
                w = (w + sample - 1) / sample;
                h = (h + sample - 1) / sample;
                opts.OutWidth = w;
                opts.OutHeight = h;
            }
            return new Bitmap(w, h);
        }
    }

    public class Matrix : Java.Lang.Object
    {
        internal float Degrees { get; private set; }
        public bool PostRotate(float degrees) { Degrees = (Degrees + degrees) % 360; return true; }
    }

    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public static Color Transparent => new Color(0);

        public static Color ParseColor(string colorString)
        {
            // Colour names such as "red" throw here but not on Android, which also needs the
            // leading '#' that this stub lets be left out.
            var s = (colorString ?? "").TrimStart('#');
            if (!uint.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out uint v) || (s.Length != 6 && s.Length != 8))
                throw new ArgumentException("Unknown color");
            if (s.Length == 6) v |= 0xFF000000;
            return new Color(unchecked((int)v));
        }

        public override string ToString() => "#" + argb.ToString("X8");
    }

    public class Paint : Java.Lang.Object
    {
        public sealed class Style : Java.Lang.Object
        {
            Style() { }
            public static readonly Style FillAndStroke = new Style();
        }

        public void SetStyle(Style style) { }
        public void SetARGB(int a, int r, int g, int b) { }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left { get; set; }
        public int Right { get; set; }
    }

    public class Canvas : Java.Lang.Object
    {
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
    }

    /// <summary>Writes and measures the image files of the stand-in (no pixels are ever decoded).</summary>
    internal static class ImageFiles
    {
        public static (int Width, int Height)? SizeOf(byte[] d)
        {
            if (d.Length > 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
                return (Be32(d, 16), Be32(d, 20));
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return null;
            int i = 2;
            while (i + 9 < d.Length)
            {
                if (d[i] != 0xFF) return null;
                byte marker = d[i + 1];
                int len = (d[i + 2] << 8) | d[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    return ((d[i + 7] << 8) | d[i + 8], (d[i + 5] << 8) | d[i + 6]);
                i += 2 + len;
            }
            return null;
        }

        static int Be32(byte[] d, int i) => (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];

        /// <summary>A baseline greyscale JPEG of the given size, every pixel mid grey (each 8x8 block is "DC 0, EOB").</summary>
        public static byte[] GreyJpeg(int width, int height)
        {
            var o = new MemoryStream();
            void W(params int[] b) { foreach (var x in b) o.WriteByte((byte)x); }
            W(0xFF, 0xD8);
            W(0xFF, 0xDB, 0, 67, 0);
            for (int i = 0; i < 64; i++) W(1);
            W(0xFF, 0xC0, 0, 11, 8, height >> 8, height & 0xFF, width >> 8, width & 0xFF, 1, 1, 0x11, 0);
            // One Huffman code ("0") per table: DC category 0 and AC end-of-block.
            W(0xFF, 0xC4, 0, 20, 0x00, 1); for (int i = 1; i < 16; i++) W(0); W(0);
            W(0xFF, 0xC4, 0, 20, 0x10, 1); for (int i = 1; i < 16; i++) W(0); W(0);
            W(0xFF, 0xDA, 0, 8, 1, 1, 0x00, 0, 63, 0);
            long blocks = (long)((width + 7) / 8) * ((height + 7) / 8);
            long bits = blocks * 2;
            for (long i = 0; i < bits / 8; i++) W(0);
            if (bits % 8 != 0) W(0xFF >> (int)(bits % 8));
            W(0xFF, 0xD9);
            return o.ToArray();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal Drawable(string name = null) { Name = name; }
        internal string Name { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; }
    }
}
