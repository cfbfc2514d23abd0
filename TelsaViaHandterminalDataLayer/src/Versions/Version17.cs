/*
 * Schema step 17 adds a nullable real IndicativePrice column to product. Existing rows hold NULL
 * until the column is written.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version17 : VersionBase
    {
        public Version17() : base(17)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateProductTable(connection);
        }


        void UpdateProductTable(SQLiteConnection connection)
        {
            var createTableCMD = @"ALTER TABLE product ADD Column IndicativePrice real NULL";

            connection.Execute(createTableCMD);
        }

    }
}
