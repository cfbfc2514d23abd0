using System;
using System.Collections.Generic;
using System.Linq;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;
using DTOLibrary;

namespace BusinessLibrary.Barcodes
{
    public class BarcodeHandler
    {
        private IBarcodeRepository repository;

        public BarcodeHandler(DBContext context)
            : this(context.BarcodeRepository)
        {
        }

        public BarcodeHandler(IBarcodeRepository repository)
        {
            this.repository = repository;
        }

        public HandterminalBarcodeDTO Get(int id)
        {
            return repository.Get(id);
        }

        public HandterminalBarcodeDTO Get(string barcode)
        {
            return repository.Get(barcode);
        }

        public void Insert(HandterminalBarcodeDTO barcode)
        {
            repository.Insert(barcode);
        }

        public List<HandterminalBarcodeDTO> GetFromDetailID(int detailID)
        {
            return repository.GetFromDetailID(detailID);
        }

        ///<summary>
        /// Returns a HandTerminalBarcode from a barcode
        ///</summary>
        ///<param name="barcode">The barcode returned from the handheld</param>
        ///<returns>The HandTerminalBarcode if found, otherwise null</returns>
        public HandterminalBarcodeDTO GetFromBarcode(string barcode)
        {
            return repository.GetFromBarcode(barcode);
        }

        ///<summary>
        /// Returns a HandTerminalBarcode from a formatted barcode
        ///</summary>
        ///<param name="formattedBarcode">The formatted barcode</param>
        ///<returns>The HandTerminalBarcode if found, otherwise null</returns>
        public HandterminalBarcodeDTO GetFromFormattedBarcode(string formattedBarcode)
        {
            return repository.GetFromFormattedBarcode(formattedBarcode);
        }

        /// <summary>
        /// Updates a barcode
        /// </summary>
        /// <param name="barcode">The barcode to udpate</param>
        public void Update(HandterminalBarcodeDTO barcode)
        {
            repository.Update(barcode);
        }

        /// <summary>
        /// Marks a barcode as deleted
        /// </summary>
        ///<param name="barcode">The barcode to delete</param>
        public void Delete(HandterminalBarcodeDTO barcode)
        {
            barcode.Deleted = true;
            repository.Update(barcode);
        }

        public int? GetDetailID(string barcode)
        {
            return repository.GetCorrespondingDetailID(barcode);
        }

        public int Count()
        {
            return repository.Count();
        }

        public void Insert(List<HandterminalBarcodeDTO> barcodes)
        {
            repository.Insert(barcodes);
        }
    }
}
