/*
 * Runs the app's synchronization jobs against AndroidContext. SyncAll runs every job in turn on
 * the calling thread and reports whether any job said more data remained, while Sync runs only the
 * job of one type on a new thread; both send the sync-status broadcasts around the run. Each
 * BaseSync subclass implements Synchronize, and DoWork wraps it with the device-ID check, timing,
 * row-count logging and exception capture, so one failing job returns false without stopping the
 * rest. ShouldUpdate is the shared row-version check that subclasses use to decide whether to
 * keep paging.
 */
using BusinessLibrary;
using BusinessLibrary.Actions;
using BusinessLibrary.Common;
using BusinessLibrary.Utils;
using no.telsavia.handterminal.LogWeb;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Collections.Generic;

namespace no.telsavia.handterminal.BackgroundService
{
    public class MainSync
    {
        /// <summary>
        /// Every job runs even after one reports remaining work, in the order CreateSyncJobs lists
        /// them, and a single true is enough to make the result true.
        /// </summary>
        public bool SyncAll()
        {
			Stopwatch watch = Stopwatch.StartNew();
			TsLog.LogInfo("MainSync", "Sync start");
			SendSyncStatus(TsActions.SyncStarted, null);
			bool hasWorkLeft = false;
            var syncJobs = CreateSyncJobs();
            foreach (var syncJob in syncJobs)
            {
                if (syncJob.DoWork())
                    hasWorkLeft = true;
			}
			SendSyncStatus(TsActions.SyncCompleted, syncJobs.OfType<TransactionSync>().First().ErrorMessage);
			watch.Stop();
			TsLog.LogAction("MainSync", "SyncAll", watch.Elapsed, "Sync end (hasWorkLeft=" + hasWorkLeft + ")");
			return hasWorkLeft;
        }

        /// <summary>
        /// The job runs through Run, which logs the trigger and calls DoWork. The thread is not
        /// joined, so the caller returns at once and the result of DoWork is discarded.
        /// </summary>
        public void Sync(Type syncType)
        {
			if (!syncType.IsSubclassOf(typeof(BaseSync)))
				throw new ArgumentException("Type should be descendent of BaseSync");

            var syncJob = CreateSyncJobs().Where(s => s.GetType() == syncType).FirstOrDefault();
            var thread = new Thread(() =>
            {
                SendSyncStatus(TsActions.SyncStarted, null);
                syncJob.Run();
                SendSyncStatus(TsActions.SyncCompleted, (syncJob as TransactionSync)?.ErrorMessage);
            });
            thread.Start();
        }

        /// <summary>
        /// SyncStatusBroadCastReceiver reads these; a failed transaction upload adds its message.
        /// </summary>
        private void SendSyncStatus(string action, string transactionSyncMessage)
        {
            var intent = new Android.Content.Intent(action);
            if (transactionSyncMessage != null)
                intent.PutExtra(TransactionSync.SYNCSTATUS_ERROR_STRING, transactionSyncMessage);
            Android.App.Application.Context.SendBroadcast(intent);
        }

        /// <summary>
        /// Fresh job instances are built on each call, so jobs share no state between runs apart
        /// from AndroidContext. A missing device ID is only logged here, and each job's
        /// runIfDeviceIDIsNull decides whether it still runs.
        /// </summary>
        private List<BaseSync> CreateSyncJobs()
        {
            var context = AndroidContext.GetInstance();
            var deviceID = context.GetDeviceID(Android.App.Application.Context);

			if (deviceID == null || deviceID == 0)
				TsLog.LogInfo("MainSync", "CreateSyncJobs() is running, but deviceID not set!");

			return new List<BaseSync>
            {
				new AppSync(context, deviceID),
				new DeviceSync(context, deviceID),
                new ProductSync(context, deviceID),
                new BarcodeSync(context, deviceID),
                new TransactionSync(context, deviceID),
                new InventorySync(context, deviceID),
                new CampaignSync(context, deviceID),
            };
        }
    }

	public abstract class BaseSync
    {
        protected AndroidContext context;
        protected int? deviceID;
		protected bool runIfDeviceIDIsNull;
        /// <summary>
        /// Subclasses count fetched rows into this during Synchronize, and DoWork logs it
        /// afterwards.
        /// </summary>
        protected int rowsCount;
        /// <summary>
        /// Set when the last run failed; MainSync passes TransactionSync's to the sync-status broadcast.
        /// </summary>
        public string ErrorMessage { get; protected set; }

        protected abstract bool Synchronize();

        public BaseSync(AndroidContext context, int? deviceID, bool runIfDeviceIDIsNull)
        {
            this.context = context;
            this.deviceID = deviceID;
			this.runIfDeviceIDIsNull = runIfDeviceIDIsNull;
        }

