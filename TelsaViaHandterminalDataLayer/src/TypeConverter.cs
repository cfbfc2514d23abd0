using Android.Util;

namespace TelsaVia.Handterminal.DataLayer
{
    public static class TypeConverter
    {
        /// <summary>
        /// Converts pixels to density-independent pixels: px / (dpi / 160).
        /// </summary>
        public static int PixelsToDp(int pixels, DisplayMetrics metrics)
        {
            return (int)(pixels / (metrics.DensityDpi / 160f));
        }
    }
}
