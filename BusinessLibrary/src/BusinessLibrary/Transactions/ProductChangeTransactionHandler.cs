/*
 * Converts product-change DTOs to and from transactions tagged with the product-change action id.
 * The group id is carried directly, while the detail, property name and new value travel in
 * ActionValues. On reading, every value comes back as a string, whatever type it was written as.
 */
using DTOLibrary;
using TelsaVia.Handterminal.DataLayer;

namespace BusinessLibrary.Transactions {

    /// <summary>
    /// A change of one product property made on the terminal: "detailID;propertyName;newValue".
    /// </summary>
    public class ProductChangeTransactionHandler : TypeTransactionHandler<ProductChangeDTO> {

        public ProductChangeTransactionHandler(DBContext dbContext) : base(dbContext, Transaction.PRODUCTCHANGE_ID) {
        }

        public override Transaction ToTransaction(ProductChangeDTO dto, Transaction transaction) {
            transaction.ID = dto.ID;
            transaction.ActionID = ActionID;
            transaction.GroupID = dto.GroupID;
            // ConvertToString knows no long, which the lookup properties arrive as.
            object newValue = dto.NewValue is long longValue ? longValue.ToString() : dto.NewValue;
            AddValues(transaction, dto.DetailID, dto.PropertyName, newValue);
            return transaction;
        }

        public override ProductChangeDTO ToDTO(Transaction transaction, ProductChangeDTO dto) {
            string[] values = (transaction.ActionValues ?? "").Split(';');
            dto.ID = transaction.ID;
            dto.GroupID = transaction.GroupID;
            dto.DetailID = ToInt(values[0]);
            // Fields missing from short or empty values become null instead of throwing. For
            // example, ActionValues "12" gives a null property name and a null new value.
            dto.PropertyName = values.Length > 1 ? values[1] : null;
            dto.NewValue = values.Length > 2 ? values[2] : null;
            return dto;
        }
    }
}
