/*
 * Reads and writes settings rows, each with a name, a text value, a decimal value and created and
 * updated stamps. ToDTO and ToEntity convert between SettingsEntity and SettingsDTO for the base
 * class. Lookups go by ID, by name or over all rows, all built on AllQueryable.
 */
using System.Linq;
using TelsaVia.Handterminal.DataLayer.Entities;
using DTOLibrary.Settings;
using System.Collections.Generic;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class SettingsRepository : RepositoryBase<SettingsEntity, SettingsDTO>, ISettingsRepository
    {
        public SettingsRepository(SQLite.SQLiteConnection connection) : base(connection) { }

        public SettingsDTO GetByID(int id)
        {
            // SingleOrDefault throws if more than one row has this ID, while GetCorresponding
            // below uses FirstOrDefault and accepts duplicates.
            return ToDTO(AllQueryable.SingleOrDefault(p => p.ID == id));
        }

        public List<SettingsDTO> GetAll()
        {
            return ToDTO(AllQueryable);
        }

        /// <summary>
        /// Lets the base class find the stored row that matches a DTO by its ID.
        /// </summary>
        protected override SettingsEntity GetCorresponding(SettingsDTO dto)
        {
            return AllQueryable.FirstOrDefault(ps => ps.ID == dto.ID);
        }

        public SettingsDTO GetByName(string setting)
        {
            ToDTO(AllQueryable).ToList();

            // Only the first row with this name is returned, so use GetAllByName when a name can
            // repeat.
            return ToDTO(AllQueryable.FirstOrDefault(s => s.Name == setting));
        }

        public List<SettingsDTO> GetAllByName(string name)
        {
            return ToDTO(AllQueryable.Where(s => s.Name == name));
        }

        protected override void ToDTO(SettingsEntity entity, SettingsDTO dto)
        {
            dto.ID = entity.ID;
            dto.Name = entity.Name;
            dto.TextValue = entity.TextValue;
            dto.DecimalValue = entity.DecimalValue;
            dto.Created = entity.Created;
            dto.Updated = entity.Updated;
        }

        protected override void ToEntity(SettingsDTO dto, SettingsEntity entity)
        {
            entity.ID = dto.ID;
            entity.Name = dto.Name;
            entity.TextValue = dto.TextValue;
            entity.DecimalValue = dto.DecimalValue;
            entity.Created = dto.Created;
            entity.Updated = dto.Updated;
        }
    }
}
