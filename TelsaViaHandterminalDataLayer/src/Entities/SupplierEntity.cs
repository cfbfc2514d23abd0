/*
 * Reads only the supplier name and number columns of the product table, exposing them as Name and
 * No for supplier lookups.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("product")]
    public class SupplierEntity
    {
        [PrimaryKey, AutoIncrement]
        [Column("product_id")]
        public int ID
        {
            get;
            set;
        }

        [Column("supplierName")]
        public string Name
        {
            get;
            set;
        }

        [Column("supplierNo")]
        public int? No
        {
            get;
            set;
        }
    }
}
