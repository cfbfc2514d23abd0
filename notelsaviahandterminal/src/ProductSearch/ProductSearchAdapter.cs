/*
 * Supplies product rows to an Android list, each row showing a product's name and product number.
 * SetDataSource swaps in a whole new list and tells the view to redraw. Count, the indexer and
 * GetView all read that one list, so a row's position is its index in it.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using DTOLibrary;
using Application = Android.App.Application;

namespace no.telsavia.handterminal.ProductSearch
{
    public class ProductSearchAdapter : BaseAdapter<SimpleProduct>
    {
        Context context;
        List<SimpleProduct> datasource;

        public ProductSearchAdapter(Context context)
        {
            this.context = context;
            datasource = new List<SimpleProduct>();
        }

        public override int Count => datasource.Count;

        /// <summary>
        /// The row ID is just the position, so the same ID can name a different product after
        /// SetDataSource.
        /// </summary>
        public override long GetItemId(int position) => position;

        public override SimpleProduct this[int position] => datasource[position];

        public void SetDataSource(List<SimpleProduct> datasource)
        {
            // The caller's list itself is kept, not a copy.
            this.datasource = datasource;
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
                view = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.product_search_item, null, false);
            view.FindViewById<TextView>(Resource.Id.product_search_item_name).Text = datasource[position].Name;
            view.FindViewById<TextView>(Resource.Id.product_search_item_productno).Text = datasource[position].ProductNo;
            return view;
        }
    }
}
