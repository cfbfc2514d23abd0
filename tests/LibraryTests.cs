/*
 * Tests the data and business libraries against a private SQLite file. Each test instance gets a
 * new file path, migrated in the constructor. CloudIds is static and feeds transaction numbering,
 * so the constructor and Dispose reset it. The assembly-wide setting that turns off parallel runs
 * keeps other tests from changing it during a test. The tests cover migrations and indexes,
 * register-list line and end layouts, ID numbering, long product values, hex and byte comparison,
 * and removal of duplicate settings.
 */
using BusinessLibrary.Products;
using BusinessLibrary.Settings;
using BusinessLibrary.Transactions;
using BusinessLibrary.Utils;
using DTOLibrary;
using DTOLibrary.Settings;
using DTOLibrary.StockTaking;
using no.telsavia.handterminal.TsLibrary.Enum;
using SQLite;
using System;
using System.IO;
using TelsaVia.Handterminal.DataLayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Handterminal.Tests
{
    /// <summary>
    /// The rules of the three library parts, on a fresh database of their own.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own database file.
        /// </summary>
        readonly string path = Path.Combine(Path.GetTempPath(), "ts-lib-" + Guid.NewGuid().ToString("N") + ".db");
        readonly DBContext db;

        public LibraryTests()
        {
            db = new DBContext(path);
            db.CheckDBUpdates();
            // Clears the cloud ID cache left by earlier tests. Tests that need cloud IDs set
            // IsRead to true themselves.
            CloudIds.IsRead = false;
            CloudIds.HighestTransactionId = 0;
        }

        public void Dispose()
        {
            CloudIds.IsRead = false;
        }

        [Fact]
        public void Migrations_bring_an_empty_database_to_version_19_and_the_handlers_work_on_it()
        {
            // The constructor has already migrated. Running it again must leave the version at 19,
            // not fail or migrate again.
            db.CheckDBUpdates();
            using (var connection = new SQLiteConnection(path))
            {
                Assert.Equal(19, connection.ExecuteScalar<int>("SELECT VersionID FROM VersionEntity"));
                // Counts only the indexes whose names begin with IX_product.
                Assert.Equal(9, connection.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'index' AND name LIKE 'IX_product%'"));
            }
            Assert.Null(Record.Exception(() => new TransactionHandler(db).GetNumLinesLastQue()));

            var products = new SimpleProductHandler(db);
            products.Insert(new SimpleProduct { DetailID = 7, ProductNo = "A-7", Name = "Rosebusk", SalesPrice = 199.5m, MaingroupNo = 12, Maingroup = "Roser" });
            Assert.Equal(12, new GroupHandler(db).GetMainGroupNoFromMainGroup("Roser"));
            Assert.Equal("Rosebusk", products.GetFromDetailID(7).Name);
            Assert.Equal(1, products.Count());
            // Only the name differs from the stored row, so exactly one change comes back,
            // carrying the new name.
            Assert.Equal("Rosebusk rød", Assert.Single(products.GetChanges(new SimpleProduct { DetailID = 7, Name = "Rosebusk rød" })).NewValue);
        }

        [Fact]
        public void Register_list_lines_and_both_end_layouts_read_back_as_written()
        {
            var handler = new RegisterListTransactionHandler(db);
            // With cloud IDs marked as read, the highest cloud transaction ID is taken to be 10.
            CloudIds.IsRead = true;
            CloudIds.HighestTransactionId = 10;

            StartRegisteredDTO start = handler.StartNewTransaction(Transaction.CAMPAIGN_START_ID, 4);
            // The test expects a group ID of 5 when the start is given 4.
            Assert.Equal(5, start.GroupID);
            int lineID = handler.Insert(new RegisteredDTO { GroupID = 5, DetailID = 7, Amount = "10%" }, Transaction.CAMPAIGN_ID);
            RegisteredDTO line = handler.GetFromID(lineID);
            Assert.Equal((7, "10%", false), (line.DetailID, line.Amount, line.IsDeleted));

            line.IsDeleted = true;
            handler.Update(line, Transaction.CAMPAIGN_ID);
            Assert.True(handler.GetFromGroupId(Transaction.CAMPAIGN_ID, 5)[0].IsDeleted);
            // Marking the line deleted should show up on its unsynced transaction as Deleted, so
            // the deletion gets synced.
            Assert.Contains(new TransactionHandler(db).GetUnsyncedTransactions(), t => t.ID == lineID && t.Deleted);

            EndRegisteredDTO end = handler.EndTransaction(Transaction.CAMPAIGN_END_ID, 5);
            end.Comment = "Vårkampanje";
            end.StartDate = "01.04.2027";
            end.EndDate = "30.04.2027";
            handler.Update(end, Transaction.CAMPAIGN_END_ID, BaseListEnum.Campaign);
            Transaction written = new TransactionHandler(db).GetUnsyncedTransactions().Find(t => t.ID == end.ID);
            // The campaign end layout joins comment, start date and end date with semicolons.
            Assert.Equal("Vårkampanje;01.04.2027;30.04.2027", written.ActionValues);
            Assert.Equal(5, written.GroupID);

            EndRegisteredDTO order = handler.EndTransaction(Transaction.PURCHASEORDER_END_ID, 6);
            var endTime = new DateTime(2027, 1, 2, 13, 14, 15);
            order.Comment = "Til lager";
            order.LineCount = 3;
            order.EndDateTime = endTime;
            handler.Update(order, Transaction.PURCHASEORDER_END_ID, BaseListEnum.Bestilling);
            Transaction orderRow = new TransactionHandler(db).GetUnsyncedTransactions().Find(t => t.ID == order.ID);
            // The purchase-order end layout is comment;line count;end time, with the time as
            // dd.MM.yyyy HH:mm:ss.
            Assert.Equal("Til lager;3;02.01.2027 13:14:15", orderRow.ActionValues);
            EndRegisteredDTO readBack = handler.ToDTO(orderRow, new EndRegisteredDTO());
            // ToDTO parses the same row back into all three fields, so the layout survives a round
            // trip.
            Assert.Equal(("Til lager", 3, endTime), (readBack.Comment, readBack.LineCount, readBack.EndDateTime));
        }

        [Fact]
        public void Next_transaction_id_is_the_highest_of_local_and_cloud_ids_plus_one()
        {
            var handler = new TransactionHandler(db);
            // The next ID is one above the higher of the local and cloud IDs. With cloud at 41 and
            // no local rows, the first insert gets 42.
            CloudIds.IsRead = true;
            CloudIds.HighestTransactionId = 41;
            var first = new Transaction { ActionID = Transaction.PRINT_ID };
            Assert.True(handler.Insert(first));
            Assert.Equal(42, first.ID);

            var second = new Transaction { ActionID = Transaction.PRINT_ID };
            handler.Insert(second);
            // The local 42 is now the highest, so the next insert gets 43.
            Assert.Equal(43, second.ID);

            CloudIds.HighestTransactionId = 100;
            var third = new Transaction { ActionID = Transaction.PRINT_ID };
            // Cloud at 100 beats the local 43, so the next insert gets 101.
            handler.Insert(third);
            Assert.Equal(101, third.ID);
        }

        [Fact]
        public void Product_changes_keep_long_values_that_the_shared_converter_refuses()
        {
            var handler = new ProductChangeTransactionHandler(db);
            CloudIds.IsRead = true;
            CloudIds.HighestTransactionId = 5;
            // 12345678901 is larger than int.MaxValue (2147483647). It must reach ActionValues
            // with every digit.
            handler.Insert(new ProductChangeDTO { DetailID = 7, PropertyName = "SupplierNo", NewValue = 12345678901L });
            Assert.Equal("7;SupplierNo;12345678901", handler.GetUnsyncedTransactions()[0].ActionValues);
        }

        [Fact]
        public void Hex_round_trips_and_compare_is_unsigned_big_endian()
        {
            byte[] value = { 0x00, 0x1F, 0xA0 };
            // The hex form is uppercase, two digits per byte, with no separators.
            Assert.Equal("001FA0", ByteArrayUtils.GetHex(value));
            Assert.Equal(value, ByteArrayUtils.StringToByteArray("001FA0"));
            // An empty string gives null, and null gives an empty string.
            Assert.Null(ByteArrayUtils.StringToByteArray(""));
            Assert.Equal("", ByteArrayUtils.GetHex(null));

            var utils = new ByteArrayUtils();
            // Leading zero bytes don't count, so eight zero bytes equal one zero byte.
            Assert.Equal(0, utils.Compare(new byte[8], new byte[1]));
            // Read as numbers, 256 beats 255 even though the 0xFF byte is larger.
            Assert.True(utils.Compare(new byte[] { 0, 0, 0, 0, 0, 0, 1, 0 }, new byte[] { 0xFF }) > 0);
            // Bytes compare unsigned: 0x80 is 128, not the signed -128, so it beats 0x7F.
            Assert.True(utils.Compare(new byte[] { 0x80 }, new byte[] { 0x7F }) > 0);
            // null sorts below any array, even one that holds a single zero byte.
            Assert.True(utils.Compare(null, new byte[1]) < 0);
        }

        [Fact]
        public void Writing_a_setting_removes_its_duplicate_rows()
        {
            var settings = new SettingsHandler(db);
            // Two rows with the same name are set up as duplicates on purpose.
            settings.Insert(new SettingsDTO { Name = "LastProductRowversion", TextValue = "01" });
            settings.Insert(new SettingsDTO { Name = "LastProductRowversion", TextValue = "02" });

            // Setting the property through SettingsCollection should write the hex text 0009 and
            // remove the duplicate rows.
            new SettingsCollection(settings).Sync.LastProductRowversion = new byte[] { 0, 9 };

            var rows = settings.GetAllByName("LastProductRowversion");
            Assert.Single(rows);
            Assert.Equal("0009", rows[0].TextValue);
        }
    }
}
