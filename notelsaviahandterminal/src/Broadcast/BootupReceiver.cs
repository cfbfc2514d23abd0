using System;
using Android.App;
using Android.Content;
using no.telsavia.handterminal.BackgroundService;

namespace no.telsavia.handterminal.Broadcast
{
    /// <summary>
    /// Class is making the background service being started by default after boot-up.
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { Intent.ActionBootCompleted })]
    public class BootupReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Start the new background service.
        /// </summary>
        /// <param name="context">Application Context</param>
        /// <param name="intent">Boot completed Intent</param>
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == Intent.ActionBootCompleted)
            {
                Intent mServiceIntent = new Intent(context, typeof(MainSyncService));
                var manager = (ActivityManager)context.GetSystemService(Context.ActivityService);
                try
                {
                    context.StartService(mServiceIntent);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
