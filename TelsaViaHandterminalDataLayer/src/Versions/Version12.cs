/*
 * Schema step 12 drops and recreates campaigns with a required campaignID column, discarding
 * existing campaign rows.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version12: VersionBase
    {
        public Version12() : base(12)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateCampaignTable(connection);
        }


        void UpdateCampaignTable(SQLiteConnection connection)
        {
            // Rebuilding the table is needed here because SQLite's ALTER TABLE ADD COLUMN rejects
            // a NOT NULL column that has no non-null default, which is how campaignID is declared.
            var dropTableCMD = @"DROP TABLE IF EXISTS campaigns";
            var createTableCMD = @"CREATE TABLE campaigns (
                                id integer PRIMARY KEY AUTOINCREMENT,
                                campaignID int NOT NULL,
                                lineID int NOT NULL,
                                productDetailID int NULL,
                                campaignName text NULL,
                                campaignDescription text NULL,
                                fromDate text NULL,
                                toDate text NULL)";


            connection.Execute(dropTableCMD);
            connection.Execute(createTableCMD);
        }
    }
}
