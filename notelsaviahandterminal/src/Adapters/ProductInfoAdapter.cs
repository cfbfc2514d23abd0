using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Object = Java.Lang.Object;
using Application = Android.App.Application;

namespace no.telsavia.handterminal.Adapters
{
    public class ProductInfoAdapter : BaseAdapter<ProductInfoData>
    {
        Context context;
        List<ProductInfoData> productInfoData;


        public ProductInfoAdapter(Context context, List<ProductInfoData> productInfoData)
        {
            this.context = context;
            this.productInfoData = productInfoData;
        }
        public override int Count => productInfoData.Count;

        public override long GetItemId(int position) => position;

        public override ProductInfoData this[int position] => productInfoData[position];

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
                view = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.productInfoListLayout, null, false);

            TextView productInfoName = view.FindViewById<TextView>(Resource.Id.productInfoName);
            TextView productInfoValue = view.FindViewById<TextView>(Resource.Id.productInfoValue);
            productInfoName.Text = productInfoData[position].DisplayName;
            productInfoValue.Text = productInfoData[position].PropertyValue;
            return view;
        }
    }


    public class ProductInfoData
    {
        /// <summary>
        /// PropertyName for the field that is shown in the ui
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// The name of the property in the productDTO that is used as a source for data.
        /// </summary>
        public string PropertyName { get; set; }
        /// <summary>
        /// Holder for the value. Set from the productDTO.
        /// </summary>
        public string PropertyValue { get; set; }
    }
}
