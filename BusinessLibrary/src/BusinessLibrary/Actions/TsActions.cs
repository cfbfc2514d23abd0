namespace BusinessLibrary.Actions
{
    public class TsActions
    {

        /// <summary>
        /// Fired when syncstatus is changed
        /// </summary>
        public const string SyncStatusChanged = "ts.Sync.Sync_Changed";
        /// <summary>
        /// Fired when sync is started
        /// </summary>
        public const string SyncStarted = "ts.Sync.Sync_Started";
        /// <summary>
        /// Fired when sync is completed
        /// </summary>
        public const string SyncCompleted = "ts.Sync.Sync_Completed";
        /// <summary>
        /// Called when update is avaible
        /// </summary>
        public const string UpdateAviable = "ts.update.isAviable";
        /// <summary>
        /// Called when update isnt avaibel
        /// </summary>
        public const string UpdateIsNotAviable = "ts.update.isNotAviable";

        public const string ExceptionOccured = "ts.error.exception";
    }
}
