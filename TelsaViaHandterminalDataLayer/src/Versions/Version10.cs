/*
 * Schema step 10 replaces campaigns with a new empty table and rebuilds transactionActions with
 * groupID in its definition. Both tables are dropped before they are created, so any rows they
 * held are discarded.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version10: VersionBase
    {
        public Version10() : base(10)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            CreateCampaignTable(connection);
            UpdateTransactionTable(connection);
        }


        void CreateCampaignTable(SQLiteConnection connection)
        {
            // IF EXISTS lets the drop succeed whether or not a campaigns table is already present.
            var dropTableCMD = @"DROP TABLE IF EXISTS campaigns";
            var createTableCMD = @"CREATE TABLE campaigns (
                                id integer PRIMARY KEY AUTOINCREMENT,
                                lineID int NOT NULL,
                                productDetailID int NULL,
                                campaignName text NULL,
                                campaignDescription text NULL,
                                fromDate text NULL,
                                toDate text NULL)";


            connection.Execute(dropTableCMD);
            connection.Execute(createTableCMD);
        }

        void UpdateTransactionTable(SQLiteConnection connection)
        {
            var dropTableCMD = @"DROP TABLE IF EXISTS transactionActions";
            // transaction_id stays an integer PRIMARY KEY, so SQLite still assigns ids when none
            // is given. Without AUTOINCREMENT, ids of deleted rows may be reused.
            var createTableCMD = @"CREATE TABLE transactionActions (
                                transaction_id integer PRIMARY KEY,
                                created text NOT NULL,
                                actionID text NOT NULL,
                                actionValues text NULL,
                                uploaded text NULL,
                                groupID INTEGER NULL)";


            connection.Execute(dropTableCMD);
            connection.Execute(createTableCMD);
        }
    }
}
