/*
 * Holds one stock-taking line of a group: a detail, its amount as text, and a deletion flag.
 */
namespace DTOLibrary.StockTaking
{
    public class RegisteredDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public int DetailID { get; set; }
        public string Amount { get; set; }
        public bool IsDeleted { get; set; }
    }
}
