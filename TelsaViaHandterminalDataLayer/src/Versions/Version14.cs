/*
 * Schema step 14 adds a nullable integer DeviceID column to the device table from step 8. Existing
 * rows get NULL and keep their data.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version14 : VersionBase
    {
        public Version14() : base(14)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            UpdateDeviceTable(connection);
        }


        void UpdateDeviceTable(SQLiteConnection connection)
        {
            var createTableCMD = @"ALTER TABLE device ADD Column DeviceID int NULL";

            connection.Execute(createTableCMD);
        }

    }
}
