/*
 * Schema step 8 drops any existing device table and recreates it empty.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version8 : VersionBase
    {
        public Version8() : base(8)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            CreateDeviceTable(connection);
        }


        void CreateDeviceTable(SQLiteConnection connection)
        {
            var dropTableCMD = @"DROP TABLE IF EXISTS device";
            // id is an integer PRIMARY KEY without AUTOINCREMENT, so it aliases the rowid.
            // row_version has no declared type, so SQLite gives it BLOB affinity and stores values
            // as given. hardware_id is the only other NOT NULL column.
            var createTableCMD = @"CREATE TABLE device (
                                id integer PRIMARY KEY,
                                chainstore_id integer,
                                hardware_id text NOT NULL,
                                alias text,
                                model text,
                                os text,
                                row_version,
                                app_version integer)";


            connection.Execute(dropTableCMD);
            connection.Execute(createTableCMD);
        }
    }
}
