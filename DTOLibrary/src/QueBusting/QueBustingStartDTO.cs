/*
 * Records the start time of a QueBusting group, keyed by group.
 */
using System;

namespace DTOLibrary.QueBusting
{
    public class QueBustingStartDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public DateTime StartDateTime { get; set; }
    }
}
