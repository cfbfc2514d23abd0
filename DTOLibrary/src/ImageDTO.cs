/*
 * Holds an image's raw bytes together with a path.
 */
namespace DTOLibrary
{
    public class ImageDTO
    {
        public int ID { get; set; }
        public string Path { get; set; }
        public byte[] ImageData { get; set; }
    }
}
