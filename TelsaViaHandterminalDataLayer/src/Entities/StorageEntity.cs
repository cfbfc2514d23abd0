/*
 * Reads only the storage name and number columns of the product table, exposing them as Name and
 * No.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("product")]
    public class StorageEntity
    {
        [PrimaryKey, AutoIncrement]
        [Column("product_id")]
        public int ID
        {
            get;
            set;
        }

        [Column("storageName")]
        public string Name
        {
            get;
            set;
        }

        [Column("storageNo")]
        public int? No
        {
            get;
            set;
        }
    }
}
