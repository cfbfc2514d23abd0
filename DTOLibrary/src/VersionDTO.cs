/*
 * Pairs a record ID with an integer version number.
 */
namespace DTOLibrary
{
    public class VersionDTO
    {
        public int ID { get; set; }
        public int Version { get; set; }
    }
}
