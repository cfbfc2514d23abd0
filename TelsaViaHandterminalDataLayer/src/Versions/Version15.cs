/*
 * Schema step 15 adds a nullable BlockedState text column to device. ALTER TABLE ADD COLUMN fails
 * if the column already exists, so this step can run only once.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    class Version15 : VersionBase
    {
        public Version15() : base(15)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateDeviceTable(connection);
        }


        void UpdateDeviceTable(SQLiteConnection connection)
        {
            var createTableCMD = @"ALTER TABLE device ADD Column BlockedState text NULL";

            connection.Execute(createTableCMD);
        }

    }
}
