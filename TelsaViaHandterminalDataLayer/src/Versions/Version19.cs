/*
 * Schema step 19 adds a required customerClub flag to campaigns. DEFAULT 0 lets SQLite add the NOT
 * NULL column and sets it to 0 on every existing campaign row.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version19 : VersionBase
    {
        public Version19() : base(19)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateCampaignTable(connection);
        }


        void UpdateCampaignTable(SQLiteConnection connection)
        {
            var createTableCMD = @"ALTER TABLE campaigns ADD Column customerClub bit NOT NULL DEFAULT 0";

            connection.Execute(createTableCMD);
        }

    }
}
