/*
 * Schema step 18 adds a required deleted flag to transactionActions. DEFAULT 0 is what lets SQLite
 * add a NOT NULL column, and it fills every existing row with 0.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version18 : VersionBase
    {
        public Version18() : base(18)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateTransactionTable(connection);
        }


        void UpdateTransactionTable(SQLiteConnection connection)
        {
            var createTableCMD = @"ALTER TABLE transactionActions ADD Column deleted bit NOT NULL DEFAULT 0";

            connection.Execute(createTableCMD);
        }

    }
}
