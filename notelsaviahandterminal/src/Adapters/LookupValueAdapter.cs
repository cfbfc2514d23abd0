/*
 * Feeds lookup values to a drop-down list, showing each value's Text and using its Key as the row
 * id. The list starts empty and is replaced as a whole through SetDataSource, which also tells the
 * view to redraw. GetPosition maps a displayed text back to its row, so a caller can select that
 * row.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Application = Android.App.Application;
using DTOLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace no.telsavia.handterminal.Adapters
{
    public class LookupValueAdapter : BaseAdapter<LookupValue>
    {
        Context context;
        List<LookupValue> datasource;
        
        public LookupValueAdapter(Context context)
        {
            this.context = context;
            datasource = new List<LookupValue>();
        }
        public override int Count => datasource.Count;

        public override long GetItemId(int position) => datasource[position].Key;

        public override LookupValue this[int position] => datasource[position];

        public void SetDataSource(List<LookupValue> datasource)
        { 
            this.datasource = datasource;
            // Without this the view keeps drawing rows from the old list.
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
                view = (Application.Context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.lookupValueDropDownListItem, null,false);
            view.FindViewById<TextView>(Resource.Id.locationName).Text = datasource[position].Text;
            return view;
        }

        /// <summary>
        /// Attempts to get the position of the lookup value with the provided value.
        /// </summary>
        internal int? GetPosition(string value)
        {
            // Compares Text with exact, case-sensitive equality, and the first match wins.
            // Example: texts A, B, B with value B give 1, and a value that is not present gives
            // null.
            var item = datasource.FirstOrDefault(d => d.Text == value);
            if (item == null) return null;
            return datasource.IndexOf(item);
        }
    }
}
