/*
 * Pairs a storage's name with its optional number.
 */
namespace DTOLibrary.Storage
{
    public class StorageDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int? No { get; set; }
    }
}
