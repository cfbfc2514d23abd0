/*
 * Lists history entries as rows showing product name, time of day and amount, and gives every odd
 * row a striped background. Add inserts an entry and re-sorts the whole list newest first by
 * DateTime. Get finds an entry by ID, Remove drops one, and GetItemId returns each row's entry ID
 * rather than its position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using DTOLibrary;



namespace no.telsavia.handterminal.Adapters
{
    public class HistoryAdapter : BaseAdapter
    {
        public delegate void History_Click(HistoryDTO history, View view);
        Activity _activity;

        private List<HistoryDTO> stocktakingHistories;
        bool odd = false;

        public HistoryAdapter(Activity activity)
        {
            _activity = activity;
            stocktakingHistories = new List<HistoryDTO>();
        }

        public HistoryAdapter(Activity activity, List<HistoryDTO> source)
        {
            _activity = activity;
            // Keeps the caller's list itself, so changes the caller makes show up here until the
            // first Add replaces it.
            stocktakingHistories = source;
        }

        public void Add(HistoryDTO stockTakingHistory)
        {
            stocktakingHistories.Add(stockTakingHistory);
            // Builds a new sorted list instead of sorting in place, so from here on the adapter no
            // longer shares the constructor's list, and GetAll returns the new one. Example:
            // entries at 09:00 and 11:00 plus a new 10:00 give 11:00, 10:00, 09:00.
            stocktakingHistories = stocktakingHistories.OrderByDescending(s => s.DateTime).ToList();
        }

        public override long GetItemId(int position)
        {
            return stocktakingHistories[position].ID;
        }

        public HistoryDTO Get(int id)
        {
            return stocktakingHistories.FirstOrDefault(s => s.ID == id);
        }

        public List<HistoryDTO> GetAll()
        {
            return stocktakingHistories;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.history_item, parent, false);
            TextView name = view.FindViewById<TextView>(Resource.Id.historyProductName);
            TextView date = view.FindViewById<TextView>(Resource.Id.historyProductTime);
            TextView amount = view.FindViewById<TextView>(Resource.Id.historyProductCount);
            LinearLayout historyLayout = view.FindViewById<LinearLayout>(Resource.Id.stocktakingHistoryLayout);
            // Positions 1, 3 and 5 get the stripe. Even rows clear the background, because a
            // recycled view may still carry the stripe from an earlier odd row.
            odd = position % 2 == 1;
            if (odd)
            {
                historyLayout.Background = view.Context.GetDrawable(Resource.Drawable.history_item_odd_background);
            }
            else
            {
                historyLayout.Background = null;
            }

            var history = stocktakingHistories[position];
            name.Text = history.ProductName;
            // Shows only hours and minutes in 24-hour form, e.g. 14:05; the date is not displayed.
            date.Text = $"{history.DateTime:HH}:{history.DateTime:mm}";
            amount.Text = history.Amount.ToString();
            return view;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override int Count
        {
            get { return stocktakingHistories.Count; }
        }

        public void Remove(HistoryDTO history)
        {
            stocktakingHistories.Remove(history);
        }
    }
}
