/*
 * Schema step 5 creates productBarcode, which pairs barcode strings with a detailID, and indexes
 * the barcode column.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version5 : VersionBase
    {
        public Version5() : base(5)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            CreateBarcodeTable(connection);
        }


        void CreateBarcodeTable(SQLiteConnection connection)
        {
            // detailID is neither unique nor a foreign key here, so one detailID can have many
            // barcodes. Step 9 later drops and rebuilds this table.
            var updateTableCMD = @"CREATE TABLE productBarcode (
                                _id integer PRIMARY KEY AUTOINCREMENT,
                                detailID integer NOT NULL,
                                barcode text NOT NULL,
                                barcodeFormatted text NOT NULL)";

            connection.Execute(updateTableCMD);

            var createIndex = @"CREATE INDEX IX_productBarcode_barcode on productBarcode (barcode);";
            connection.Execute(createIndex);
        }

    }
}
