/*
 * Upserts cloud campaign lines into the local campaign table, asking for at most 500 lines after
 * the stored campaign rowversion. After the page is written, the stored rowversion moves to the
 * last line's value when ShouldUpdate returns true. A line is matched on campaign ID, line ID and
 * product detail ID, and a missing product detail ID is looked up as 0. A full page returns true,
 * while a null or empty reply returns false before rowsCount or the rowversion is touched.
 */
using BusinessLibrary;
using BusinessLibrary.Settings;
using DTOLibrary.Campaign;
using RetailLinkWebService.CloudService.Models.V6;

namespace no.telsavia.handterminal.BackgroundService
{
    public class CampaignSync : BaseSync
    {
        const int MAX_ROWS = 500;

        public CampaignSync(AndroidContext context, int? deviceID)
            : base(context, deviceID, false)
        {

        }

        protected override bool Synchronize()
        {
            byte[] lastUpdated = context.SettingsCollection.Sync.LastCampaignRowVersion;

            if (lastUpdated == null)
                lastUpdated = new byte[1];

            var cloudService = CreateCloudService();
            CloudCampaignModel_V6[] campaigns = cloudService.GetUnsyncedCampaigns((int)deviceID, lastUpdated, MAX_ROWS);

            if (campaigns == null || campaigns.Length == 0)
                return false;

            rowsCount = campaigns.Length;
            byte[] newLastUpdated = null;

            foreach (CloudCampaignModel_V6 campaign in campaigns)
            {
                newLastUpdated = campaign.Rowversion;

                CampaignDTO campaignDTO = MapToCampaignDTO(campaign);
                CampaignDTO dto = context.Campaign.GetSameCampaign(campaign.CampaignID, campaign.LineID, campaign.ProductDetailID ?? 0);

                if (dto != null)
                {
                    // The freshly mapped DTO replaces every field, so the existing row's ID must
                    // be carried over for Update to reach that row.
                    campaignDTO.ID = dto.ID;
                    context.Campaign.Update(campaignDTO);
                }
                else
                    context.Campaign.Insert(campaignDTO);
            }

            if (ShouldUpdate(newLastUpdated, context.SettingsCollection.Sync.LastCampaignRowVersion))
                context.SettingsCollection.Sync.LastCampaignRowVersion = newLastUpdated;

            return rowsCount >= MAX_ROWS;
        }
        /// <summary>
        /// Active is true only when Active is true and Deleted is not true: Active true with
        /// Deleted null gives true, Active null gives false, and Active true with Deleted true
        /// gives false.
        /// </summary>
        private CampaignDTO MapToCampaignDTO(CloudCampaignModel_V6 campaign)
        {
            return new CampaignDTO()
            {
                CampaignID = campaign.CampaignID,
                LineID = campaign.LineID,
                ProductDetailID = campaign.ProductDetailID,
                CampaignName = campaign.CampaignName,
                CampaignDescription = campaign.CampaignDescription,
                FromDateTime = campaign.FromDate,
                ToDateTime = campaign.ToDate,
                Active = campaign.Active == true && campaign.Deleted != true,
                CustomerClub = campaign.CustomerClubOnly
            };
        }
    }
}
