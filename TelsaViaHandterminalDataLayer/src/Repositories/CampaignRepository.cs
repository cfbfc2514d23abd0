/*
 * Maps campaign rows in the local SQLite store to CampaignDTO objects and back, on top of
 * RepositoryBase, which supplies AllQueryable and the ToDTO overloads for one entity or a
 * sequence. Each lookup filters AllQueryable with LINQ and passes the match, or the filtered set,
 * to ToDTO. GetCorresponding, ToDTO and ToEntity are the overrides RepositoryBase declares.
 */
using System.Collections.Generic;
using System.Linq;
using DTOLibrary.Campaign;
using TelsaVia.Handterminal.DataLayer.Entities;
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class CampaignRepository : RepositoryBase<CampaignEntity, CampaignDTO>, ICampaignRepository
    {
        public CampaignRepository(SQLiteConnection connection) : base(connection) { }

        public List<CampaignDTO> GetAll()
        {
            return ToDTO(AllQueryable);
        }

        /// <summary>
        /// Returns only the first row with this line ID that FirstOrDefault meets; other rows on
        /// the same line are not returned.
        /// </summary>
        public CampaignDTO GetByLineID(int lineID)
        {
            return (ToDTO(AllQueryable.FirstOrDefault(c => c.LineID == lineID)));
        }

        /// <summary>
        /// A row counts as the same campaign only when its campaign, line and product detail IDs
        /// all match the arguments.
        /// </summary>
        public CampaignDTO GetSameCampaign(int campaignID, int lineID, int detailID)
        {
            return (ToDTO(AllQueryable.FirstOrDefault(c => c.CampaignID == campaignID && c.LineID == lineID && c.ProductDetailID == detailID)));
        }

        public List<CampaignDTO> GetByDetailID(int detailID)
        {
            return ToDTO(AllQueryable.Where(c => c.ProductDetailID == detailID));
        }

        /// <summary>
        /// Pairs a DTO with its stored row by the local key ID, not by CampaignID.
        /// </summary>
        protected override CampaignEntity GetCorresponding(CampaignDTO dto)
        {
            return AllQueryable.FirstOrDefault(c => c.ID == dto.ID);
        }

        /// <summary>
        /// Copies each mapped field; ToEntity lists the same fields, so a round trip keeps them
        /// all.
        /// </summary>
        protected override void ToDTO(CampaignEntity entity, CampaignDTO dto)
        {
            dto.ID = entity.ID;
            dto.CampaignID = entity.CampaignID;
            dto.LineID = entity.LineID;
            dto.ProductDetailID = entity.ProductDetailID;
            dto.CampaignName = entity.CampaignName;
            dto.CampaignDescription = entity.CampaignDescription;
            dto.FromDate = entity.FromDate;
            dto.ToDate = entity.ToDate;
            dto.Active = entity.Active;
            dto.CustomerClub = entity.CustomerClub;
        }

        protected override void ToEntity(CampaignDTO dto, CampaignEntity entity)
        {
            entity.ID = dto.ID;
            entity.CampaignID = dto.CampaignID;
            entity.LineID = dto.LineID;
            entity.ProductDetailID = dto.ProductDetailID;
            entity.CampaignName = dto.CampaignName;
            entity.CampaignDescription = dto.CampaignDescription;
            entity.FromDate = dto.FromDate;
            entity.ToDate = dto.ToDate;
            entity.Active = dto.Active;
            entity.CustomerClub = dto.CustomerClub;
        }
    }
}
