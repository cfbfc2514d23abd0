/*
 * Pairs a supplier's name with its optional number.
 */
namespace DTOLibrary.Suppliers
{
    public class SupplierDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? No { get; set; }
    }
}
