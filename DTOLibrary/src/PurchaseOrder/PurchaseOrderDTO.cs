/*
 * Holds one order line: a detail and its amount within a group, with a deletion flag.
 */
namespace DTOLibrary.PurchaseOrder
{
    public class PurchaseOrderDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public int DetailID { get; set; }
        public decimal Amount { get; set; }
        public bool IsDeleted { get; set; }
    }
}
