/*
 * Stores and queries transaction rows in SQLite through the shared repository base, copying each
 * TransactionEntity to and from the Transaction DTO field by field. Queries run against
 * AllQueryable and pass their results through ToDTO. Transactions are linked by ActionID and
 * GroupID. Several methods find the latest group by ordering GroupID descending.
 * GetOpenStartTransaction pairs a start action with an end action in the same group.
 */
using DTOLibrary;
using System.Collections.Generic;
using SQLite;
using System.Linq;
using TelsaVia.Handterminal.DataLayer.Entities;
using System;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class TransactionRepository : RepositoryBase<TransactionEntity, Transaction>, ITransactionRepository
    {
        public TransactionRepository(SQLiteConnection connection) : base(connection) { }

        public override void Insert(Transaction dto)
        {
            base.Insert(dto);
        }

        public Transaction Get(int id)
        {
            // SingleOrDefault throws if more than one row has this ID.
            return ToDTO(AllQueryable.SingleOrDefault(p => p.ID == id));
        }

        public List<Transaction> GetFromGroupID(string actionID, int groupID)
        {
            return ToDTO(AllQueryable.Where(t => t.ActionID == actionID && t.GroupID == groupID));
        }

        public List<Transaction> GetTransactionsNotUploaded()
        {
       
            return ToDTO(AllQueryable.Where(t => t.Uploaded == null));
        }

        public int GetNumLinesLastQue()
        {
            // The row with the largest GroupID picks the group. If that group holds 5 rows, the
            // method returns 3.
            int? groupID = AllQueryable.OrderByDescending(t => t.GroupID).FirstOrDefault()?.GroupID;
            return AllQueryable.Where(t => t.GroupID == groupID).Count() - 2;
        }

        public Transaction GetFromID(int transactionID)
        {
            return ToDTO(AllQueryable.Where(t => t.ID == transactionID)).FirstOrDefault();
        }

        protected override TransactionEntity GetCorresponding(Transaction dto)
        {
            return AllQueryable.SingleOrDefault(t => t.ID == dto.ID);
        }

        protected override void ToDTO(TransactionEntity entity, Transaction dto)
        {
            // Created maps to DateTime. ToEntity mirrors this mapping, so a new field must be
            // copied in both methods.
            dto.ID = entity.ID;
            dto.DateTime = entity.Created;
            dto.ActionValues = entity.ActionValues;
            dto.ActionID = entity.ActionID;
            dto.Uploaded = entity.Uploaded;
            dto.GroupID = entity.GroupID;
            dto.Deleted = entity.Deleted;
        }

        protected override void ToEntity(Transaction dto, TransactionEntity entity)
        {
            entity.ID = dto.ID;
            entity.Created = dto.DateTime;
            entity.ActionValues = dto.ActionValues;
            entity.ActionID = dto.ActionID;
            entity.Uploaded = dto.Uploaded;
            entity.GroupID = dto.GroupID;
            entity.Deleted = dto.Deleted;
        }
        public int GetHighestID()
        {
            // The Any check keeps a missing row from being mapped, so an empty table returns 0.
            return (AllQueryable.Any()) ? ToDTO(AllQueryable.OrderByDescending(t => t.ID).FirstOrDefault()).ID : 0;
        }

        public Transaction GetOpenStartTransaction(string startID,string endID)
        {
            // Both lists are loaded into memory, so the group comparison below runs there.
            // Example: start rows in groups 3, 4 and 5 with end rows in 3 and 5 leave group 4,
            // which is returned. If several groups are open, the highest GroupID wins.
            var startTransactions = AllQueryable.Where(t => t.ActionID == startID && t.GroupID != null).ToList();
            var endTransactions = AllQueryable.Where(t => t.ActionID == endID && t.GroupID != null).ToList();


            var startResult = startTransactions.Where(startTransaction => !endTransactions.Select(e => e.GroupID).Contains(startTransaction.GroupID)).OrderByDescending(startTransaction => startTransaction.GroupID);
            ToDTO(startResult);

            return this.ToDTO(startResult.FirstOrDefault());
        }

        public int GetHighestGroupID(string startAction)
        {

            int? highestGroupID = AllQueryable.Where(t => t.ActionID == startAction).OrderByDescending(t => t.GroupID).FirstOrDefault()?.GroupID;
            // Returns 0 when no row has this action or the top row's GroupID is null.
            return highestGroupID ?? 0;
        }

        public int Count()
        {
            return AllQueryable.Count();
        }
    }
}
