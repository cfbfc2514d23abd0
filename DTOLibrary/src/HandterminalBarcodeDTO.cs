/*
 * Holds one barcode for a product detail, kept both raw and formatted, with a deletion flag.
 */
namespace DTOLibrary
{
    public class HandterminalBarcodeDTO
    {
        public int ID { get; set; }
        public int DetailID { get; set; }
        public string Barcode { get; set; }
        public string BarcodeFormatted { get; set; }
        public bool Deleted { get; set; }
    }
}