        /// <summary>
        /// Returns false without work when the device ID is null or 0, unless the job allows that.
        /// Otherwise it returns Synchronize's "more data" result, and any exception is reported to
        /// the web log and turned into false.
        /// </summary>
        public bool DoWork()
        {
			if (!this.runIfDeviceIDIsNull && (deviceID == null || deviceID == 0))
                return false;

			rowsCount = 0; //resetter rowcount slik at vi ikke logger den også for evt. forrige sync
            try
            {
				Stopwatch stopWatch = Stopwatch.StartNew();
                var hasMoreData = this.Synchronize();
				stopWatch.Stop();
				TsLog.LogAction(GetType().Name, null, stopWatch.Elapsed, "Hentet " + rowsCount + " rader");
				return hasMoreData;
			}
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                ExceptionLog.Instance().SendToWebLog(new ErrorMessageArgs(new ProgramInfo(), e, string.Format("Unhandled exception i {0}.DoWork()", GetType().Name)));
				TsLog.LogError(GetType().Name, e);
                return false;
            }
		}

		//brukes for å trigge synk med "access from outside"
		public void Run()
        {
			TsLog.LogAction(GetType().Name, "Run()", default(TimeSpan), "Synk trigget fra Fragment");

			this.DoWork();
        }

        /// <summary>
        /// Checks run in order: a null new value stops paging and reports an error only if rows
        /// were counted; a value equal to a one-byte zero array stops it; a value lower than the
        /// previous one stops it. Only a value that passes all three returns true.
        /// </summary>
        protected bool ShouldUpdate(byte[] newLastRowversion, byte[] previousLastRowversion)
        {
            // No rows returned means we're at the end
            if (newLastRowversion == null)
            {
				if (rowsCount > 0) //skal alltid være null hvis den blir listet opp til 0 rader, legger derfor til rad≥0
				{
                    TsLog.LogAction(GetType().Name, "ShouldUpdate", default(TimeSpan), "LastRowversion-ShouldUpdate=false fordi newLastRowversion=null, men rowcount er " + rowsCount);
					context.SendError(GetType().Name + ".ShouldUpdate returner false fordi newLastRowversion=null, men rowcount er " + rowsCount);
                }
                return false;
            }

            //den siste linjen vi henter tilbake, har alltid rowsVersion = 0, så denne skjekken vil alltid slå ut (som det skal også være)
            if (new ByteArrayUtils().Compare(newLastRowversion, new byte[1]) == 0) //bruker compare fra ByteArrayUtils, da vi må gå via array<int> for å gjøre sammenligningen
            {
                TsLog.LogAction(GetType().Name, "ShouldUpdate", default(TimeSpan), "LastRowversion-ShouldUpdate=false fordi newLastRowversion er tom: " + ByteArrayUtils.GetHex(newLastRowversion));
                context.SendError(GetType().Name + ".ShouldUpdate returner false fordi newLastRowversion er tom: " + ByteArrayUtils.GetHex(newLastRowversion));
                return false;
            }

            if (new ByteArrayUtils().Compare(newLastRowversion, previousLastRowversion) < 0)
            {
                TsLog.LogAction(GetType().Name, "ShouldUpdate", default(TimeSpan), "LastRowversion-ShouldUpdate=false fordi newLastRowversion (" + ByteArrayUtils.GetHex(newLastRowversion) + ") er mindre enn previousLastRowversion (" + ByteArrayUtils.GetHex(previousLastRowversion) + ")");
                context.SendError(GetType().Name + ".ShouldUpdate returner false fordi newLastRowversion (" + ByteArrayUtils.GetHex(newLastRowversion) + ") er mindre enn previousLastRowversion (" + ByteArrayUtils.GetHex(previousLastRowversion) + ")");
                return false;
            }

            // Length mismatches are only logged and reported; they do not change the true result.
            if(newLastRowversion.Length != 8)
            {
                TsLog.LogAction(GetType().Name, "ShouldUpdate", default(TimeSpan), "LastRowversion-ShouldUpdate newLastRowversion er ikke byte[8]: " + ByteArrayUtils.GetHex(newLastRowversion));
                context.SendError(GetType().Name + ".ShouldUpdate LastRowversion-ShouldUpdate newLastRowversion er ikke byte[8]: " + ByteArrayUtils.GetHex(newLastRowversion));
            }

            if(previousLastRowversion != null && previousLastRowversion.Length != 8)
            {
                TsLog.LogAction(GetType().Name, "ShouldUpdate", default(TimeSpan), "LastRowversion-ShouldUpdate previousLastRowversion er ikke byte[8]: " + ByteArrayUtils.GetHex(previousLastRowversion));
                context.SendError(GetType().Name + ".ShouldUpdate LastRowversion-ShouldUpdate previousLastRowversion er ikke byte[8]: " + ByteArrayUtils.GetHex(previousLastRowversion));
            }

            return true;
        }

        /// <summary>
        /// Each call asks the shared context for a new cloud client.
        /// </summary>
        protected TsCloudServiceClient CreateCloudService()
        {
            return this.context.CreateCloudService();
        }
    }
}
