using Android.Content;
using Android.Net;
using BusinessLibrary.Common;
using DTOLibrary;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;

namespace BusinessLibrary.Transactions {

    /// <summary>
    /// Base class for handling transactions
    /// </summary>
    public class TransactionHandler {
        private readonly ITransactionRepository repository;
        private const string delimiter = ";";

        protected IFormatProvider decimalFormat = new NumberFormatInfo {
            NumberDecimalDigits = 2,
        };
        protected IFormatProvider dateFormat = new DateTimeFormatInfo {
            FullDateTimePattern = "dd.MM.yyyy HH:mm:ss",
        };

        public TransactionHandler(ITransactionRepository repository) {
            this.repository = repository;
        }

        public TransactionHandler(DBContext context) : this(context.TransactionRepository) {
        }

        protected string ConvertToString(object value) {
            if (value == null) {
                return "";
            }
            Type type = value.GetType();
            if (type == typeof(string)) {
                return value as string;
            }
            if (type == typeof(int)) {
                return ToString((int)value);
            }
            if (type == typeof(bool)) {
                return ToString((bool)value);
            }
            if (type == typeof(DateTime)) {
                return ToString((DateTime)value);
            }
            if (type == typeof(int?)) {
                return ToString((int?)value);
            }
            if (type == typeof(bool?)) {
                return ToString((bool?)value);
            }
            if (type == typeof(DateTime?)) {
                return ToString((DateTime?)value);
            }
            if (type == typeof(decimal)) {
                return ToString((decimal)value);
            }
            if (type == typeof(decimal?)) {
                return ToString((decimal?)value);
            }
            throw new Exception("Unrecognized type in convertion");
        }

        protected int ToInt(string value) {
            if (value == null) {
                return 0;
            }
            return Convert.ToInt32(value);
        }

        protected bool ToBool(string value) {
            if (value == null) {
                return false;
            }
            return value == "1";
        }

        protected decimal ToDecimal(string value) {
            if (value == null) {
                return decimal.Zero;
            }
            return decimal.Parse(value, decimalFormat);
        }

        protected string ToString(int value) {
            return value.ToString();
        }

        protected string ToString(int? value) {
            if (value.HasValue) {
                return ToString(value.Value);
            }
            return "";
        }

        protected string ToString(decimal? value) {
            if (value.HasValue) {
                return ToString(value.Value);
            }
            return "";
        }

        protected string ToString(DateTime value) {
            return value.ToString("F", dateFormat);
        }

        protected string ToString(DateTime? value) {
            if (value.HasValue) {
                return ToString(value.Value);
            }
            return "";
        }

        protected DateTime ToDateTime(string value) {
            if (value == null) {
                return DateTime.MinValue;
            }
            return DateTime.ParseExact(value, "F", dateFormat);
        }

        protected string ToString(decimal value) {
            return value.ToString(decimalFormat);
        }

        protected string ToString(bool? value) {
            if (value.HasValue) {
                return ToString(value.Value);
            }
            return "";
        }

        protected string ToString(bool value) {
            if (value == false) {
                return "0";
            }
            return "1";
        }

        protected void AddValues(Transaction transaction, params object[] values) {
            List<string> stringValues = new List<string>();
            foreach (object obj in values) {
                stringValues.Add(ConvertToString(obj));
            }
            transaction.ActionValues = String.Join(delimiter, stringValues);
        }

        protected List<Transaction> GetFromGroupID(string actionID, int groupID) {
            return this.repository.GetFromGroupID(actionID, groupID);
        }

        protected Transaction GetTransactionFromID(int transactionID) {
            return this.repository.GetFromID(transactionID);
        }

        protected Transaction GetOpenStartTransaction(string startID, string endID) {
            return repository.GetOpenStartTransaction(startID, endID);
        }
        
        /// <summary>
        /// Creates a stock taking action that has not yet been processed
        /// </summary>
        /// <param name="detailID">Id of the detail to add stock count to</param>
        /// <param name="amount">The amount to add</param>
        /// <param name="isAdded">Is the taking added to the stock list</param>
        /// <returns>The new transaction stock taking action</returns>
        public Transaction CreateStockTakingAction(int detailID, decimal amount, bool isAdded) {
            string action = string.Join(delimiter, 
                new string[] { 
                    detailID.ToString(), 
                    amount.ToString("n2"),
                    isAdded.ToString()
                });
            Transaction transaction = new Transaction {
                ActionID = "Telling",
                ActionValues = action
            };
            repository.Insert(transaction);
            return transaction;
        }

        /// <summary>
        /// Creates a queue busting action that has not been processed yet
        /// </summary>
        /// <param name="detailID">Id of the detail to create the action for</param>
        /// <param name="amount">The amounnt sold</param>
        /// <param name="groupID">The group id to store the action as</param>
        /// <param name="deleted">Shows if the action is a return action</param>
        /// <returns>The new transaction queue busting action</returns>
        public Transaction CreateQueBustingAction(int detailID, decimal amount, int groupID, bool deleted) {
            string action = string.Join(delimiter, 
                new object[] {
                    detailID.ToString(), 
                    amount.ToString("n2"),
                    deleted.ToString(),
                    0 //0 default for kasseavstemming
                });
            Transaction transaction = new Transaction {
                ActionID = "Kasse",
                ActionValues = action,
                GroupID = groupID
            };
            repository.Insert(transaction);
            return transaction;
        }

