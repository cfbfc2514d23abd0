/*
 * Maps main-group rows between MainGroupEntity and MainGroupDTO for the shared repository base,
 * and offers lookups of main-group numbers and names. GetAllMainGroups builds a number-to-name
 * dictionary on its first call and keeps it in mainGroupCache. GetMainGroupNoFromMainGroup fills
 * that cache through the same method when needed and then searches it from name to number. Both
 * lookups read only the cache, so rows added after it is filled are not seen through them.
 */
using TelsaVia.Handterminal.DataLayer.Entities;
using System.Linq;
using System.Collections.Generic;
using DTOLibrary;
using DTOLibrary.Groups;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class MainGroupRepository : RepositoryBase<MainGroupEntity, MainGroupDTO>, IMainGroupRepository
    {
        /// <summary>
        /// Null until the first lookup, then one entry per distinct non-null MaingroupNo; nothing
        /// in this class rebuilds it.
        /// </summary>
        private Dictionary<int?, string> mainGroupCache; // Cache
        public MainGroupRepository(SQLite.SQLiteConnection connection) : base(connection)
        {
        }

        protected override MainGroupEntity GetCorresponding(MainGroupDTO dto)
        {
            return AllQueryable.FirstOrDefault(ps => ps.ID == dto.ID);
        }

        public List<LookupValue> GetAllMainGroups()
        {
            if (mainGroupCache == null)
            {
                // Initialiser cache
                mainGroupCache = GetQueryable<MainGroupEntity>()
                .Where(mg => mg.MaingroupNo != null) // Kun medtag entiteter med MaingroupNo
                .GroupBy(r => r.MaingroupNo)
                .OrderBy(g => g.Key)
                .ToDictionary(
                    x => x.Key,
                    x => x.FirstOrDefault()?.Maingroup
                    );
            }

            return mainGroupCache.Select(v=> new LookupValue(v.Key.GetValueOrDefault(),v.Value)).ToList();
        }

        public int? GetMainGroupNoFromMainGroup(string mainGroup)
        {
            // Brug cache
            if (mainGroupCache == null)
                GetAllMainGroups();
            // Yields null when no name matches, and the first matching key when one name appears
            // under several numbers.
            return mainGroupCache.Where(g => g.Value == mainGroup).Select(g => g.Key).FirstOrDefault();
        }

        protected override void ToDTO(MainGroupEntity entity, MainGroupDTO dto)
        {
            dto.ID = entity.ID;
            dto.Name = entity.Maingroup;
            dto.No = entity.MaingroupNo;
        }

        protected override void ToEntity(MainGroupDTO dto, MainGroupEntity entity)
        {
            entity.ID = dto.ID;
            entity.MaingroupNo = dto.No;
            entity.Maingroup = dto.Name;
        }
    }
}
