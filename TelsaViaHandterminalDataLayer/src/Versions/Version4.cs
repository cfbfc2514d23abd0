/*
 * Schema step 4 indexes product by supplierName, alone and paired with supplierNo. It then creates
 * deviceSettings with an index on name. Each settings row holds a name, optional textValue and
 * decimalValue, and required created and updated text values.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version4 : VersionBase
    {
        public Version4() : base(4)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            AddIndexToSupplierName(connection);
            CreateSettingsTable(connection);
        }


        void AddIndexToSupplierName(SQLiteConnection connection)
        {
            var updateTableCMD = @"CREATE INDEX IX_product_supplierName on product (supplierName);";

            // The composite index orders rows by supplierName, then supplierNo, for lookups that
            // filter or sort on both columns.
            var updateTableCMD2 = @"CREATE INDEX IX_product_supplierName_supplierNo on product (supplierName, supplierNo);";

            connection.Execute(updateTableCMD);
            connection.Execute(updateTableCMD2);
        }


        void CreateSettingsTable(SQLiteConnection connection)
        {
            // This CREATE has no drop or IF NOT EXISTS guard, so it throws if deviceSettings
            // already exists. That aborts the step before its version is recorded.
            var updateTableCMD = @"CREATE TABLE deviceSettings (
                                settings_id integer PRIMARY KEY AUTOINCREMENT,
                                name text NOT NULL,
                                textValue text NULL,
                                decimalValue real NULL,
                                created text NOT NULL,
                                updated text NOT NULL)";

            connection.Execute(updateTableCMD);

            var createIndex = @"CREATE INDEX IX_deviceSettings_Name on deviceSettings (name);";
            connection.Execute(createIndex);
        }
    }
}
