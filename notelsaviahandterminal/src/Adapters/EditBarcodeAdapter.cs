/*
 * Shows a list of barcode DTOs as rows with one text field each. It reads directly from the list
 * passed to the constructor, so row count and text always reflect that list at the moment the view
 * asks.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using DTOLibrary;

namespace no.telsavia.handterminal.Adapters
{
    class EditBarcodeAdapter : BaseAdapter<HandterminalBarcodeDTO>
    {

        private Context context;
        private List<HandterminalBarcodeDTO> barcodes;

        public EditBarcodeAdapter(Context context, List<HandterminalBarcodeDTO> barcodes)
        {
            this.context = context;
            this.barcodes = barcodes;
        }

        public override int Count => barcodes.Count;

        /// <summary>
        /// Row ids are just positions, so an item's id changes whenever items before it are added
        /// or removed.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override HandterminalBarcodeDTO this[int position] => barcodes[position];

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
                view = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.NewBarcodeListLayout, null, false);
            view.FindViewById<TextView>(Resource.Id.newBarcodeName).Text = barcodes[position].Barcode;
            return view;
        }
    }
}
