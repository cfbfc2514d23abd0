/*
 * Closes a stock-taking group with its line count, its start and end as text plus the end as
 * DateTime, customer and supplier IDs, and a comment.
 */
using System;

namespace DTOLibrary.StockTaking
{
    public class EndRegisteredDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public int LineCount { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public DateTime EndDateTime { get; set; }
        public int CustomerID { get; set; }
        public int SupplierID { get; set; }
        public string Comment { get; set; }
    }
}
