/*
 * Turns update-check broadcasts into an AviableUpdateChecked event. The event carries true for the
 * ts.update.isAviable action, and false for every other action or when an exception occurs.
 */
using Android.App;
using Android.Content;
using no.telsavia.handterminal.Broadcast.Event;
namespace no.telsavia.handterminal.Broadcast
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    [IntentFilter(new[] { "ts.update.isAviable", "ts.update.isNotAviable" })]
    public class UpdateAviableReceiver : BroadcastReceiver
    {
        private IntentFilter filter;

        public event UpdateEventHandler AviableUpdateChecked;

        // Creates a filter for both actions on first access and reuses it afterwards, matching the
        // actions in the class attribute.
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
                if (intent.Action == "ts.update.isAviable")
                {
                    HandleResponse(true);
                }
                else
                {
                   // Every action other than the available one, including isNotAviable, ends up
                   // here.
                   HandleResponse(false);
                }
            }
            catch 
            {
                HandleResponse(false);
            }
        }

        private IntentFilter GetIntentFilter()
        {
            if (filter == null)
            {
                filter = new IntentFilter("ts.update.isAviable");
                filter.AddAction("ts.update.isNotAviable");
            }
            return filter;
        }

        private void HandleResponse(bool isUpdateAviable)
        {
            // Nothing happens when no handler is attached, because the ?. operator skips the call.
            AviableUpdateChecked?.Invoke(this, isUpdateAviable);
        }
    }
}
