/*
 * Maps transactionActions rows, each a recorded action with its action ID, its values as text, its
 * creation and upload times, an optional group and a soft-delete flag.
 */
using System;
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("transactionActions")]
    public class TransactionEntity
    {
        /// <summary>
        /// The key is not auto-incremented, so the caller supplies ID, and
        /// ITransactionRepository.GetHighestID is available for choosing one.
        /// </summary>
        [PrimaryKey]
        [Column("transaction_id")]
        public int ID
        {
            get;
            set;
        }

        [Column("created")]
        public DateTime Created
        {
            get;
            set;
        }

        [Column("actionID")]
        public string ActionID
        {
            get;
            set;
        }

        [Column("actionValues")]
        public string ActionValues
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a row can exist before any upload time is recorded.
        /// </summary>
        [Column("uploaded")]
        public DateTime? Uploaded
        {
            get;
            set;
        }

        [Column("groupID")]
        public int? GroupID
        {
            get;
            set;
        }

        [Column("deleted")]
        public bool Deleted
        {
            get;
            set;
        }
    }
}
