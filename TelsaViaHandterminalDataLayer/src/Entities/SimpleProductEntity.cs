/*
 * Maps the full product row for sqlite-net, covering identity, names, prices, stock, supplier,
 * group, storage and status columns. MainGroupEntity, SubGroupEntity, StorageEntity and
 * SupplierEntity map this same product table with only a few of these columns. A column renamed
 * here must therefore be renamed in those classes as well. Group, supplier and storage names are
 * held on each product row itself.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("product")]
    public class SimpleProductEntity
    {
        /// <summary>
        /// ID is the local SQLite key, while DetailID is the value that barcode rows carry in their
        /// own detailID column.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("product_id")]
        public int ID
        {
            get;
            set;
        }

        /// <summary>
        /// Unique makes a second insert with the same DetailID fail with a constraint error, so an
        /// existing product has to be updated rather than inserted again.
        /// </summary>
        [Unique]
        [Column("detailID")]
        public int DetailID
        {
            get;
            set;
        }

        [NotNull]
        [Column("name")]
        public string Name
        {
            get;
            set;
        }

        [Column("name2")]
        public string Name2
        {
            get;
            set;
        }

        [Column("productNo")]
        public string ProductNo
        {
            get;
            set;
        }

        /// <summary>
        /// SalesPrice, CostPrice and InStock are non-nullable and default to 0 on a new object,
        /// while Reserved and InPrice can be null.
        /// </summary>
        [Column("salesprice")]
        public decimal SalesPrice
        {
            get;
            set;
        }

        [Column("costPrice")]
        public decimal CostPrice
        {
            get;
            set;
        }

        [Column("inStock")]
        public decimal InStock
        {
            get;
            set;
        }

        [Column("reserved")]
        public decimal? Reserved
        {
            get;
            set;
        }

        [Column("supplierProductNo")]
        public string SupplierProductNo
        {
            get;
            set;
        }

        [Column("supplierName")]
        public string SupplierName
        {
            get;
            set;
        }

        [Column("supplierNo")]
        public int? SupplierNo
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

        [Column("subgroupNo")]
        public int? SubgroupNo
        {
            get;
            set;
        }

        [Column("subgroup")]
        public string Subgroup
        {
            get;
            set;
        }



        [Column("inPrice")]
        public decimal? InPrice
        {
            get;
            set;
        }

        [Column("minStock")]
        public int? MinStock
        {
            get;
            set;
        }

        [Column("maxStock")]
        public int? MaxStock
        {
            get;
            set;
        }

        [Column("storageNo")]
        public int? StorageNo
        {
            get;
            set;
        }

        [Column("storageName")]
        public string StorageName
        {
            get;
            set;
        }

        [Column("storageLocation")]
        public string StorageLocation
        {
            get;
            set;
        }

        [Column("location")]
        public int? Location
        {
            get;
            set;
        }

        /// <summary>
        /// Deleted, Inactive and Expired are int flags, unlike the bool Deleted on barcode and
        /// transaction rows.
        /// </summary>
        [Column("deleted")]
        public int Deleted
        {
            get;
            set;
        }

        [Column("vatPercent")]
        public decimal? VatPercent
        {
            get;
            set;
        }

        [Column("inactive")]
        public int Inactive
        {
            get;
            set;
        }

        [Column("expired")]
        public int Expired
        {
            get;
            set;
        }

        [Column("description")]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// The last sync time is kept as text, not as a DateTime.
        /// </summary>
        [Column("lastSyncronized")]
        public string LastSyncronized
        {
            get;
            set;
        }

        [Column("IsNoDiscountProduct")]
        public bool? IsNoDiscountProduct
        {
            get;
            set;
        }

        /// <summary>
        /// With no Column attribute, sqlite-net uses the property name, so this maps to a column
        /// called IndicativePrice.
        /// </summary>
        public decimal? IndicativePrice { get; set; }
    }
}
