/*
 * Searches products by text and barcode and lets the user pick one result. A search starts a task
 * that runs a barcode lookup and a text search in parallel, merges their lists, and passes them to
 * SearchComplete. SearchComplete returns to the UI thread, drops null entries, fills the adapter,
 * and shows or hides the no-hit label. Tapping a result unwraps the Java list item back to a
 * SimpleProduct, stores it as CurrentProduct and closes the dialog. Data comes from the shared
 * AndroidContext instance fetched in InitControls.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using BusinessLibrary;
using DTOLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static BusinessLibrary.AndroidContext;

namespace no.telsavia.handterminal.ProductSearch
{
    public class ProductSearchDialog : DialogFragment
    {
        EditText etSearchText;
        Button btnSearch;
        ListView lvSearchResult;
        TextView tvSearchNoHit;
        CheckBox cbExpiredProducts;
        AndroidContext tsContext;
        ProductSearchAdapter adapter;
        Task<List<SimpleProduct>> searchTask;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.SetTitle("Artikkelsøk");
            var v = inflater.Inflate(Resource.Layout.product_search_dialog, container, false);
            adapter = new ProductSearchAdapter(Application.Context);
            InitControls(v);
            SetHandlers();
            lvSearchResult.Adapter = adapter;

            return v;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // Stops the window from resizing when the soft keyboard opens, so the result list
            // keeps its place.
            Dialog.Window.SetSoftInputMode(SoftInput.AdjustNothing);
            base.OnActivityCreated(savedInstanceState);
        }

        void InitControls(View view)
        {
            tsContext = AndroidContext.GetInstance();

            etSearchText = view.FindViewById<EditText>(Resource.Id.product_search_dialog_edit_searchtext);
            btnSearch = view.FindViewById<Button>(Resource.Id.product_search_dialog_button_search);
            lvSearchResult = view.FindViewById<ListView>(Resource.Id.product_search_dialog_listview_result);
            tvSearchNoHit = view.FindViewById<TextView>(Resource.Id.product_search_dialog_label_nohit);
            cbExpiredProducts = view.FindViewById<CheckBox>(Resource.Id.product_search_dialog_checkbox);
            tvSearchNoHit.Visibility = ViewStates.Gone;
            btnSearch.Click += ButtonSearch_Click;
        }

        private void ButtonSearch_Click(object sender, EventArgs e)
        {
            // Drops the reference to any earlier search and disposes it only if it has finished. A
            // still-running task keeps going, and its continuation can still update the list.
            if (searchTask != null)
            {
                if (searchTask.IsCompleted)
                    searchTask.Dispose();
                searchTask = null;
            }
            if (etSearchText.Text.Length > 0)
            {
                Activity.RunOnUiThread(() => tvSearchNoHit.Text = string.Format("Søker..."));
                Activity.RunOnUiThread(() => tvSearchNoHit.Visibility = ViewStates.Visible);
            }
            else
            {
                // An empty query skips searching and shows an empty list with the no-hit text.
                SearchComplete(new List<SimpleProduct>());
                return;
            }
            searchTask = Search(etSearchText.Text);
            // The continuation runs on a pool thread, so SearchComplete marshals to the UI itself.
            // If the search task faults, reading t.Result rethrows inside the continuation and
            // SearchComplete is not reached.
            searchTask.ContinueWith((t) => SearchComplete(t.Result));
        }

        void SetHandlers()
        {
            lvSearchResult.ItemClick += SearchResult_ItemClick;
        }

        void SearchResult_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var searchItem = lvSearchResult.GetItemAtPosition(e.Position);
            // GetItemAtPosition returns a Java object. Cast reads its Instance property to recover
            // the SimpleProduct, giving null if it holds none.
            CurrentProduct = searchItem.Cast<SimpleProduct>();
            Dismiss();
        }

        async Task<List<SimpleProduct>> Search(string searchText)
        {
            // Both lookups run at once. WhenAll keeps argument order, so barcode hits come before
            // text hits in the merged list.
            var results = await Task.WhenAll(
                GetSearchResultFromBarcode(searchText),
                GetSearchResultFromProduct(searchText, cbExpiredProducts.Checked)
            );
            return results.SelectMany(r => r)?.ToList();
        }

        Task<List<SimpleProduct>> GetSearchResultFromBarcode(string searchText)
        {
            long lo;
            // A query counts as a barcode only if it is longer than five characters and parses as
            // a long. For example, "7038010123" triggers a lookup, but "12345" and "abc123" do
            // not. The lookup result is added even when null, and SearchComplete removes such
            // entries.
            if (searchText.Length > 5 && long.TryParse(searchText, out lo))
            {
                return Task.Run(() =>
                {
                    List<SimpleProduct> searchResult = new List<SimpleProduct>();
                    var product = tsContext.Product.GetFromBarCode(searchText);
                    searchResult.Add(product);

                    return searchResult;
                });
            }
            return Task.Run(() => new List<SimpleProduct>());
        }

        Task<List<SimpleProduct>> GetSearchResultFromProduct(string searchText, bool expiredProducts)
        {
            return Task.Run(() => tsContext.Product.GetFromSearch(searchText, cbExpiredProducts.Checked));
        }

        void SearchComplete(List<SimpleProduct> searchResult)
        {
            Activity.RunOnUiThread(() =>
            {
                // Removing an item shifts later items down, so i steps back to recheck the same
                // index. For example, [null, A] removes index 0, then A, now at index 0, is kept.
                for (int i = 0; i < searchResult.Count; i++)
                {
                    if (searchResult[i] == null)
                    {
                        searchResult.RemoveAt(i);
                        i -= 1;
                    }
                }
                SetupListViewAdapter(searchResult);
                // Checked after null removal, so a barcode lookup that found nothing still counts
                // as no hit.
                if (searchResult.Count < 1)
                {
                    tvSearchNoHit.Text = "Ingen treff";
                    tvSearchNoHit.Visibility = ViewStates.Visible;
                }
                else
                {
                    tvSearchNoHit.Visibility = ViewStates.Gone;
                }
            });


        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }

        void SetupListViewAdapter(List<SimpleProduct> searchResult)
        {
            adapter.SetDataSource(searchResult);
        }
    }

    public static class ObjectTypeHelper
    {
        /// <summary>
        /// Unwraps a managed object held by a Java wrapper by reading its public Instance property
        /// through reflection. Returns null when the runtime type has no such property or the value
        /// is not a T.
        /// </summary>
        public static T Cast<T>(this Java.Lang.Object obj) where T : class
        {
            var propInfo = obj.GetType().GetProperty("Instance");
            return propInfo == null ? null : propInfo.GetValue(obj, null) as T;
        }
    }
}
