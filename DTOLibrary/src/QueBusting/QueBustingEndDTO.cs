/*
 * Closes a QueBusting group with its end time, line count and a comment.
 */
using System;

namespace DTOLibrary.QueBusting
{
    public class QueBustingEndDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public DateTime EndDateTime { get; set; }
        public int LineCount { get; set; }
        public string Comment { get; set; }
    }
}
