/*
 * Maps productBarcode rows, each linking a raw and a formatted barcode string to a product detail
 * ID, with a soft-delete flag.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
	[Table("productBarcode")]
	public class HandterminalBarcodeEntity
	{
		[PrimaryKey, AutoIncrement]
		[Column("_id")]
		public int ID {
			get;
			set;
		}

		[Column("detailID")]
		public int DetailID {
			get;
			set;
		}

		/// <summary>
		/// Both barcode columns are indexed so that lookup by scanned value avoids a table scan.
		/// </summary>
		[Indexed]
		[Column("barcode")]
		public string Barcode {
			get;
			set;
		}

		[Indexed]
		[Column("barcodeFormatted")]
		public string BarcodeFormatted {
			get;
			set;
		}

		[Column("deleted")]
		public bool Deleted {
			get;
			set;
		}
	}
}
