/*
 * Shows image DTOs that hold encoded image bytes, one row per image. Each image is decoded and
 * rotated a quarter turn when its row is drawn. Images come in through Add and leave through
 * Remove, while Get and GetItemId identify them by the DTO's ID.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Java.Lang;
using Application = Android.App.Application;
using DTOLibrary;
using BusinessLibrary;
using System;

namespace no.telsavia.handterminal.Adapters
{
    public class ImageAdapter : BaseAdapter
    {
        Activity _activity;
       
        

        List<ImageDTO> images;
        public ImageAdapter(Activity activity)
        {
            _activity = activity;
            images = new List<ImageDTO>();
        }
        public void Add(ImageDTO image)
        {
            images.Add(image);
        }

        public override long GetItemId(int position)
        {
            return images[position].ID;
        }

        public ImageDTO Get(int id)
        {
            return images.FirstOrDefault(s => s.ID == id);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.measeuringDifferentLogisticUnitsPopUpImageItem, parent, false);
            var image = view.FindViewById<ImageView>(Resource.Id.imageHolder);
            // Decodes the full byte array every time the row is drawn; nothing is cached between
            // calls, even when the view is recycled.
            var bitmap = BitmapFactory.DecodeByteArray(images[position].ImageData, 0, images[position].ImageData.Length);
            Matrix rot = new Matrix();
            // Rotates 90 degrees clockwise, so a 640x480 source becomes a 480x640 bitmap; passing
            // true below smooths the pixels during the transform.
            rot.PostRotate(90);
            Bitmap rotate = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, rot, true);
            image.SetImageBitmap(rotate);

            return view;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override int Count
        {
            get { return images.Count; }
        }

        public void Remove(ImageDTO image)
        {
            images.Remove(image);
        }
    }
}
