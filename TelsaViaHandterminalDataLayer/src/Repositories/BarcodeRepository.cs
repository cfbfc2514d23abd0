/*
 * Looks up barcode rows in a SQLite table and returns them as DTOs. Rows can be found by ID, by
 * raw barcode text, by formatted barcode text or by detail ID. It gives the base repository the
 * copy in each direction between entity and DTO, and the rule that ties a DTO to its stored row,
 * which the inherited Update and Delete depend on. Most lookups skip rows flagged Deleted, but
 * Get(int), Get(string) and Count do not.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using DTOLibrary;
using TelsaVia.Handterminal.DataLayer.Entities;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
	public class BarcodeRepository : RepositoryBase<HandterminalBarcodeEntity, HandterminalBarcodeDTO>, IBarcodeRepository
	{
		public BarcodeRepository(SQLiteConnection connection)
			: base(connection)
		{
		}

		/// <summary>
		/// Both the raw and the formatted column are checked, so a row with Barcode "A1" and
		/// BarcodeFormatted "A-1" answers to either input. Deleted rows are skipped, and null comes
		/// back when nothing matches.
		/// </summary>
		public int? GetCorrespondingDetailID(string barcode)
		{
			return AllQueryable.FirstOrDefault(ps => (ps.Barcode == barcode || ps.BarcodeFormatted == barcode) && ps.Deleted == false)?.DetailID;
		}

		public HandterminalBarcodeDTO Get(int id)
		{
			return ToDTO(AllQueryable.FirstOrDefault(b => b.ID == id));
		}

		public HandterminalBarcodeDTO Get(string barcode)
		{
			// Unlike GetFromBarcode, this does not filter out deleted rows. It returns null when
			// no row has this barcode.
			return ToDTO(AllQueryable.FirstOrDefault(b => b.Barcode == barcode));
		}

		public List<HandterminalBarcodeDTO> GetFromDetailID(int detailID)
		{
			var query = AllQueryable.Where(p => p.DetailID == detailID && p.Deleted == false);
			return ToDTO(query);
		}

        public HandterminalBarcodeDTO GetFromBarcode(string barcode)
        {
            // All non-deleted matches are converted to DTOs before the first is taken, and an
            // empty result gives null.
            return ToDTO(AllQueryable.Where(b => b.Barcode == barcode && b.Deleted == false)).FirstOrDefault();
        }

        public HandterminalBarcodeDTO GetFromFormattedBarcode(string formattedBarcode)
        {
            return ToDTO(AllQueryable.Where(b => b.BarcodeFormatted == formattedBarcode && b.Deleted == false)).FirstOrDefault();
        }

        #region RepositoryBase

        /// <summary>
        /// Rows are matched on Barcode alone, not ID. The inherited Update and Delete therefore act
        /// on the first row with the same barcode text, deleted or not, and a DTO whose Barcode was
        /// changed no longer finds its old row.
        /// </summary>
        protected override HandterminalBarcodeEntity GetCorresponding(HandterminalBarcodeDTO dto)
		{
			return AllQueryable.FirstOrDefault(ps => ps.Barcode == dto.Barcode);
		}

		protected override void ToDTO(HandterminalBarcodeEntity entity, HandterminalBarcodeDTO dto)
		{
			dto.ID = entity.ID;
			dto.Barcode = entity.Barcode;
			dto.BarcodeFormatted = entity.BarcodeFormatted;
			dto.DetailID = entity.DetailID;
			dto.Deleted = entity.Deleted;
		}

		protected override void ToEntity(HandterminalBarcodeDTO dto, HandterminalBarcodeEntity entity)
		{
			entity.ID = dto.ID;
			entity.Barcode = dto.Barcode;
			entity.BarcodeFormatted = dto.BarcodeFormatted;
			entity.DetailID = dto.DetailID;
			entity.Deleted = dto.Deleted;
		}

		#endregion RepositoryBase

		public int Count()
		{
			// Counts every row, including those flagged Deleted.
			return AllQueryable.Count();
		}
	}
}
