/*
 * Event delegates for sync status, which may be null, and for update availability.
 */
using Android.OS;

namespace no.telsavia.handterminal.Broadcast.Event
{
    public delegate void SyncstatusEventhandler(object sender, bool? statusOk);
    public delegate void UpdateEventHandler(object sender, bool isUpdateAviable);
}
