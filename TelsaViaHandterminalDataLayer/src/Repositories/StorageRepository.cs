/*
 * Builds a lookup list of storage locations from the local SQLite store and keeps it cached for
 * the life of the repository. GetAllStorages fills the cache on its first call.
 * GetStorageNoFromStorageName reads that cache, so GetAllStorages has to run first.
 */
using System.Collections.Generic;
using System.Linq;
using DTOLibrary;
using DTOLibrary.Storage;
using TelsaVia.Handterminal.DataLayer.Entities;
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class StorageRepository : RepositoryBase<StorageEntity, StorageDTO>, IStorageRepository
    {
        public StorageRepository(SQLiteConnection connection) : base(connection) { }

        Dictionary<int?, string> storageCache;
        public List<LookupValue> GetAllStorages()
        {
            if (storageCache == null)
            {
                // Drops rows with no number or a blank name, groups by number and keeps the first
                // name in each group: rows (3,"Back"), (3,"Cellar"), (1,"Front") give 1→"Front"
                // and 3→"Back".
                storageCache = (from x in (GetQueryable<StorageEntity>().Where(s => s.No != null && s.Name.Trim() != ""))
                                group x by x.No into g
                                orderby g.Key
                                select g).ToDictionary(x => x.Key, x => x.FirstOrDefault()?.Name);
            }
            return storageCache.Select(v => new LookupValue(v.Key.GetValueOrDefault(), v.Value)).ToList();
        }
        /// <summary>
        /// Reverse lookup by exact name; returns null when no cached entry matches.
        /// </summary>
        public int? GetStorageNoFromStorageName(string storageName)
        {
            return storageCache.Where(p => p.Value == storageName).Select(p => p.Key).FirstOrDefault();
        }
        protected override StorageEntity GetCorresponding(StorageDTO dto)
        {
            return AllQueryable.FirstOrDefault(ps => ps.ID == dto.ID);
        }

        protected override void ToDTO(StorageEntity entity, StorageDTO dto)
        {
            dto.ID = entity.ID;
            dto.Name = entity.Name;
            dto.No = entity.No;
        }

        protected override void ToEntity(StorageDTO dto, StorageEntity entity)
        {
            entity.ID = dto.ID;
            entity.Name = dto.Name;
            entity.No = dto.No;
        }
    }
}
