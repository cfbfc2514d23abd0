/*
 * Reads supplier rows from SQLite and maps them to and from DTOs for the shared repository base.
 * GetAllSuppliers builds a per-instance number-to-name cache on its first call and returns lookup
 * values from it. GetSupplierNoFromSupplierName reads that same cache, so it depends on
 * GetAllSuppliers having run.
 */
using System.Collections.Generic;
using System.Linq;
using DTOLibrary;
using DTOLibrary.Suppliers;
using SQLite;
using TelsaVia.Handterminal.DataLayer.Entities;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class SupplierRepository : RepositoryBase<SupplierEntity, SupplierDTO>, ISupplierRepository
    {
        public SupplierRepository(SQLiteConnection connection) : base(connection)
        { }

        private Dictionary<int?, string> supplierCache;

        /// <summary>
        /// Pairs a DTO with its stored row by ID and returns null when no row has that ID.
        /// </summary>
        protected override SupplierEntity GetCorresponding(SupplierDTO dto)
        {
            return AllQueryable.FirstOrDefault(ps => ps.ID == dto.ID);
        }

        public List<LookupValue> GetAllSuppliers()
        {

            if (supplierCache == null)
            {
                // Rows with a null number are skipped, and duplicate numbers collapse to the first
                // row's name; for example, rows (5,"A"), (5,"B") and (7,"C") become {5:"A",
                // 7:"C"}.
                supplierCache = GetQueryable<SupplierEntity>()
                .Where(s => s.No != null)
                .GroupBy(s => s.No)
                .OrderBy(g => g.Key)
                .ToDictionary(x => x.Key, x => x.FirstOrDefault()?.Name);
            }

            return supplierCache
                    .Select(v => new LookupValue(v.Key ?? 0, v.Value))
                    .ToList();
        }

        public int? GetSupplierNoFromSupplierName(string supplierName)
        {
            // If several numbers share the name, the first entry in dictionary order wins; if none
            // matches, the result is null.
            return (from p in supplierCache
                    where p.Value == supplierName
                    select p.Key).FirstOrDefault();
        }

        protected override void ToDTO(SupplierEntity entity, SupplierDTO dto)
        {
            dto.ID = entity.ID;
            dto.Name = entity.Name;
            dto.No = entity.No;
        }

        protected override void ToEntity(SupplierDTO dto, SupplierEntity entity)
        {
            entity.ID = dto.ID;
            entity.Name = dto.Name;
            entity.No = dto.No;
        }
    }
}
