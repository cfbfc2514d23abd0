/*
 * Reports the screen width and height after converting them from pixels with PixelsToDp. Each
 * property reads the display metrics from the stored context.
 */
using Android.Content;
using Android.Util;
using static TelsaVia.Handterminal.DataLayer.TypeConverter;

namespace BusinessLibrary.Common
{
    public class ScreenProperties
    {
        Context context;
        public ScreenProperties(Context context)
        {
            this.context = context;
        }

        public int Width
        {
            get
            {
                // The metrics are fetched again on every read rather than cached, so each value
                // reflects the resources' metrics at call time.
                var displayMetrics = context.Resources.DisplayMetrics;
                return PixelsToDp(displayMetrics.WidthPixels, displayMetrics);
            }
        }

        public int Height
        {
            get
            {
                var displayMetrics = context.Resources.DisplayMetrics;
                return PixelsToDp(displayMetrics.HeightPixels, displayMetrics);
            }
        }
    }
}
