/*
 * Drives a scan-and-count screen that subclasses reuse for counting and campaign lists. On create
 * it resumes the open transaction or starts a new one through the abstract hooks, and loads that
 * transaction's non-deleted lines into the history adapter. A scan sets the shared
 * AndroidContext.CurrentProduct, and the CurrentProductUpdated handler then shows the product and
 * appends a line with the amount typed on the hardware keypad. Every start, insert or delete is
 * written through context.RegisterList and then followed by a TransactionSync run on a new thread.
 * The history is kept as JSON in the saved-state bundle, and EventSubscribed keeps the product
 * handler attached at most once across create, resume and pause.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Media;
using Android.Runtime;
using Android.Views.InputMethods;
using Android.Views;
using Android.Widget;
using BusinessLibrary;
using BusinessLibrary.Common;
using BusinessLibrary.Events;
using BusinessLibrary.Transactions;
using DTOLibrary.StockTaking;
using no.telsavia.handterminal.Adapters;
using no.telsavia.handterminal.BackgroundService;
using no.telsavia.handterminal.Broadcast;
using no.telsavia.handterminal.Dialogs;
using no.telsavia.handterminal.Toolbars;
using DTOLibrary;
using no.telsavia.handterminal.TsLibrary.Enum;
using Newtonsoft.Json;
using RetailLinkWebService.Models.V6;

namespace no.telsavia.handterminal.BaseActivity
{
    /// <summary>
    /// Subclasses supply the transaction hooks and set BaseListType and CurrentOffer; the
    /// View.IOnKeyListener part lets Enter on the list open the comment dialog.
    /// </summary>
    public abstract class ActivityBaseList : ActivityBase, View.IOnKeyListener
    {
        private TextView productName;
        private TextView productPrice;
        private TextView productNo;
        /// <summary>
        /// Bundle key that OnSaveInstanceState writes the JSON history under and SetInitialValues
        /// reads back.
        /// </summary>
        private const string SOURCE = "datasource";
        /// <summary>
        /// Adapter behind the list view and the only in-memory copy of the shown lines; it is
        /// rebuilt from the bundle or filled from the database.
        /// </summary>
        private HistoryAdapter source;
        private SimpleProduct currentProduct;
        private TextView lblAmount;
        private ListView listView;
        private MainToolbar toolbar;
        private SyncStatusBroadCastReceiver syncStatusReceiver;
        /// <summary>
        /// OnCreate, OnResume, OnPause and the failed-start path all check and flip this flag, so
        /// CurrentProductUpdated is never added twice.
        /// </summary>
        protected bool EventSubscribed { get; set; }

        protected BaseListEnum BaseListType { get; set; }
        protected string CurrentOffer { get; set; }
        /// <summary>
        /// Null until SyncStartTransaction finds or creates a transaction, so GroupID must not be
        /// read before then.
        /// </summary>
        private StartRegisteredDTO startDTO;
        private AndroidContext context;
        /// <summary>
        /// True when the next typed digit should replace the shown amount instead of being appended
        /// to it.
        /// </summary>
        private bool amountReset;
        /// <summary>
        /// Set when no transaction could be started and the activity has already called Finish.
        /// </summary>
        private bool terminateActivity;
        private TextView productSupplierInfo;
        private string buttonText;
        /// <summary>
        /// startID tags the write of the start record, and actionID tags each line insert or soft
        /// delete in RegisterList.
        /// </summary>
        private string startID;
        private string actionID;
        private string endID;

        /// <summary>
        /// Returns 0 before the adapter exists, so it can be read at any point in the lifecycle.
        /// </summary>
        protected int LineCount
        {
            get
            {
                return source != null ? source.Count : 0;
            }
        }

        protected int GroupID
        {
            get
            {
                return startDTO.GroupID;
            }
        }
        /// <summary>
        /// buttonText becomes the label of the submit button in InitDesign.
        /// </summary>
        public ActivityBaseList(string buttonText, string startID, string actionID, string endID)
        {
            this.buttonText = buttonText;
            this.startID = startID;
            this.actionID = actionID;
            this.endID = endID;
        }

        /// <summary>
        /// The order matters: the layout must be set before views are looked up, lblAmount must
        /// exist before SetInitialValues writes to it, and context must be assigned before
        /// SyncStartTransaction uses it.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            InitDesign();
            AssignVariables();
            SetInitialValues(bundle);
            SetCustomToolbar();
            context = AndroidContext.GetInstance();

            currentProduct = AndroidContext.CurrentProduct;
            UpdateProductInfo(currentProduct);
            SyncStartTransaction();
            if (terminateActivity) return;

            if (!EventSubscribed)
            {
                AndroidContext.CurrentProductUpdated += CurrentProductUpdated;
                EventSubscribed = true;
            }

            // The keyboard stays hidden because the amount comes from hardware keys handled in
            // OnKeyDown.
            Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
        }

        /// <summary>
        /// Storage hooks for a subclass: the highest local group ID, the same value from the cloud,
        /// the open start record, and the creation of a new start record for a given group ID.
        /// </summary>
        protected abstract int GetHighestGroupID();
        protected abstract int GetHighestGroupIDFromCloud();
        protected abstract StartRegisteredDTO GetOpenTransaction();
        protected abstract StartRegisteredDTO StartNewTransaction(int highestGroupID);

        protected abstract List<RegisteredDTO> GetFromGroupID(int groupID);
        protected abstract EndRegisteredDTO EndTransaction(int groupID);

        /// <summary>
        /// Runs on every change of the shared current product and adds a line each time, so any
        /// other code that sets CurrentProduct while subscribed also adds a line.
        /// </summary>
        private void CurrentProductUpdated()
        {
            currentProduct = AndroidContext.CurrentProduct;
            UpdateProductInfo(currentProduct);
            AddToList();
        }

        /// <summary>
        /// Mirrors OnPause by reattaching the product handler and the sync-status receiver, so
        /// lines are only added while this screen is in front.
        /// </summary>
        protected override void OnResume()
        {
            if (!EventSubscribed)
            {
                AndroidContext.CurrentProductUpdated += CurrentProductUpdated;
                EventSubscribed = true;
            }

            RegisterReceiver(syncStatusReceiver, syncStatusReceiver.Filter);
            base.OnResume();
        }

        protected override void OnPause()
        {
            if (EventSubscribed)
            {
                AndroidContext.CurrentProductUpdated -= CurrentProductUpdated;
                EventSubscribed = false;
            }
            base.OnPause();
            UnregisterReceiver(syncStatusReceiver);
        }
        /// <summary>
        /// An open transaction is reused and its lines are reloaded; otherwise a new one is
        /// started. For example, a local highest group ID of 12 calls StartNewTransaction(12),
        /// while a local value of 0 asks the cloud instead.
        /// </summary>
        private void SyncStartTransaction()
        {
            if (context.Transactions.Count() > 0)//Brukes for å teste om det finnes noen data i tabellen. Snurt å late som om det 
                                                 //bare er en åpen transaksjon vi leter etter
            {
                startDTO = GetOpenTransaction();
            }

            List<RegisteredDTO> registered = new List<RegisteredDTO>();

            if (startDTO == null)
            {
                int highestGroupID = GetHighestGroupID();

                int groupIDToSearch = highestGroupID > 0 ? highestGroupID : GetHighestGroupIDFromCloud();

                // Any group ID other than -999 starts a transaction; with -999, startDTO stays
                // null and the branch below closes the activity.
                if (groupIDToSearch != -999)
                {
                    startDTO = StartNewTransaction(groupIDToSearch);
                }

                // With no transaction, lines could not be given a GroupID, so the handler is
                // detached and the activity finishes.
                if (startDTO == null)
                {
                    if (EventSubscribed)
                    {
                        AndroidContext.CurrentProductUpdated -= CurrentProductUpdated;
                        EventSubscribed = false;
                    }
                    UnregisterReceiver(syncStatusReceiver);
                    Finish();
                    terminateActivity = true;
                    return;
                }

                // The start time is stamped on the device, saved under startID, and then synced.
                startDTO.StartDateTime = DateTime.Now;
                context.RegisterList.Update(startDTO, startID);
                RunTransactionService();
            }
            else if (source.Count == 0)
            {
                // Resuming reads the saved lines of the open group through the subclass hook,
                // unless the history was already restored from the bundle.
                registered = GetFromGroupID(GroupID);
            }

            // Soft-deleted lines are skipped so the history matches what is still counted; product
            // names come from the DetailID, and the product number is left empty.
            foreach (var line in registered)
            {
                if (!line.IsDeleted)
                {
                    int detailID = line.DetailID;
                    var product = context.Product.GetFromDetailID(detailID);
                    string productNumber = "";
                    AddHistory(new HistoryDTO
                    {
                        ID = line.ID,
                        ProductID = detailID,
                        ProductNo = productNumber,
                        ProductName = product.Name,
                        Amount = line.Amount,
                        DateTime = DateTime.Now
                    });
                }
            }
            RunTransactionService();
        }

        /// <summary>
        /// Empty by default; subclasses override this to act when the campaign completion dialog
        /// closes.
        /// </summary>
        protected virtual void CampaignActivity_Close(string campaignName, string startDate, string endDate)
        {
        }
        /// <summary>
        /// Empty by default; subclasses override this to act when the comment dialog is dismissed.
        /// </summary>
        protected virtual void Activity_Close(string comment, bool confirmed)
        {
        }

        /// <summary>
        /// Returns null for null input; a missing cloud GroupID becomes 0 through
        /// GetValueOrDefault.
        /// </summary>
        private StartRegisteredDTO MapToDTO(CloudTransactionModel_V6 cloudModel)
        {
            if (cloudModel == null)
                return null;

            return new StartRegisteredDTO
            {
                ID = cloudModel.ID,
                GroupID = cloudModel.GroupID.GetValueOrDefault()
            };
        }

        /// <summary>
        /// The broadcast can arrive off the UI thread, so the toolbar is updated through
        /// RunOnUiThread.
        /// </summary>
        private void SyncStatusReceiver_SyncStatusChanged(object sender, bool? statusOk)
        {
            RunOnUiThread(() => { toolbar.SetSyncStatus(statusOk); });
        }

        /// <summary>
        /// The toolbar menu wins when MainToolbar accepts it; otherwise the default menu handling
        /// applies.
        /// </summary>
        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            if (toolbar.SetMenu(menu))
                return true;

            return base.OnCreateOptionsMenu(menu);
        }

        private void SetCustomToolbar()
        {
            toolbar = new MainToolbar(this);
            toolbar.SetToolbar();

            ActionBar.SetTitle(Resource.String.ActivityBaseListTitle);

            ActionBar.Subtitle = AndroidContext.GetInstance().Settings.StoreName;
            ActionBar.SetDisplayHomeAsUpEnabled(false);
            ActionBar.SetHomeButtonEnabled(true);
        }

        private void InitDesign()
        {
            SetContentView(Resource.Layout.ActivityBaseList);
            var btnSubmitOrder = FindViewById<Button>(Resource.Id.btnSubmitOrder);
            btnSubmitOrder.Text = buttonText;

        }

        /// <summary>
        /// The sync-status receiver is registered here as well as in OnResume. amountReset starts
        /// true so that the first digit replaces the default "1".
        /// </summary>
        private void AssignVariables()
        {
            syncStatusReceiver = new SyncStatusBroadCastReceiver();
            syncStatusReceiver.SyncStatusChanged += SyncStatusReceiver_SyncStatusChanged;
            RegisterReceiver(syncStatusReceiver, syncStatusReceiver.Filter);

            productName = FindViewById<TextView>(Resource.Id.productName);
            productPrice = FindViewById<TextView>(Resource.Id.productPrice);
            productNo = FindViewById<TextView>(Resource.Id.productNo);
            productSupplierInfo = FindViewById<TextView>(Resource.Id.productSupplierInfo);
            listView = FindViewById<ListView>(Resource.Id.listView);
            listView.SetOnKeyListener(this);
            var btnSubmitOrder = FindViewById<Button>(Resource.Id.btnSubmitOrder);
            btnSubmitOrder.Click += BtnSubmitOrder_Click;
            lblAmount = FindViewById<TextView>(Resource.Id.lblAmount);

            amountReset = true;
        }

        /// <summary>
        /// Campaign lists open a dialog that cannot be cancelled, and other lists open a comment
        /// dialog; both route their close to the virtual hooks above.
        /// </summary>
        private void BtnSubmitOrder_Click(object sender, EventArgs e)
        {
            if (BaseListType == BaseListEnum.CampaignActivity)
            {
                CompleteCampaignFragment dialog = new CompleteCampaignFragment();
                dialog.Cancelable = false;
                dialog.Show(FragmentManager, "cf");
                dialog.CompleteCampaignFragmentClosed += CampaignActivity_Close;

            }
            else
            {
                InputDialogFragment f = new InputDialogFragment("Kommentar", "Legg inn referansetekst");
                f.Show(FragmentManager, "idf");
                f.DialogDismissed += Activity_Close;
            }
        }

        /// <summary>
        /// While CurrentOffer is "----", scans are refused. An unknown barcode plays a sound, shows
        /// a message and restores the previous product. A known barcode becomes the shared current
        /// product.
        /// </summary>
        protected override void OnBarcodeScanned(BarcodeScannedEventHandler barcodeEvent)
        {
            base.OnBarcodeScanned(barcodeEvent);

            if (CurrentOffer == "----")
            {
                Toast.MakeText(this, "Du må sette et tilbud først", ToastLength.Long).Show();
                return;
            }

            AndroidContext context = AndroidContext.GetInstance();
            currentProduct = context.Product.GetFromBarCode(barcodeEvent.BarCode);

            if (currentProduct == null)
            {
                MediaPlayer player = MediaPlayer.Create(this, Resource.Raw.BarcodeNotFound);
                player.Completion += (s, a) => player.Release();
                player.Start();
                new CustomMessageDialog(this, AndroidContext.GetInstance(), barcodeEvent.BarCode).Show(FragmentManager, "Message Dialog");
                // The previous shared product is restored so that later adds still use the last
                // valid scan.
                currentProduct = AndroidContext.CurrentProduct;
                return;
            }

            // The line itself is added by the CurrentProductUpdated handler; Menu_MenuItemClick
            // unsubscribes around the same assignment to avoid that.
            AndroidContext.CurrentProduct = currentProduct;
        }

        /// <summary>
        /// History that cannot be deserialized is dropped and replaced by an empty adapter, so a
        /// bad bundle never stops the screen from opening.
        /// </summary>
        private void SetInitialValues(Android.OS.Bundle bundle)
        {
            if (bundle != null)
            {
                var data = bundle.GetString(SOURCE);
                if (data != null)
                {
                    try
                    {
                        source = new HistoryAdapter(this, JsonConvert.DeserializeObject<List<HistoryDTO>>(data));
                    }
                    catch
                    {
                        source = null;
                    }
                }
            }

            if (source == null)
                source = new HistoryAdapter(this);

            var listView = FindViewById<ListView>(Resource.Id.listView);
            listView.Adapter = source;
            listView.ItemClick += ListView_ItemClick;

            lblAmount.Text = "1";
        }

        /// <summary>
        /// The clicked position is mapped to the adapter's item id, and that id is used to fetch
        /// the HistoryDTO for the popup menu.
        /// </summary>
        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            long id = source.GetItemId(e.Position);
            var history = source.Get((int)id);
            View_Click(history, e.View);
        }

        /// <summary>
        /// Characters 48–57 are the ASCII digits. A digit that would push the value above 999999 is
        /// ignored, so "99999" followed by 9 gives 999999 but "999999" followed by 1 is refused.
        /// With "1" shown after a reset, pressing 5 gives "5", and pressing 3 then gives "53".
        /// Character 46 adds one decimal point, and Del restores "1".
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (e.UnicodeChar > 47 && e.UnicodeChar < 58)
            {
                if (decimal.Parse(lblAmount.Text + e.DisplayLabel, CultureInfo.InvariantCulture) > 999999)
                    return true;

                if (amountReset)
                {
                    lblAmount.Text = (e.DisplayLabel).ToString();
                    amountReset = false;
                    return true;
                }

                lblAmount.Text += (e.DisplayLabel).ToString();
                return true;
            }
            else if (e.UnicodeChar == 46 && !lblAmount.Text.Contains(".")) // Hindrer mer enn ett komma i tallet
            {
                lblAmount.Text += ".";
                return true;
            }
            else if (e.KeyCode == Keycode.Del)
            {
                lblAmount.Text = "1";
                amountReset = true;
                return true;
            }

            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// Campaign lines store the offer text unparsed. Other lines need text that parses as a
        /// decimal, and an unparsable amount throws instead of being skipped.
        /// </summary>
        private void AddToList()
        {
            if (lblAmount == null)
                throw new Exception("Finner ikke ''Antall'' komponenten");

            if (currentProduct == null)
            {
                Toast.MakeText(this, "Du må skanne ett produkt først", ToastLength.Long).Show();
                return;
            }

            if (BaseListType == BaseListEnum.CampaignActivity)
            {
                AddCampaignLineToHistory();
                return;
            }

            if (String.IsNullOrWhiteSpace(lblAmount.Text))
            {
                Toast.MakeText(this, "Legger ikke til telling da antall er 0", ToastLength.Short).Show();
                return;
            }

            decimal amount;

            if (decimal.TryParse(lblAmount.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount))
            {
                RegisteredDTO line = new RegisteredDTO();
                line.GroupID = GroupID;
                line.DetailID = currentProduct.DetailID;
                line.Amount = amount.ToString();
                line.IsDeleted = false;

                // The local row ID returned by Insert is kept in the history entry, so
                // DeleteHistory can find the row later.
                int lineID = context.RegisterList.Insert(line, actionID);
                AddHistory(new HistoryDTO { ID = lineID, ProductID = currentProduct.DetailID, ProductNo = currentProduct.ProductNo, ProductName = currentProduct.Name, Amount = amount.ToString(), DateTime = DateTime.Now });
                RunTransactionService();

                // The amount goes back to "1" so that each scan defaults to a single unit.
                lblAmount.Text = "1";
                amountReset = true;
            }
            else
                throw new Exception("Klarer ikke å konvertere innholdet i antall til desimal");
        }

        /// <summary>
        /// Refuses an empty offer or "----". The offer is kept, so the same offer text is reused
        /// for the next scanned product; the keypad amount is not used here.
        /// </summary>
        private void AddCampaignLineToHistory()
        {
            if (string.IsNullOrWhiteSpace(CurrentOffer) || CurrentOffer == "----")
            {
                Toast.MakeText(this, "Må legge inn et tilbud før kampanjelinje kan bli lagt til", ToastLength.Short).Show();
                return;
            }

            RegisteredDTO line = new RegisteredDTO();
            line.GroupID = GroupID;
            line.DetailID = currentProduct.DetailID;
            line.Amount = CurrentOffer;
            line.IsDeleted = false;

            int lineID = context.RegisterList.Insert(line, actionID);
            AddHistory(new HistoryDTO { ID = lineID, ProductID = currentProduct.DetailID, ProductNo = currentProduct.ProductNo, ProductName = currentProduct.Name, Amount = CurrentOffer, DateTime = DateTime.Now });
            RunTransactionService();
        }

        /// <summary>
        /// Each call builds a new MainSync and runs only TransactionSync on its own thread, so fast
        /// repeated adds can overlap sync runs.
        /// </summary>
        protected void RunTransactionService()
        {
            new MainSync().Sync(typeof(TransactionSync));
        }

        /// <summary>
        /// The lambda captures the clicked history entry, so the menu handler knows which line it
        /// acts on.
        /// </summary>
        private void View_Click(HistoryDTO history, Android.Views.View view)
        {
            Android.Widget.PopupMenu menu = new Android.Widget.PopupMenu(this, view);
            menu.Inflate(Resource.Menu.ActivityHistoryMenu);
            menu.MenuItemClick += (sender, e) => Menu_MenuItemClick(sender, e, history);
            menu.DismissEvent += Menu_DismissEvent;
            menu.Show();
        }

        private void Menu_DismissEvent(object sender, Android.Widget.PopupMenu.DismissEventArgs e)
        {
            System.Console.WriteLine("Menu dismissed");
        }

        private void Menu_MenuItemClick(object sender, Android.Widget.PopupMenu.MenuItemClickEventArgs e, HistoryDTO history)
        {
            if (e.Item.ItemId == Resource.Id.menuHistoryShow)
            {
                currentProduct = context.Product.GetFromDetailID(history.ProductID);
                // The handler is detached while the shared product is set, so that showing an old
                // line does not add a new one.
                AndroidContext.CurrentProductUpdated -= CurrentProductUpdated;
                AndroidContext.CurrentProduct = currentProduct;
                AndroidContext.CurrentProductUpdated += CurrentProductUpdated;
                UpdateProductInfo(currentProduct);
            }

            // Deletion only happens through the Yes button of the confirmation dialog.
            if (e.Item.ItemId == Resource.Id.menuHistoryDelete)
            {
                Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(this);
                dialog.SetTitle("Bekreft sletting");
                dialog.SetMessage($"Er du sikker på at du vil slette:\n{history.ProductName}\n\nantall: {history.Amount}?");
                dialog.SetPositiveButton("Ja", (s, args) => { DeleteHistory(history); });
                dialog.SetNegativeButton("Nei", (s, args) => { return; });
                dialog.Create();
                dialog.Show();
            }
        }

        /// <summary>
        /// The line is removed from the list first, then marked IsDeleted under actionID rather
        /// than removed from the table, so a reload skips it while sync still sees the change.
        /// </summary>
        private void DeleteHistory(HistoryDTO history)
        {
            // Slett synkront
            source.Remove(history);
            source.NotifyDataSetChanged();

            RegisteredDTO line = context.RegisterList.GetFromID(history.ID);
            line.IsDeleted = true;
            context.RegisterList.Update(line, actionID);
            RunTransactionService();
            UpdateHistoryCountInfo();
        }



        /// <summary>
        /// Every add refreshes both the list and the line-count label.
        /// </summary>
        private void AddHistory(HistoryDTO history)
        {
            source.Add(history);
            source.NotifyDataSetChanged();
            UpdateHistoryCountInfo();
        }

        /// <summary>
        /// Tolerates null and then clears every field. A price of 49.5 shows as "49.50", and
        /// supplier text reads "SupplierName / SupplierProductNo", dropping the slash part when
        /// there is no supplier product number.
        /// </summary>
        private void UpdateProductInfo(SimpleProduct product)
        {
            currentProduct = product;

            productName.Text = currentProduct?.Name;
            productNo.Text = currentProduct?.ProductNo;
            productPrice.Text = currentProduct != null ? currentProduct.SalesPrice.ToString("F2") : String.Empty;

            string supplierInfo = currentProduct?.SupplierName ?? "";
            if (!string.IsNullOrEmpty(currentProduct?.SupplierProductNo))
            {
                supplierInfo += " / " + currentProduct.SupplierProductNo;
            }
            productSupplierInfo.Text = supplierInfo;
        }

        private void UpdateHistoryCountInfo()
        {
            TextView txtHistoryCount = FindViewById<TextView>(Resource.Id.txtHistoryCount);

            txtHistoryCount.Text = string.Format("({0} linjer)", source.Count);
        }

        /// <summary>
        /// The whole adapter content is saved as JSON under SOURCE, which SetInitialValues reads
        /// back after rotation.
        /// </summary>
        protected override void OnSaveInstanceState(Android.OS.Bundle outState)
        {
            var data = JsonConvert.SerializeObject(source.GetAll());
            outState.PutString(SOURCE, data);
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Only Enter on key-down opens the comment dialog and consumes the key; every other key
        /// returns false, so the activity's OnKeyDown can still handle digits.
        /// </summary>
        public bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            InputDialogFragment f = new InputDialogFragment("Kommentar", "Legg inn referansetekst til telling");
            if (e.Action == KeyEventActions.Down && keyCode == Keycode.Enter)
            {
                f.Show(FragmentManager, "idf");
                f.DialogDismissed += Activity_Close;
                return true;
            }
            return false;
        }
    }
}
