/*
 * Compresses the bitmap as JPEG at quality 90 into an in-memory stream and returns the resulting
 * bytes.
 */
using Android.Graphics;
using System.IO;

namespace BusinessLibrary.ImageHelper
{
    public static class ImageConverter
    {
        public static byte[] BitmapToByteArray(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
                return stream.ToArray();
            }
        }
    }
}
