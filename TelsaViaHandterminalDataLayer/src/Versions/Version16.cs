/*
 * Schema step 16 adds two nullable bit flags, IsNoDiscountProduct on product and Active on
 * campaigns. Both statements run inside the transaction RunUpdates opens, so they commit together
 * with the version number.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version16 : VersionBase
    {
        public Version16() : base(16)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateProductTable(connection);
            UpdateCampaignTable(connection);
        }


        void UpdateProductTable(SQLiteConnection connection)
        {
            var createTableCMD = @"ALTER TABLE product ADD Column IsNoDiscountProduct bit NULL";

            connection.Execute(createTableCMD);
        }

        void UpdateCampaignTable(SQLiteConnection connection)
        {
            var createTableCMD = @"ALTER TABLE campaigns ADD Column Active bit NULL";

            connection.Execute(createTableCMD);
        }

    }
}
