/*
 * Receives non-exported ActionView broadcasts. When a broadcast carries the TransactionStatus_IsOK
 * extra, it notifies SyncStatusChanged subscribers and then reads that extra.
 */
using Android.App;
using Android.Content;
using static BusinessLibrary.AndroidContext;

namespace no.telsavia.handterminal.Main
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView })]
    public class MainBroadcastReceiver : BroadcastReceiver
    {
        public delegate void TickEventHandler();
        public event TickEventHandler SyncStatusChanged;

        public MainBroadcastReceiver() { }

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.HasExtra("TransactionStatus_IsOK"))
            {
                if (this.SyncStatusChanged != null)
                {
                    this.SyncStatusChanged();
                }
                // Reads the extra as an int and falls back to -1 if it is not stored as one.
                UpdateSyncStatus(intent.GetIntExtra("TransactionStatus_IsOK", -1));
            }

        }

        void UpdateSyncStatus(int percentage)
        {

        }

    }
}
