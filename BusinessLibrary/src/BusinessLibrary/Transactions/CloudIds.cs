using System;

namespace BusinessLibrary.Transactions
{
    /// <summary>
    /// The highest transaction id (ExternalID) the cloud already holds for this device, read at
    /// startup. IsRead is set only after a successful read.
    /// </summary>
    public static class CloudIds
    {
        public static int HighestTransactionId { get; set; }
        public static bool IsRead { get; set; }
        public static DateTime ReadAt { get; set; }
    }
}
