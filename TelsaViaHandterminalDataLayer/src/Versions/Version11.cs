/*
 * Schema step 11 adds four single-column indexes on product, for name, name2, productNo and
 * supplierProductNo.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version11 : VersionBase
    {
        public Version11() : base(11)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            AddIndexToProductTable(connection);
        }


        void AddIndexToProductTable(SQLiteConnection connection)
        {
            var createTableCMD = @"CREATE INDEX IX_product_Name on product (name);
                                       CREATE INDEX IX_product_Name2 on product (name2);
                                       CREATE INDEX IX_product_ProductNo on product (productNo);
                                       CREATE INDEX IX_product_SupplierProductNo on product (supplierProductNo);";

            // The trailing semicolon is trimmed first so splitting yields no empty last statement.
            // Each CREATE INDEX then runs as its own Execute call. productNo exists only after
            // step 7, which runs earlier.
            foreach (var cmd in createTableCMD.TrimEnd(';').Split(';'))
                connection.Execute(cmd);
        }

    }
}
