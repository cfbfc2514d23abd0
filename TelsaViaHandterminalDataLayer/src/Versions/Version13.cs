/*
 * Schema step 13 adds a nullable lastSyncronized text column to product. It is NULL on existing
 * rows, and no data is lost, unlike the drop-and-create steps.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    class Version13 : VersionBase
    {
        public Version13() : base(13)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateProductTable(connection);
        }


        void UpdateProductTable(SQLiteConnection connection)
        {
            var createTableCMD = @"ALTER TABLE product ADD Column lastSyncronized text NULL";

            connection.Execute(createTableCMD);
        }

    }
}
