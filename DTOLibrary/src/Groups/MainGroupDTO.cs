/*
 * Pairs a main group's optional number with its name.
 */
namespace DTOLibrary.Groups
{
    public class MainGroupDTO
    {
        public int ID { get; set; }
        public int? No { get; set; }
        public string Name { get; set; }
    }
}
