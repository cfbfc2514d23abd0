/*
 * Holds a subgroup's optional number and name, linked to its main group by number.
 */
namespace DTOLibrary.Groups
{
    public class SubGroupDTO
    {
        public int ID { get; set; }
        public int? No { get; set; }
        public string Name { get; set; }
        public int? MainGroupNo { get; set; }
    }
}
