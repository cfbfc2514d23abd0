/*
 * Reads only the main group number and name from the product table, giving a narrow view of the
 * same table that SimpleProductEntity maps in full.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("product")]
    public class MainGroupEntity
    {
        [PrimaryKey, AutoIncrement]
        [Column("product_id")]
        public int ID
        {
            get;
            set;
        }
        [Column("maingroupNo")]
        public int? MaingroupNo
        {
            get;
            set;
        }

        [Column("maingroup")]
        public string Maingroup
        {
            get;
            set;
        }
    }
}
