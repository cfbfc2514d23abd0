/*
 * Reads sub-group rows from SQLite and maps them to and from DTOs for the shared repository base.
 * It also keeps a per-instance cache of sub-groups keyed by number. That cache is filled on the
 * first call to GetSubGroupsFromMainGroupNo and then serves main-group filtering and
 * name-to-number lookups.
 */
using System.Collections.Generic;
using System.Linq;
using DTOLibrary;
using TelsaVia.Handterminal.DataLayer.Entities;
using DTOLibrary.Groups;
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class SubGroupRepository : RepositoryBase<SubGroupEntity, SubGroupDTO>, ISubGroupRepository
    {
        public SubGroupRepository(SQLiteConnection connection) : base(connection)
        { }

        private Dictionary<int?, string> mainGroupCache;
        private Dictionary<int?, SubGroupEntity> subGroupCache;
        private Dictionary<int?, string> supplierCache;

        /// <summary>
        /// Pairs a DTO with its stored row by ID and returns null when no row has that ID.
        /// </summary>
        protected override SubGroupEntity GetCorresponding(SubGroupDTO dto)
        {
            return AllQueryable.FirstOrDefault(ps => ps.ID == dto.ID);
        }

        public List<LookupValue> GetSubGroupsFromMainGroupNo(int mainGroupNo)
        {
            // The cache is built once per instance and never rebuilt, so later database changes do
            // not show here; rows with a null number are dropped, and duplicate numbers keep only
            // the first row.
            if (subGroupCache == null)
            {
                subGroupCache = GetQueryable<SubGroupEntity>()
                    .Where(mg => mg.No != null)
                    .GroupBy(r => r.No)
                    .OrderBy(g => g.Key)
                    .ToDictionary(x => x.Key, x => x.FirstOrDefault());
            }

            return subGroupCache.Values
                    .Where(v => v.MainGroupNo == mainGroupNo)
                    .Select(v => new LookupValue(v.No ?? 0, v.Name))
                    .ToList();
        }

        public int? GetSubGroupNoFromSubGroup(string subGroup)
        {
            // This reads the cache built by GetSubGroupsFromMainGroupNo, so that method must run
            // first; if no name matches, the result is null.
            return (from p in subGroupCache
                    where p.Value.Name == subGroup
                    select p.Key).FirstOrDefault();
        }

        protected override void ToDTO(SubGroupEntity entity, SubGroupDTO dto)
        {
            dto.ID = entity.ID;
            dto.Name = entity.Name;
            dto.No = entity.No;
            dto.MainGroupNo = entity.MainGroupNo;
        }

        protected override void ToEntity(SubGroupDTO dto, SubGroupEntity entity)
        {
            entity.ID = dto.ID;
            entity.Name = dto.Name;
            entity.No = dto.No;
            entity.MainGroupNo = dto.MainGroupNo;
        }
    }
}
