/*
 * Records one product history entry. The DataContract and DataMember marks put all six properties
 * into the serialized form, with Amount kept as text.
 */
using System;
using System.Runtime.Serialization;

namespace DTOLibrary
{
    [DataContract]
    public class HistoryDTO
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public int ProductID { get; set; }
        [DataMember]
        public string ProductNo { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string Amount { get; set; }
        [DataMember]
        public DateTime DateTime { get; set; }
    }
}
