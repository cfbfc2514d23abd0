using BusinessLibrary.Common;
using DTOLibrary;
using System.Collections.Generic;
using TelsaVia.Handterminal.DataLayer;

namespace BusinessLibrary.Transactions {
    /// <summary>
    /// Transaction handler class for handling a single transaction type, this can be
    /// a store transaction. Example of such a handler is the store transaction handler.
    /// </summary>
    /// <typeparam name="ActionDTO">The type of transaction</typeparam>
    public abstract class TypeTransactionHandler<ActionDTO> : TransactionHandler where ActionDTO : class, new() {

        /// <summary>
        /// Creates a basic transaction object from a DTO
        /// </summary>
        /// <param name="dto">The DTO to use as basis</param>
        /// <param name="transaction">The transaction to populate</param>
        /// <returns>A transaction created from the DTO</returns>
        public abstract Transaction ToTransaction(ActionDTO dto, Transaction transaction);

        /// <summary>
        /// Covert the DTO to the action class
        /// </summary>
        /// <param name="transaction">The transaction basic data</param>
        /// <param name="dto">The DTO to convert into</param>
        /// <returns>The converted DTO</returns>
        public abstract ActionDTO ToDTO(Transaction transaction, ActionDTO dto);

        public TypeTransactionHandler(DBContext dbContext, string actionID) : base(dbContext) {
            this.ActionID = actionID;
        }

        public string ActionID {
            get;
        }

        /// <summary>
        /// Returns all action transactions fitting the specified action id and group id
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public List<ActionDTO> GetFromGroupID(int groupID) {
            List<ActionDTO> returnList = new List<ActionDTO>();
            foreach (Transaction transaction in GetFromGroupID(this.ActionID, groupID)) {
                returnList.Add(ToDTO(transaction, new ActionDTO()));
            }
            return returnList;
        }

        public void Insert(ActionDTO actionDTO) {
            Transaction transaction = ToTransaction(actionDTO, new Transaction());
            Insert(transaction);
        }

        public void Update(ActionDTO actionDTO) {
            Transaction transaction = ToTransaction(actionDTO, new Transaction());
            Update(transaction);
        }

        public virtual void Delete(ActionDTO actionDTO) {
            Transaction transaction = ToTransaction(actionDTO, new Transaction());
            Delete(transaction);
        }
    }
}