        /// <summary>
        /// Creates a purchase order action that has not been processed yet
        /// </summary>
        /// <param name="detailID">Id of the detail to create the action for</param>
        /// <param name="amount">The amounnt ordered</param>
        /// <param name="isAdded">Shows if the action is a add action</param>
        /// <returns>The new transaction purchase order action</returns>
        public Transaction CreatePurchaseOrderAction(int detailID, decimal amount, bool isAdded) {
            string action = string.Join(delimiter, 
                new string[] { 
                    detailID.ToString(), 
                    amount.ToString("n2"),
                    isAdded.ToString()
                });
            Transaction transaction = new Transaction {
                ActionID = "Bestilling",
                ActionValues = action
            };
            repository.Insert(transaction);
            return transaction;
        }

        /// <summary>
        /// Creates a print action that has not been processed yet
        /// </summary>
        /// <param name="detailID">The detail id to print a label for</param>
        /// <param name="template">The template to print from</param>
        /// <param name="toQueue">If the action should be added to the queue or not</param>
        /// <param name="amount">Amount of labels to print</param>
        /// <returns>The new print action</returns>
        public Transaction CreatePrintAction(int detailID, int template, bool toQueue, int amount) {
            string action = string.Join(delimiter, 
                new string[] { 
                    detailID.ToString(), 
                    template.ToString(),
                    amount.ToString()
                });
            Transaction transaction = new Transaction {
                ActionID = toQueue ? "UtskriftKø" : "Utskrift",
                ActionValues = action
            };
            Insert(transaction);
            return transaction;
        }

        /// <summary>
        /// Method that gets the highest group id for the provided action id. If the transactions
        /// group id is empty 0 is returned.
        /// </summary>
        /// <returns>The highest group id for the provided action id</returns>
        public int GetHighestGroupID(string startAction) {
            return repository.GetHighestGroupID(startAction);
        }

        /// <summary>
        /// Returns the amount of transactions in the system
        /// </summary>
        /// <returns>The amount of transactions found in the database</returns>
        public int Count() {
            return repository.Count();
        }

        public bool Insert(Transaction transaction) {
            transaction.ID = GetNextID();
            if (transaction.ID == -999) {
                return false;
            }
            this.repository.Insert(transaction);
            return true;
        }

        private int GetNextID() {
            int highestLocalId = repository.GetHighestID();
            if (CloudIds.IsRead && CloudIds.HighestTransactionId > highestLocalId)
                highestLocalId = CloudIds.HighestTransactionId;

            if (highestLocalId > 0)
                return highestLocalId + 1;

            AndroidContext context = AndroidContext.GetInstance();
            TsCloudServiceClient service = context.CreateCloudService();
            try {
                // Hvis ingen id'er er lest fra skyen så må vi forsøke å lese id'en igjen
                if (!IsOnline()) {
                    Android.Widget.Toast.MakeText(Android.App.Application.Context,"Får ikke kontakt med serveren. Første gangs synk krever nettverkforbindelse!", Android.Widget.ToastLength.Long).Show();
                    return -999;
                }

                int deviceID = context.Device.GetDevice()?.DeviceID ?? 0;
                if (deviceID == 0) {
                    Android.Widget.Toast.MakeText(Android.App.Application.Context, "Får ikke registrert terminalen på server. Prøv å restarte app'en og prøv igjen.", Android.Widget.ToastLength.Long).Show();
                    return -999;
                }

                highestLocalId = service.GetHighestExternalIDFromDeviceID(deviceID);
                return highestLocalId + 1;
            } catch (CommunicationException) {
                Android.Widget.Toast.MakeText(Android.App.Application.Context, "Får ikke kontakt med serveren. Første gangs synk krever nettverkforbindelse!", Android.Widget.ToastLength.Long).Show();
                return -999;
            } finally {
                service.Abort();
            }
        }

        private bool IsOnline() {
            try {
                return CrossConnectivity.Current.IsConnected;
            }
            catch(Exception) {
                return false;
            }
        }

        /// <summary>
        /// Updates the database so the existing transaction is updated
        /// </summary>
        /// <param name="transaction">The transaction to update</param>
        public void Update(Transaction transaction) {
            this.repository.Update(transaction);
        }

        /// <summary>
        /// Deletes the database so the existing transaction is deleted
        /// </summary>
        /// <param name="transaction">The transaction to delete</param>
        public void Delete(Transaction transaction) {
            this.repository.Delete(transaction);
        }

        /// <summary>
        /// Finds the list of transactions that are not uploaded yet to the cloud server.
        /// </summary>
        /// <returns>The unsynchronised transactions</returns>
        public List<Transaction> GetUnsyncedTransactions() {
            return this.repository.GetTransactionsNotUploaded();
        }

        /// <summary>
        /// The the amount of transaktions in the last que.
        /// </summary>
        /// <returns></returns>
        public int GetNumLinesLastQue() {
            return this.repository.GetNumLinesLastQue();
        }
    }
}
