/*
 * Maps campaign-offer DTOs to and from transactions tagged with the campaign action id. The three
 * offer values are packed into the transaction's ActionValues, and reading splits them back on
 * ';', tolerating values that are missing.
 */
using DTOLibrary;
using DTOLibrary.Campaign;
using TelsaVia.Handterminal.DataLayer;

namespace BusinessLibrary.Transactions {

    /// <summary>
    /// A campaign offer for one product: "detailID;isPercent;newValue".
    /// </summary>
    public class CampaignTransactionHandler : TypeTransactionHandler<CampaignTransactionDTO> {

        public CampaignTransactionHandler(DBContext dbContext) : base(dbContext, Transaction.CAMPAIGN_ID) {
        }

        public override Transaction ToTransaction(CampaignTransactionDTO dto, Transaction transaction) {
            transaction.ID = dto.ID;
            transaction.ActionID = ActionID;
            AddValues(transaction, dto.DetailID, dto.IsPercent, dto.NewValue);
            return transaction;
        }

        public override CampaignTransactionDTO ToDTO(Transaction transaction, CampaignTransactionDTO dto) {
            // Null ActionValues read as an empty string, so Split returns one element and
            // values[0] always exists. Missing later fields default to false and 0.
            string[] values = (transaction.ActionValues ?? "").Split(';');
            dto.ID = transaction.ID;
            dto.DetailID = ToInt(values[0]);
            dto.IsPercent = values.Length > 1 && ToBool(values[1]);
            dto.NewValue = values.Length > 2 ? ToDecimal(values[2]) : 0m;
            return dto;
        }
    }
}
