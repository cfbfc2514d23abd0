/*
 * Schema step 7 adds a nullable productNo text column to product, which step 11 later indexes.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Versions
{
    public class Version7: VersionBase
    {
        public Version7() : base(7)
        {
        }


        public override void Update(SQLiteConnection connection)
        {
            var updateTableCMD = @"ALTER TABLE product ADD Column productNo text NULL";

            connection.Execute(updateTableCMD);
        }
    }
}
