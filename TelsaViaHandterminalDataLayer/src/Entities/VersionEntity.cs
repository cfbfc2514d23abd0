/*
 * Has no Table attribute, so sqlite-net names its table VersionEntity, and since the key is not
 * auto-incremented the caller must set ID.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    public class VersionEntity
    {
        [PrimaryKey]
        [Column("_id")]
        public int ID
        {
            get;
            set;
        }

        [Column("VersionID")]
        public int VersionID { get; set; }
    }
}
