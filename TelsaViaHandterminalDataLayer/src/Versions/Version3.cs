/*
 * Schema step 3 adds a nullable groupID integer to transactionActions. Step 10 later rebuilds that
 * table with groupID already in its definition.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version3 : VersionBase
    {
        public Version3() : base(3)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateTransactionTable(connection);
        }


        void UpdateTransactionTable(SQLiteConnection connection)
        {
            var updateTableCMD = @"ALTER TABLE transactionActions ADD Column groupID INTEGER NULL";

            connection.Execute(updateTableCMD);
        }

    }
}
