/*
 * Records the start time of a stock-taking group.
 */
using System;

namespace DTOLibrary.StockTaking
{
    public class StartRegisteredDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public DateTime StartDateTime { get; set; }
    }
}
