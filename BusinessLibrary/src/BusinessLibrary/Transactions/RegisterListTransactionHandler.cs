/*
 * Maps the list screens' start, line and end DTOs to and from stored transactions, with one
 * override pair per kind. The generic start/end base class uses these when it inserts, updates,
 * deletes and reads a group. A missing group id reads back as 0. Line and end values are read
 * through Split, so short or empty ActionValues yield nulls.
 */
using DTOLibrary;
using DTOLibrary.StockTaking;
using TelsaVia.Handterminal.DataLayer;
using TsLibrary = no.telsavia.handterminal.TsLibrary;

namespace BusinessLibrary.Transactions {

    /// <summary>
    /// Transactions of the list screens (stock taking, checkout, purchase order, smart selection
    /// and campaign): a start, the lines and an end, bound together by the group id.
    /// Line values are "detailID;amount". The end values are "comment;startDate;endDate" for a
    /// campaign and "comment;lineCount;endDateTime" for the other lists.
    /// </summary>
    public class RegisterListTransactionHandler : StartEndTypeTransactionHandler<StartRegisteredDTO, RegisteredDTO, EndRegisteredDTO> {

        public RegisterListTransactionHandler(DBContext dbContext) : base(dbContext) {
        }

        public override StartRegisteredDTO ToDTO(Transaction transaction, StartRegisteredDTO dto) {
            dto.ID = transaction.ID;
            dto.GroupID = transaction.GroupID ?? 0;
            dto.StartDateTime = transaction.DateTime;
            return dto;
        }

        public override Transaction ToTransaction(StartRegisteredDTO dto, Transaction transaction) {
            transaction.ID = dto.ID;
            transaction.GroupID = dto.GroupID;
            transaction.DateTime = dto.StartDateTime;
            // The start date is stored both in the transaction's DateTime and as its only value,
            // while ToDTO reads it back from DateTime alone.
            AddValues(transaction, dto.StartDateTime);
            return transaction;
        }

        public override RegisteredDTO ToDTO(Transaction transaction, RegisteredDTO dto) {
            // Padding to two means a line with no values yet leaves values[0] and values[1] null
            // rather than out of range.
            string[] values = Split(transaction, 2);
            dto.ID = transaction.ID;
            dto.GroupID = transaction.GroupID ?? 0;
            dto.DetailID = ToInt(values[0]);
            dto.Amount = values[1];
            dto.IsDeleted = transaction.Deleted;
            return dto;
        }

        public override Transaction ToTransaction(RegisteredDTO dto, Transaction transaction) {
            transaction.ID = dto.ID;
            transaction.GroupID = dto.GroupID;
            transaction.Deleted = dto.IsDeleted;
            AddValues(transaction, dto.DetailID, dto.Amount);
            return transaction;
        }

        public override EndRegisteredDTO ToDTO(Transaction transaction, EndRegisteredDTO dto) {
            string[] values = Split(transaction, 3);
            dto.ID = transaction.ID;
            dto.GroupID = transaction.GroupID ?? 0;
            dto.Comment = values[0];
            // Reading picks the layout from the stored action id, while writing picks it from the
            // list type the caller passes. Both must agree for a campaign end to round-trip.
            if (transaction.ActionID == Transaction.CAMPAIGN_END_ID) {
                dto.StartDate = values[1];
                dto.EndDate = values[2];
            } else {
                dto.LineCount = ToInt(values[1]);
                // A missing third value, as on an end just inserted by EndTransaction, falls back
                // to the transaction's own DateTime.
                dto.EndDateTime = values[2] == null ? transaction.DateTime : ToDateTime(values[2]);
            }
            return dto;
        }

        public override Transaction ToTransaction(EndRegisteredDTO dto, Transaction transaction, TsLibrary.Enum.BaseListEnum baseListType) {
            transaction.ID = dto.ID;
            transaction.GroupID = dto.GroupID;
            if (baseListType == TsLibrary.Enum.BaseListEnum.Campaign) {
                AddValues(transaction, dto.Comment, dto.StartDate, dto.EndDate);
            } else {
                AddValues(transaction, dto.Comment, dto.LineCount, dto.EndDateTime);
            }
            return transaction;
        }

        /// <summary>
        /// The values of the transaction, padded with nulls to the given count. A transaction that
        /// was just created has no values yet.
        /// </summary>
        private static string[] Split(Transaction transaction, int count) {
            string[] values = new string[count];
            if (!string.IsNullOrEmpty(transaction.ActionValues)) {
                string[] parts = transaction.ActionValues.Split(';');
                // Parts beyond count are dropped. For example, "a;b;c;d" with count 3 gives a, b,
                // c, and "a" gives a, null, null.
                System.Array.Copy(parts, values, System.Math.Min(parts.Length, count));
            }
            return values;
        }
    }
}
