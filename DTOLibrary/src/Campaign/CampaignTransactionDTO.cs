/*
 * Carries a new value of any type for one detail, flagged by IsPercent.
 */
namespace DTOLibrary.Campaign
{
    public class CampaignTransactionDTO
    {
        public int ID { get; set; }
        public int DetailID { get; set; }
        public bool IsPercent { get; set; }
        public object NewValue { get; set; }
    }
}
