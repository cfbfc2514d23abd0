/*
 * Declares transaction queries by ID, by group, for rows not yet uploaded, and for an open start
 * transaction found from a start and an end action ID. It also covers the highest ID and group ID,
 * queue line counts and a row count.
 */
using System.Collections.Generic;
using DTOLibrary;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface ITransactionRepository : IRepository<Transaction>
    {

		Transaction Get(int id);

		List<Transaction> GetTransactionsNotUploaded();

		Transaction GetOpenStartTransaction(string startID, string endID);

		int GetHighestGroupID(string startAction);

		List<Transaction> GetFromGroupID(string actionID, int groupID);

		int GetNumLinesLastQue();

		Transaction GetFromID(int transactionID);

		int GetHighestID();

        int Count();
    }
}
