/*
 * Turns sync broadcasts into a three-state SyncStatusChanged event. It reports null when a sync
 * has just started or transactions are still unsynced. It reports true when the device has an ID,
 * no transactions are unsynced and the broadcast carries no message. It reports false in every
 * other case, including any exception. The shared AndroidContext is fetched on first use and kept
 * for later broadcasts.
 */
using Android.App;
using Android.Content;
using BusinessLibrary;
using no.telsavia.handterminal.Broadcast.Event;

namespace no.telsavia.handterminal.Broadcast
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { "ts.Sync.Sync_Completed", "ts.Sync.Sync_Started", "ts.Sync.Sync_Changed" })]

    public class SyncStatusBroadCastReceiver : BroadcastReceiver
    {
        private AndroidContext androidContext;
        private int? deviceID;
        public event SyncstatusEventhandler SyncStatusChanged;
        private int unsyncedTransactions;
        private IntentFilter filter;

        // Builds the IntentFilter once and returns the same instance afterwards, with the same
        // three actions the class attribute declares.
        public IntentFilter Filter
        {
            get
            {
                return GetIntentFilter();
            }
        }


        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                if (intent.Action == "ts.Sync.Sync_Started")
                {
                    HandleResponse(null);
                }
                else
                {
                    //Get the list of unsynced transactions and get device.
                    //Send back true if no unsynced transactions.
                    if (androidContext == null)
                    {
                        androidContext = AndroidContext.GetInstance();
                    }

                    // Every broadcast other than a start re-reads the device, so a device ID that
                    // appears later is picked up.
                    deviceID = androidContext.Device.GetDevice().DeviceID;
                    if (!deviceID.HasValue)
                    {
                        HandleResponse(false);
                        return;
                    }
                    unsyncedTransactions = androidContext.Transactions.GetUnsyncedTransactions().Count;

                    if (unsyncedTransactions > 0)
                    {
                        HandleResponse(null);
                    }
                    else if (intent.HasExtra("TransactionSync_Message"))
                    {
                        string message = intent.GetStringExtra("TransactionSync_Message");
                        HandleResponse(false);
                    }
                    else
                    {
                        HandleResponse(true);
                    }
                }
            }
            catch
            {
                // Any exception is reported as false, so listeners still get an answer.
                HandleResponse(false);
            }
        }

        private IntentFilter GetIntentFilter()
        {
            if(filter == null)
            {
                filter = new IntentFilter("ts.Sync.Sync_Completed");
                filter.AddAction("ts.Sync.Sync_Started");
                filter.AddAction("ts.Sync.Sync_Changed");
            }
            return filter;
        }

        private void HandleResponse(bool? isOk)
        {
            SyncStatusChanged?.Invoke(this, isOk);
        }
    }
}
