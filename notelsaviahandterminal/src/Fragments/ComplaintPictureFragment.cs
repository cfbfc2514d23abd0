/*
 * One step of a product complaint flow where the user photographs the item. NewInstance stores the
 * product's ID and supplier data in the fragment arguments, and the properties read them back. The
 * take-picture button launches the system camera. When the camera returns Ok, the latest picture
 * file from ImageStorage is resized, rotated, saved and added to the list adapter as an ImageDTO.
 * The back button raises SendAction with false for the host to act on.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using DTOLibrary;
using Android.Content;
using no.telsavia.handterminal.Adapters;
using BusinessLibrary.ImageHelper;

namespace no.telsavia.handterminal.Fragments
{
    public class ComplaintPictureFragment : Fragment, IActionFragment
    {
        /// <summary>
        /// Argument keys shared by NewInstance and the properties below.
        /// </summary>
        private static string PRODUCTID = "product_id";
        private static string PRODUCT_SUPPLIER_NO = "product_supplierNo";
        private static string PRODUCT_SUPPLIER_NAME = "product_supplierName";

        /// <summary>
        /// Request code that identifies the camera result in OnActivityResult.
        /// </summary>
        private static int REQUEST_CAMERA = 1;

        ListView listView;
        /// <summary>
        /// Created in OnCreate rather than in OnCreateView, so the collected pictures stay with the
        /// fragment instance when its view is rebuilt.
        /// </summary>
        ImageAdapter source;

        public event Action<object, Object> SendAction;

        /// <summary>
        /// The values go into Arguments rather than constructor parameters because Android restores
        /// Arguments when it recreates the fragment.
        /// </summary>
        public static ComplaintPictureFragment NewInstance(SimpleProduct product)
        {
            var productComplaintFragment = new ComplaintPictureFragment { Arguments = new Bundle() };
            productComplaintFragment.Arguments.PutInt(PRODUCTID, product.ID);
            productComplaintFragment.Arguments.PutString(PRODUCT_SUPPLIER_NO, product.SupplierProductNo);
            productComplaintFragment.Arguments.PutString(PRODUCT_SUPPLIER_NAME, product.SupplierName);

            return productComplaintFragment;
        }

        /// <summary>
        /// Returns 0 when no ID was stored.
        /// </summary>
        public int ProductID => Arguments.GetInt(PRODUCTID, 0);

        public string SupplierProductNo => Arguments.GetString(PRODUCT_SUPPLIER_NO);

        public string SupplierName => Arguments.GetString(PRODUCT_SUPPLIER_NAME);


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            source = new ImageAdapter(Activity);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ComplaintPicture, container, false);
           
            listView = view.FindViewById<ListView>(Resource.Id.lvPictureTaken);
            listView.Adapter = source;

            var backBtn = view.FindViewById<Button>(Resource.Id.btnBackPicture);
            var takePictureBtn = view.FindViewById<Button>(Resource.Id.btnTakePicture);

            backBtn.Click += Btn_Click;
            takePictureBtn.Click += TakeAPicture;

            return view;
        }

        private void TakePicture_Click(object sender, EventArgs e)
        {
            ImageView imageView = new ImageView(this.Context);
            imageView.Background = this.Context.GetDrawable(Resource.Drawable.icon);
            listView.AddView(imageView);
        }

        private void Btn_Click(object sender, EventArgs e)
        {
            //Oppdater GUI
            SendAction?.Invoke(this, false);
        }

        private void TakeAPicture(object sender, EventArgs eventArgs)
        {
            var takePictureIntent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
            // The result comes back through OnActivityResult with REQUEST_CAMERA.
            StartActivityForResult(takePictureIntent, REQUEST_CAMERA);
        }

        /// <summary>
        /// Handles only a successful camera result for this request. Other request codes and a
        /// cancelled capture go to the base implementation.
        /// </summary>
        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (requestCode == REQUEST_CAMERA && resultCode == (int)Android.App.Result.Ok)
            {
                Java.IO.File image = ImageStorage.GetLastTakeinPicture(
                    this.Context);

                // If no picture file is found, a toast is shown and nothing is added to the list.
                if (image == null)
                {
                    Toast.MakeText(this.Context, "Bilde er lagret",
                        ToastLength.Short).Show();
                    return;
                }

                // Loaded at a 200 by 200 size, then rotated by the value GetRotateInf reads from
                // the same file.
                Android.Graphics.Bitmap resizedImage = ImageResizer.LoadAndResize(image.Path, 200, 200);
                int rotateInf = ImageResizer.GetRotateInf(image.Path);
                resizedImage = ImageResizer.Rotate(resizedImage, rotateInf);

                ImageStorage.SaveFile(image, resizedImage);

                // The DTO carries the file path and the resized bitmap as bytes for the adapter.
                ImageDTO dto = new ImageDTO()
                {
                    Path = image.Path,
                    ImageData = ImageConverter.BitmapToByteArray( resizedImage)
                };

                source.Add(dto);
                // Refreshes the list so the new picture appears.
                source.NotifyDataSetChanged();
            }

            else base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
