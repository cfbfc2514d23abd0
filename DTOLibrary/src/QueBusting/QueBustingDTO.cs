/*
 * Holds one line of a QueBusting group: a detail, its amount and a deletion flag.
 */
namespace DTOLibrary.QueBusting
{
    public class QueBustingDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public int DetailID { get; set; }
        public decimal Amount { get; set; }
        public bool Deleted { get; set; }
    }
}
