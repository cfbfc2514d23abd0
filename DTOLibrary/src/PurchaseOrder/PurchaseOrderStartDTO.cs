/*
 * Records the moment an order group starts, keyed by the group's ID.
 */
using System;

namespace DTOLibrary.PurchaseOrder
{
    public class PurchaseOrderStartDTO
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public DateTime StartDateTime { get; set; }
    }
}
