/*
 * Uploads the transactions returned by GetUnsyncedTransactions in a single call, tagging each with
 * this device's ID. On success every transaction is stamped with the upload time and saved. On
 * failure none are stamped, and the error text is set and logged. It returns false however many
 * rows were sent.
 */
using BusinessLibrary;
using BusinessLibrary.Common;
using DTOLibrary;
using RetailLinkWebService.Models.V6;
using System;
using System.Data;
using System.Linq;

namespace no.telsavia.handterminal.BackgroundService
{
    public class TransactionSync : BaseSync
    {
        public const string SYNCSTATUS_BOOLEAN = "TransactionStatus_IsOK";
        public const string SYNCSTATUS_ERROR_STRING = "TransactionSync_Message";

        public TransactionSync(AndroidContext context, int? deviceID)
            : base(context, deviceID, false)
        {
        }

        protected override bool Synchronize()
        {
            var transactions = context.Transactions.GetUnsyncedTransactions();
            // rowsCount is set before the empty check, so an empty run reports 0 rows.
            rowsCount = transactions.Count;
            if (transactions.Count == 0)
                return false;


            var convertedTransactions = transactions.Select(t => MapToDeviceTransaction(t, (int)deviceID)).ToArray();

            if (!CreateCloudService().UploadTransaction((int)deviceID, convertedTransactions))
            {
                ErrorMessage = "Feilet på opplasting av transaksjoner";
                TsLog.LogError("TransactionSync", ErrorMessage);
            }
            else
            {
                foreach (var trans in transactions)
                {
                    trans.Uploaded = DateTime.Now;
                    context.Transactions.Update(trans);
                }
            }

            return false;
        }


        /// <summary>
        /// The local ID is sent as ExternalID. A deleted transaction is sent with action "Slettet"
        /// in place of its own, and null ActionValues become an empty string.
        /// </summary>
        private CloudTransactionModel_V6 MapToDeviceTransaction(Transaction transaction, int deviceID)
        {
            return new CloudTransactionModel_V6()
            {
                ExternalID = transaction.ID,
                ActionID = transaction.Deleted ? "Slettet" : transaction.ActionID,
                ActionValues = transaction.ActionValues ?? "",
                DateTime = transaction.DateTime,
                DeviceID = deviceID,
                GroupID = transaction.GroupID
            };
        }
    }
}
