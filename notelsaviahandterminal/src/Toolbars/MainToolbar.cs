/*
 * The screen's framework Toolbar (id toolbar) as its action bar, with an options menu of two
 * items: search, which opens ProductSearchDialog, and the sync status, which shows the last
 * status from the sync broadcasts and starts a sync when tapped. No activity handles these
 * items, so the toolbar listens to their clicks itself. The sync status and MenuEnabled can be
 * set before the menu exists; they are kept and applied when SetMenu fills it.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using no.telsavia.handterminal.BackgroundService;
using no.telsavia.handterminal.ProductSearch;

namespace no.telsavia.handterminal.Toolbars
{
    public class MainToolbar : Java.Lang.Object, IMenuItemOnMenuItemClickListener
    {
        private readonly Activity activity;
        private IMenuItem searchItem;
        private IMenuItem syncItem;
        /// <summary>
        /// Null while a sync is pending or rows are not uploaded yet, true when everything is
        /// uploaded, false on an error or when the device has no ID.
        /// </summary>
        private bool? syncStatus;
        private bool menuEnabled = true;

        public MainToolbar(Activity activity)
        {
            this.activity = activity;
        }

        /// <summary>
        /// False while the terminal is blocked: the search item is then hidden. The sync status
        /// stays, so a blocked terminal can still sync.
        /// </summary>
        public bool MenuEnabled
        {
            set
            {
                menuEnabled = value;
                UpdateSearchItem();
            }
        }

        public void SetToolbar()
        {
            activity.SetActionBar(activity.FindViewById<Toolbar>(Resource.Id.toolbar));
        }

        public bool SetMenu(IMenu menu)
        {
            activity.MenuInflater.Inflate(Resource.Menu.MainToolbarMenu, menu);

            searchItem = menu.FindItem(Resource.Id.menu_search);
            syncItem = menu.FindItem(Resource.Id.menu_syncstatus);
            searchItem.SetOnMenuItemClickListener(this);
            syncItem.SetOnMenuItemClickListener(this);

            UpdateSearchItem();
            UpdateSyncItem();
            return true;
        }

        public void SetSyncStatus(bool? ok)
        {
            syncStatus = ok;
            UpdateSyncItem();
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_search)
            {
                new ProductSearchDialog().Show(activity.FragmentManager, "ProductSearch");
                return true;
            }

            if (item.ItemId == Resource.Id.menu_syncstatus)
            {
                // A start of the running sync service brings its next sync forward.
                activity.StartService(new Intent(activity, typeof(MainSyncService)));
                Toast.MakeText(activity, "Synkronisering startet", ToastLength.Short).Show();
                return true;
            }

            return false;
        }

        private void UpdateSearchItem()
        {
            if (searchItem == null)
                return;

            searchItem.SetVisible(menuEnabled);
            searchItem.SetEnabled(menuEnabled);
        }

        private void UpdateSyncItem()
        {
            if (syncItem == null)
                return;

            if (syncStatus == null)
            {
                syncItem.SetTitle(Resource.String.sync_pending);
                syncItem.SetIcon(Resource.Drawable.sync_pending);
            }
            else if (syncStatus.Value)
            {
                syncItem.SetTitle(Resource.String.sync_ok);
                syncItem.SetIcon(Resource.Drawable.sync_ok);
            }
            else
            {
                syncItem.SetTitle(Resource.String.sync_error);
                syncItem.SetIcon(Resource.Drawable.sync_error);
            }
        }
    }
}
