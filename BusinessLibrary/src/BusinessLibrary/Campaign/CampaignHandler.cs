/*
 * Gives callers access to stored campaigns: each method hands its arguments straight to an
 * ICampaignRepository and returns that repository's result unchanged, with no checks, caching or
 * extra logic here. The DBContext constructor takes the context's CampaignRepository and chains to
 * the other constructor, so both set the same single field.
 */
using System.Collections.Generic;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;
using DTOLibrary.Campaign;

namespace BusinessLibrary.Campaign
{
    public class CampaignHandler
    {
        ICampaignRepository repository;
        public CampaignHandler(DBContext dbContext)
            : this(dbContext.CampaignRepository)
        {
        }

        public CampaignHandler(ICampaignRepository repository)
        {
            this.repository = repository;
        }

        public CampaignDTO GetByLineID(int lineID)
        {
            return repository.GetByLineID(lineID);
        }

        public CampaignDTO GetSameCampaign(int campaignID, int lineID, int detailID)
        {
            return repository.GetSameCampaign(campaignID, lineID, detailID);
        }

        public List<CampaignDTO> GetByDetailID(int detailID)
        {
            return repository.GetByDetailID(detailID);
        }

        public List<CampaignDTO> GetAll()
        {
            return repository.GetAll();
        }

        public void Update(CampaignDTO campaignDTO)
        {
            repository.Update(campaignDTO);
        }

        public void Insert(CampaignDTO campaignDTO)
        {
            repository.Insert(campaignDTO);
        }

        /// <summary>
        /// Unlike BarcodeHandler.Delete, no Deleted flag is set here; what removal means is left to
        /// the repository's Delete.
        /// </summary>
        public void Delete(CampaignDTO dto)
        {
            repository.Delete(dto);
        }
    }
}
