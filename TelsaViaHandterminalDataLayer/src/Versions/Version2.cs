/*
 * Schema step 2, the lowest step CheckDBUpdates can apply, drops and recreates transactionActions
 * and product as empty tables. transactionActions stores rows with created, actionID, actionValues
 * and uploaded text columns. Later steps extend product with extra columns and indexes, and they
 * alter transactionActions or rebuild it.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version2 : VersionBase
    {
        public Version2() : base(2)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            CreateTransactionTable(connection);
            CreateProductTable(connection);
        }


        void CreateTransactionTable(SQLiteConnection connection)
        {
            var dropTableCMD = @"DROP TABLE IF EXISTS transactionActions";
            // AUTOINCREMENT keeps SQLite from reusing the id of a deleted row. Step 10 recreates
            // this table without it.
            var createTableCMD = @"CREATE TABLE transactionActions (
                                transaction_id integer PRIMARY KEY AUTOINCREMENT,
                                created text NOT NULL,
                                actionID text NOT NULL,
                                actionValues text NULL,
                                uploaded text NULL)";


            connection.Execute(dropTableCMD);
            connection.Execute(createTableCMD);
        }

        void CreateProductTable(SQLiteConnection connection)
        {
            var dropTableCMD = @"DROP TABLE IF EXISTS product";
            // detailID is UNIQUE, so inserting a second row with the same detailID fails with a
            // constraint error instead of adding a duplicate. deleted, inactive and expired are
            // NOT NULL with no default, so every insert must supply them.
            var createTableCMD = @"CREATE TABLE product (
                                product_id integer PRIMARY KEY AUTOINCREMENT,
                                detailID integer NOT NULL UNIQUE,
                                name text NOT NULL,
                                name2 text NULL,
                                salesprice real NOT NULL,
                                costPrice real NOT NULL,
                                inStock real NOT NULL,
                                reserved real NULL,
                                supplierProductNo text NULL,
                                supplierName text NULL,
                                supplierNo integer NULL,
                                maingroupNo integer NULL,
                                maingroup text NULL,
                                subgroupNo integer NULL,
                                subgroup text NULL,
                                inPrice real NULL,
                                minStock integer NULL,
                                maxStock integer NULL,
                                storageNo integer NULL,
                                storageName text NULL,
                                storageLocation text NULL,
                                location integer NULL,
                                deleted integer NOT NULL,
                                vatPercent real NULL,
                                inactive integer NOT NULL,
                                expired integer NOT NULL,
                                description text NULL)";


            // Dropping first lets this step run even when a product table already exists, at the
            // cost of its rows.
            connection.Execute(dropTableCMD);
            connection.Execute(createTableCMD);
        }

    }
}
