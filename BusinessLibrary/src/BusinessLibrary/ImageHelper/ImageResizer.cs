using Android.Graphics;
using Android.Media;

namespace BusinessLibrary.ImageHelper
{
    /// <summary>
    /// Loads pictures scaled down to a wanted size and turns them upright.
    /// </summary>
    public static class ImageResizer
    {
        /// <summary>
        /// Decodes the picture with the largest power-of-two sample size that keeps it at least as
        /// large as width x height, then scales it to fit inside that box, keeping its dimensions.
        /// </summary>
        public static Bitmap LoadAndResize(string path, int width, int height)
        {
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(path, options);

            int sampleSize = 1;
            while (options.OutWidth / (sampleSize * 2) >= width && options.OutHeight / (sampleSize * 2) >= height)
                sampleSize *= 2;

            options.InJustDecodeBounds = false;
            options.InSampleSize = sampleSize;
            Bitmap bitmap = BitmapFactory.DecodeFile(path, options);

            float scale = System.Math.Min((float)width / bitmap.Width, (float)height / bitmap.Height);
            if (scale >= 1)
                return bitmap;

            return Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * scale), (int)(bitmap.Height * scale), true);
        }

        /// <summary>
        /// The rotation in degrees that the picture's EXIF orientation asks for.
        /// </summary>
        public static int GetRotateInf(string path)
        {
            var exif = new ExifInterface(path);
            switch (exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Orientation.Normal))
            {
                case (int)Orientation.Rotate90:
                    return 90;
                case (int)Orientation.Rotate180:
                    return 180;
                case (int)Orientation.Rotate270:
                    return 270;
                default:
                    return 0;
            }
        }

        public static Bitmap Rotate(Bitmap bitmap, int degrees)
        {
            if (degrees == 0)
                return bitmap;

            var matrix = new Matrix();
            matrix.PostRotate(degrees);
            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }
    }
}
