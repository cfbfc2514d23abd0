/*
 * Transaction record serialized by data contract, with every instance property marked DataMember.
 * ActionID and ActionValues carry the action as text. The public constants supply fixed identifier
 * strings, several of them in plain, Start and End sets.
 */
using System;
using System.Runtime.Serialization;

namespace DTOLibrary
{
    [DataContract]
    public class Transaction
    {
        /// <summary>
        /// Stamps the creation time from DateTime.Now in local time. Data-contract deserialization
        /// does not run constructors, so received instances take DateTime from the payload instead.
        /// </summary>
        public Transaction()
        {
            DateTime = DateTime.Now;
        }

        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public DateTime DateTime { get; set; }
        [DataMember]
        public string? ActionID { get; set; }
        [DataMember]
        public string? ActionValues { get; set; }
        [DataMember]
        public DateTime? Uploaded { get; set; }
        [DataMember]
        public int? GroupID { get; set; }
        [DataMember]
        public bool Deleted { get; set; }

        /// <summary>
        /// Constants are compiled into every assembly that uses them, so changing a value means
        /// rebuilding those assemblies. The plain, Start and End strings are distinct and must
        /// match exactly.
        /// </summary>
        public const string STOCKTAKING_ID = "Telling";
        public const string STOCKTAKING_START_ID = "TellingStart";
        public const string STOCKTAKING_END_ID = "TellingSlutt";

        public const string PRINT_ID = "Utskrift";
        public const string PRINTQUE_ID = "UtskriftKø";

        public const string PRODUCTCHANGE_ID = "Endring";

        public const string COMPLAINT_ID = "Reklamasjon";

        public const string QUEBUSTING_ID = "Kasse";
        public const string QUEBUSTING_START_ID = "KasseStart";
        public const string QUEBUSTING_END_ID = "KasseSlutt";

        public const string PURCHASEORDER_ID = "Bestilling";
        public const string PURCHASEORDER_START_ID = "BestillingStart";
        public const string PURCHASEORDER_END_ID = "BestillingSlutt";

        public const string SELECTION_START_ID = "SmartutvalgStart";
        public const string SELECTION_ID = "Smartutvalg";
        public const string SELECTION_END_ID = "SmartutvalgSlutt";

        public const string CAMPAIGN_ID = "Kampanje";
        public const string CAMPAIGN_START_ID = "KampanjeStart";
        public const string CAMPAIGN_END_ID = "KampanjeSlutt";

        public const string DELETED = "Slettet";

    }
}
