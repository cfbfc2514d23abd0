/*
 * Collects the fields of a complaint about a product, its pictures as raw byte arrays, and a text
 * flag showing whether any picture is attached.
 */
using System.Collections.Generic;

namespace DTOLibrary
{
    public class ComplaintDTO
    {
        /// <summary>
        /// Starting with an empty list lets PictureString answer before any picture is added.
        /// </summary>
        public ComplaintDTO()
        {
            Pictures = new List<byte[]>();
        }

        public string ProductNo { get; set; }
        public string SupplierName { get; set; }
        public string SupplierProductNo { get; set; }
        public string Memo { get; set; }
        public string Reason { get; set; }
        public decimal Amount { get; set; }
        public List<byte[]> Pictures { get; set; }
        public string PictureString
        {
            get
            {
                // Gives "Ja" for one or more pictures and "Nei" for none.
                return Pictures.Count > 0 ? "Ja" : "Nei";
            }
        }
    }
}
