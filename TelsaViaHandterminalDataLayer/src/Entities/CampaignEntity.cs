/*
 * Maps one row of the campaigns table for sqlite-net, binding each property to the column named in
 * its Column attribute. ID is a local key that SQLite fills in on insert, and it is separate from
 * CampaignID.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("campaigns")]
    public class CampaignEntity
    {

        [PrimaryKey, AutoIncrement]
        [Column("id")]
        public int ID { get; set; }

        [Column("campaignID")]
        public int CampaignID { get; set; }

        [Column("lineID")]
        public int LineID { get; set; }

        [Column("productDetailID")]
        public int? ProductDetailID { get; set; }

        [Column("campaignName")]
        public string CampaignName { get; set; }

        [Column("campaignDescription")]
        public string CampaignDescription { get; set; }

        /// <summary>
        /// Both dates are kept as plain text, and nothing here parses them.
        /// </summary>
        [Column("fromDate")]
        public string FromDate { get; set; }

        [Column("toDate")]
        public string ToDate { get; set; }

        [Column("active")]
        public bool? Active { get; set; }

        [Column("customerClub")]
        public bool CustomerClub { get; set; }


    }
}
