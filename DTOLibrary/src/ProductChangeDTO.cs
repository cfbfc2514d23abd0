/*
 * Sets a named property of a product detail to a new value of any type.
 */
namespace DTOLibrary
{
    public class ProductChangeDTO
    {
        public int ID { get; set; }
        public int DetailID { get; set; }
        public int? GroupID { get; set; }
        public string PropertyName { get; set; }
        public object NewValue { get; set; }
    }
}
