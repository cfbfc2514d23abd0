/*
 * Keeps a single schema version number in its own table. The constructor creates that table so the
 * version can be read during startup. The Version property reads the number from the first row and
 * treats a missing row as 0. Its setter inserts a row when none exists, then writes the value.
 */
using System.Linq;

using TelsaVia.Handterminal.DataLayer.Entities;
using DTOLibrary;
using System;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class VersionRepository : RepositoryBase<VersionEntity, VersionDTO>
    {
        public VersionRepository(SQLite.SQLiteConnection connection) : base(connection)
        {
            // Tabelet skal bruges på opstart, så det er med det samme oprettet
            CreateTableIfNotExist();
        }

        public int Version
        {
            get
            {
                return (Get()?.Version) ?? 0; // Hvis der ikke er nogen versionsrække, så er der version 0
            }
            set
            {
                // Get reads only the first row, so if several rows exist only that one is changed.
                var dto = Get();
                if (dto == null)
                {
                    // A blank row is inserted first, and the value is then assigned and written by
                    // Update below.
                    dto = new VersionDTO();
                    Insert(dto);
                }

                dto.Version = value;
                Update(dto);
            }
        }

        public VersionDTO Get()
        {
            return ToDTO(AllQueryable.FirstOrDefault());
        }

        protected override VersionEntity GetCorresponding(VersionDTO dto)
        {
            return AllQueryable.FirstOrDefault(ps => ps.ID == dto.ID);
        }

        protected override void ToDTO(VersionEntity entity, VersionDTO dto)
        {
            dto.ID = entity.ID;
            // The DTO's Version property maps to the entity column VersionID.
            dto.Version = entity.VersionID;
        }

        protected override void ToEntity(VersionDTO dto, VersionEntity entity)
        {
            entity.ID = dto.ID;
            entity.VersionID = dto.Version;
        }
    }
}
