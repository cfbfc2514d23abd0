using BusinessLibrary.Common;
using DTOLibrary;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using TelsaVia.Handterminal.DataLayer;
using TsLibrary = no.telsavia.handterminal.TsLibrary;

namespace BusinessLibrary.Transactions {

    /// <summary>
    /// Transaction handler class for transactions that have three different types, a start, an
    /// action and an end. Examples are the transactions handling storage, packet and selling.
    /// </summary>
    /// <typeparam name="StartDTO">The start type dto</typeparam>
    /// <typeparam name="ActionDTO">The action type dto</typeparam>
    /// <typeparam name="EndDTO">The end type dto</typeparam>
    public abstract class StartEndTypeTransactionHandler<StartDTO, ActionDTO, EndDTO> : TransactionHandler where StartDTO : class, new() where ActionDTO : class, new() where EndDTO : class, new() {

        public StartEndTypeTransactionHandler(DBContext dbContext) : base(dbContext) {
        }

        public string StartID {
            get;
        }

        public string EndID {
            get;
        }
        public string ActionID {
            get;
        }

        /// <summary>
        /// Covert the DTO to the action class
        /// </summary>
        /// <param name="transaction">The transaction basic data</param>
        /// <param name="dto">The DTO to convert into</param>
        /// <returns>The converted DTO</returns>
        public abstract StartDTO ToDTO(Transaction transaction, StartDTO dto);
        
        /// <summary>
        /// Creates a basic transaction object from a DTO
        /// </summary>
        /// <param name="dto">The DTO to use as basis</param>
        /// <param name="transaction">The transaction to populate</param>
        /// <returns>A transaction created from the DTO</returns>
        public abstract Transaction ToTransaction(StartDTO dto, Transaction transaction);

        /// <summary>
        /// Covert the DTO to the action class
        /// </summary>
        /// <param name="transaction">The transaction basic data</param>
        /// <param name="dto">The DTO to convert into</param>
        /// <returns>The converted DTO</returns>
        public abstract ActionDTO ToDTO(Transaction transaction, ActionDTO dto);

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
        public abstract EndDTO ToDTO(Transaction transaction, EndDTO dto);

        /// <summary>
        /// Creates a basic transaction object from a DTO
        /// </summary>
        /// <param name="dto">The DTO to use as basis</param>
        /// <param name="transaction">The transaction to populate</param>
        /// <returns>A transaction created from the DTO</returns>
        public abstract Transaction ToTransaction(EndDTO dto, Transaction transaction, TsLibrary.Enum.BaseListEnum baseListType);

        /// <summary>
        /// Returns all action transactions fitting the specified action id and group id
        /// </summary>
        /// <param name="actionID"></param>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public List<ActionDTO> GetFromGroupId(string actionID, int groupID) {
            List<ActionDTO> returnList = new List<ActionDTO>();
            foreach (Transaction transaction in GetFromGroupID(actionID, groupID)) {
                returnList.Add(ToDTO(transaction, new ActionDTO()));
            }
            return returnList;
        }
        
        /// <summary>
        /// Returns a DTO from the database with a specific ID
        /// </summary>
        /// <param name="transactionID">The id of the transaction</param>
        /// <returns>The DTO of the found value</returns>
        public ActionDTO GetFromID(int transactionID) {
            return ToDTO(this.GetTransactionFromID(transactionID), new ActionDTO());
        }

        /// <summary>
        /// Gets the open start transaction for a given start and end id combination
        /// </summary>
        /// <returns>The open start transaction, else null</returns>
        public StartDTO GetOpenTransaction(string startID, string endID) {
            Transaction transaction = GetOpenStartTransaction(startID, endID);
            if (transaction == null) {
                return null;
            }
            return ToDTO(transaction, new StartDTO());
        } 

        /// <summary>
        /// Starts a new storage transaction with a new group ID that is the highest known
        /// group id for any storage transaction + 1
        /// </summary>
        /// <returns>The now started storage transaction group id</returns>
        public StartDTO StartNewTransaction(string startID, int groupID = -1) {
            int newGroupID;
            if (groupID == -1) {
                newGroupID = GetHighestGroupID(startID);
            } else {
                newGroupID = groupID;
            }
            Transaction newTransaction = new Transaction {
                ActionID = startID,
                GroupID = newGroupID + 1,
            };
            if (!Insert(newTransaction)) {
                return null;
            }
            StartDTO dto = new StartDTO();
            ToDTO(newTransaction, dto);
            return dto;
        }
        
        /// <summary>
        /// Ends an open storage transaction
        /// </summary>
        /// <param name="endID">The id of the action end</param>
        /// <param name="groupID">The group id of the transaction to end</param>
        /// <returns>The ended transaction</returns>
        public EndDTO EndTransaction(string endID, int groupID) {
            Transaction newTransaction = new Transaction {
                ActionID = endID,
                GroupID = groupID
            };
            Insert(newTransaction);
            EndDTO endDTO = new EndDTO();
            ToDTO(newTransaction, endDTO);
            return endDTO;
        }

        /// <summary>
        /// Inserts the DTO into the dabatase
        /// </summary>
        /// <param name="start">The dto to insert</param>
        public void Insert(StartDTO start) {
            Transaction transaction = ToTransaction(start, new Transaction());
            Insert(transaction);
        }

        /// <summary>
        /// Updates a storage start transaction where the group id is given in masterEntry
        /// </summary>
        /// <param name="start">The dto containg the new data for the storage start transaction</param>
        /// <param name="startID">The id of the action start</param>
        public void Update(StartDTO start, string startID) {
            Transaction transaction = ToTransaction(start, new Transaction());
            transaction.ActionID = startID;
            Update(transaction);
        }

        public virtual void Delete(StartDTO start) {
            Transaction transaction = ToTransaction(start, new Transaction());
            Delete(transaction);
        }

        public int Insert(ActionDTO actionDTO, string actionID) {
            Transaction transaction = ToTransaction(actionDTO, new Transaction());
            transaction.ActionID = actionID;
            Insert(transaction);
            return transaction.ID;
        }

        public void Update(ActionDTO actionDTO) {
            Transaction transaction = ToTransaction(actionDTO, new Transaction());
            Update(transaction);
        }

        public void Update(ActionDTO actionDTO, string actionID) {
            Transaction transaction = ToTransaction(actionDTO, new Transaction());
            transaction.ActionID = actionID;
            Update(transaction);
        }

        public virtual void Delete(ActionDTO actionDTO) {
            Transaction transaction = ToTransaction(actionDTO, new Transaction());
            Delete(transaction);
        }
        public void Insert(EndDTO endDTO, TsLibrary.Enum.BaseListEnum baseListType) {
            Transaction transaction = ToTransaction(endDTO, new Transaction(), baseListType);
            Insert(transaction);
        }

        public void Update(EndDTO endDTO, string endID, TsLibrary.Enum.BaseListEnum baseListType) {
            Transaction transaction = ToTransaction(endDTO, new Transaction(), baseListType);
            transaction.ActionID = endID;
            Update(transaction);
        }

        public virtual void Delete(EndDTO endDTO, TsLibrary.Enum.BaseListEnum baseListType) {
            Transaction transaction = ToTransaction(endDTO, new Transaction(), baseListType);
            Delete(transaction);
        }
    }
}
