/*
 * Schema step 9 rebuilds productBarcode with a nullable deleted flag and indexes both barcode and
 * barcodeFormatted. Existing barcode rows are discarded.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version9 : VersionBase
    {
        public Version9() : base(9)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            CreateBarcodeTable(connection);
        }


        void CreateBarcodeTable(SQLiteConnection connection)
        {
            // Dropping the table also drops the barcode index from step 5, so recreating an index
            // with that same name below does not clash.
            var dropTableCMD = @"DROP TABLE IF EXISTS productBarcode";
            var createTableCMD = @"CREATE TABLE productBarcode (
                                _id integer PRIMARY KEY AUTOINCREMENT,
                                detailID integer NOT NULL,
                                barcode text NOT NULL,
                                barcodeFormatted text NOT NULL,
                                deleted bit NULL)";

            connection.Execute(dropTableCMD);
            connection.Execute(createTableCMD);

            var createIndex = @"CREATE INDEX IX_productBarcode_barcode on productBarcode (barcode);";
            var createIndex2 = @"CREATE INDEX IX_productBarcode_barcodeFormatted on productBarcode(barcodeFormatted)";
            connection.Execute(createIndex);
            connection.Execute(createIndex2);
        }

    }
}
