/*
 * Schema step 6 adds an index on product.detailID, the same column name productBarcode carries.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version6 : VersionBase
    {
        public Version6() : base(6)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            AddIndexToDetailID(connection);
        }


        void AddIndexToDetailID(SQLiteConnection connection)
        {
            var updateTableCMD = @"CREATE INDEX IX_product_detailID on product (detailID);";

            connection.Execute(updateTableCMD);
        }

    }
}
