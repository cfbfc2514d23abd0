/*
 * Reads the subgroup number, the subgroup name and the parent main group number from the product
 * table, so subgroups can be picked out by main group number.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("product")]
    public class SubGroupEntity
    {
        [PrimaryKey, AutoIncrement]
        [Column("product_id")]
        public int ID
        {
            get;
            set;
        }
        [Column("subgroupNo")]
        public int? No
        {
            get;
            set;
        }

        [Column("subgroup")]
        public string Name
        {
            get;
            set;
        }



        [Column("maingroupNo")]
        public int? MainGroupNo
        {
            get;
            set;
        }
    }
}
