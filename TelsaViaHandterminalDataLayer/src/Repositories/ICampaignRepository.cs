/*
 * Declares campaign reads in CampaignDTO form: all campaigns, by line, by detail ID, or a single
 * match on campaign, line and detail together.
 */
using System.Collections.Generic;
using TelsaVia.Handterminal.DataLayer.Entities;
using DTOLibrary.Campaign;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface ICampaignRepository : IRepository<CampaignDTO>
    {
        List<CampaignDTO> GetAll();

        CampaignDTO GetByLineID(int lineID);

        List<CampaignDTO> GetByDetailID(int detailID);

        CampaignDTO GetSameCampaign(int campaignID, int lineID, int detailID);
	}
}
