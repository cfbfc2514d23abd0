/*
 * Declares barcode lookups in HandterminalBarcodeDTO form: by row ID, by raw or formatted barcode,
 * or by product detail ID, plus a row count.
 */
using System.Collections.Generic;
using DTOLibrary;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IBarcodeRepository : IRepository<HandterminalBarcodeDTO>
    {
		/// <summary>
		/// Returns int?, so callers must handle the case where no value comes back.
		/// </summary>
		int? GetCorrespondingDetailID(string barcode);

		HandterminalBarcodeDTO Get(int id);

		HandterminalBarcodeDTO Get(string barcode);

		List<HandterminalBarcodeDTO> GetFromDetailID(int detailID);



        HandterminalBarcodeDTO GetFromBarcode(string barcode);

		HandterminalBarcodeDTO GetFromFormattedBarcode(string formattedBarcode);

        int Count();
    }
}
