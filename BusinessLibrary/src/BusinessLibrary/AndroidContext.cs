using Android.Content;
using BusinessLibrary.Barcodes;
using BusinessLibrary.Campaign;
using BusinessLibrary.Common;
using BusinessLibrary.Products;
using BusinessLibrary.Settings;
using BusinessLibrary.Transactions;
using BusinessLibrary.WebService;
using DTOLibrary;
using DTOLibrary.Campaign;
using DTOLibrary.StockTaking;
using System;
using System.IO;
using System.Threading;
using TelsaVia.Handterminal.DataLayer;

namespace BusinessLibrary
{
    /// <summary>
    /// The app's shared context: one database on external storage, its handlers (each built once),
    /// the product last looked up and the way to the cloud service. It works from any thread and
    /// also when the splash screen never ran, as on a start at boot.
    /// </summary>
    public sealed class AndroidContext
    {
        static readonly Lazy<AndroidContext> instance = new Lazy<AndroidContext>(() => new AndroidContext());
        static SimpleProduct currentProduct;

        static readonly AsyncLocal<bool> sendingError = new AsyncLocal<bool>();

        readonly object databaseLock = new object();
        DBContext database;
        SimpleProductHandler product;
        DeviceHandler device;
        BarcodeHandler barcodes;
        TransactionHandler transactions;
        SettingsHandler settings;
        SettingsCollection settingsCollection;
        GroupHandler groups;
        SupplierHandler supplier;
        StorageHandler storage;
        CampaignHandler campaign;
        RegisterListTransactionHandler registerList;
        ProductChangeTransactionHandler productChange;
        CampaignTransactionHandler campaignTransaction;

        private AndroidContext()
        {
        }

        public static AndroidContext GetInstance()
        {
            return instance.Value;
        }

        /// <summary>
        /// Raised on every set of CurrentProduct, the same product again included, on the
        /// setter's thread.
        /// </summary>
        public static event Action CurrentProductUpdated;

        public static SimpleProduct CurrentProduct
        {
            get { return currentProduct; }
            set
            {
                currentProduct = value;
                CurrentProductUpdated?.Invoke();
            }
        }

        public static string DatabasePath
        {
            get { return Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim).AbsolutePath, "ts_handterminal.db"); }
        }

        /// <summary>
        /// Creates or opens the database and brings it to the newest version. Errors propagate.
        /// </summary>
        public void CheckDatabase()
        {
            GetDatabase();
        }

        /// <summary>
        /// The database, opened and migrated once, on first use.
        /// </summary>
        private DBContext GetDatabase()
        {
            lock (databaseLock)
            {
                if (database == null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(DatabasePath));
                    var newDatabase = new DBContext(DatabasePath);
                    newDatabase.CheckDBUpdates();
                    database = newDatabase;
                }
                return database;
            }
        }

        private T Get<T>(ref T handler, Func<DBContext, T> create) where T : class
        {
            lock (databaseLock)
            {
                return handler ?? (handler = create(GetDatabase()));
            }
        }

        public SimpleProductHandler Product => Get(ref product, db => new SimpleProductHandler(db));
        public DeviceHandler Device => Get(ref device, db => new DeviceHandler(db));
        public BarcodeHandler Barcodes => Get(ref barcodes, db => new BarcodeHandler(db));
        public TransactionHandler Transactions => Get(ref transactions, db => new TransactionHandler(db));
        public SettingsHandler Settings => Get(ref settings, db => new SettingsHandler(db));
        public SettingsCollection SettingsCollection => Get(ref settingsCollection, db => new SettingsCollection(Settings));
        public GroupHandler Groups => Get(ref groups, db => new GroupHandler(db));
        public SupplierHandler Supplier => Get(ref supplier, db => new SupplierHandler(db));
        public StorageHandler Storage => Get(ref storage, db => new StorageHandler(db));
        public CampaignHandler Campaign => Get(ref campaign, db => new CampaignHandler(db));
        public StartEndTypeTransactionHandler<StartRegisteredDTO, RegisteredDTO, EndRegisteredDTO> RegisterList => Get(ref registerList, db => new RegisterListTransactionHandler(db));
        public TypeTransactionHandler<ProductChangeDTO> ProductChange => Get(ref productChange, db => new ProductChangeTransactionHandler(db));
        public TypeTransactionHandler<CampaignTransactionDTO> CampaignTransaction => Get(ref campaignTransaction, db => new CampaignTransactionHandler(db));

        /// <summary>
        /// The hardware id (Android ID) the device is registered with in the cloud.
        /// </summary>
        public string UniqueDeviceID
        {
            get { return new DeviceController().GetUniqueDeviceID(Android.App.Application.Context); }
        }

        /// <summary>
        /// The cloud's id of this device, stored locally; null or 0 when not registered yet.
        /// </summary>
        public int? GetDeviceID(Context context)
        {
            return Device.GetDevice()?.DeviceID;
        }

        /// <summary>
        /// A new client of the cloud service on each call.
        /// </summary>
        public TsCloudServiceClient CreateCloudService()
        {
            return new ServiceFactory().GetProductService();
        }

        /// <summary>
        /// Sends an error text to the cloud. It never throws, and it does nothing when called again
        /// from within itself: it is called from the first-chance exception hook, so every
        /// exception it meets, even one it catches, would call it again, also on the threads that
        /// carry on the call (the flag is an AsyncLocal, so it follows them). It does not wait for
        /// the reply, so a thread-pool thread that meets an exception is not held up by the send.
        /// </summary>
        public void SendError(string message)
        {
            if (sendingError.Value)
                return;

            sendingError.Value = true;
            try
            {
                int deviceID = GetDeviceID(Android.App.Application.Context) ?? 0;
                var service = CreateCloudService();
                service.SendErrorAsync(deviceID, message).ContinueWith(t => service.Abort());
            }
            catch (Exception)
            {
            }
            finally
            {
                sendingError.Value = false;
            }
        }
    }
}
