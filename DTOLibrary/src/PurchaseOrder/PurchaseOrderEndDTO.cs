/*
 * Closes an order group with its end time, line count, an optional supplier and a comment.
 */
using System;

namespace DTOLibrary.PurchaseOrder
{
    public class PurchaseOrderEndDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public int LineCount { get; set; }
        public DateTime EndDateTime { get; set; }
        public int? SupplierID { get; set; }
        public string Comment { get; set; }
    }
}
