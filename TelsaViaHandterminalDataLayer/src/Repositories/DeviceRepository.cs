/*
 * Reads device records from the local SQLite store as DeviceDTO objects and maps them back, using
 * the queryable and conversion helpers of RepositoryBase.
 */
using System.Collections.Generic;
using System.Linq;
using DTOLibrary.Device;
using TelsaVia.Handterminal.DataLayer.Entities;
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public class DeviceRepository : RepositoryBase<DeviceEntity, DeviceDTO>, IDeviceRepository
    {
        public DeviceRepository(SQLiteConnection connection) : base(connection) { }

        /// <summary>
        /// Looks up by the local key ID, not by DeviceID.
        /// </summary>
        public DeviceDTO Get(int id)
        {
            return ToDTO(AllQueryable.FirstOrDefault(d => d.ID == id));
        }
        /// <summary>
        /// Takes the first row with no filter or ordering; with several rows, which one comes back
        /// depends on the order SQLite returns them.
        /// </summary>
        public DeviceDTO GetDevice()
        {
            return ToDTO(AllQueryable.FirstOrDefault());
        }
        public List<DeviceDTO> GetAllDevices()
        {
            return ToDTO(AllQueryable);
        }

        /// <summary>
        /// Same ID match as Get, as the override RepositoryBase declares for pairing a DTO with its
        /// stored row.
        /// </summary>
        protected override DeviceEntity GetCorresponding(DeviceDTO dto)
        {
            return AllQueryable.FirstOrDefault(d => d.ID == dto.ID);
        }

        /// <summary>
        /// Field list matches ToEntity field for field, so RowVersion and BlockedState come back
        /// unchanged after a round trip.
        /// </summary>
        protected override void ToDTO(DeviceEntity entity, DeviceDTO dto)
        {
            dto.ID = entity.ID;
            dto.DeviceID = entity.DeviceID;
            dto.ChainStoreID = entity.ChainStoreID;
            dto.HardwareID = entity.HardwareID;
            dto.Alias = entity.Alias;
            dto.Model = entity.Model;
            dto.OS = entity.OS;
            dto.RowVersion = entity.RowVersion;
            dto.AppVersion = entity.AppVersion;
            dto.BlockedState = entity.BlockedState;
        }

        protected override void ToEntity(DeviceDTO dto, DeviceEntity entity)
        {
            entity.ID = dto.ID;
            entity.DeviceID = dto.DeviceID;
            entity.ChainStoreID = dto.ChainStoreID;
            entity.HardwareID = dto.HardwareID;
            entity.Alias = dto.Alias;
            entity.Model = dto.Model;
            entity.OS = dto.OS;
            entity.RowVersion = dto.RowVersion;
            entity.AppVersion = dto.AppVersion;
            entity.BlockedState = dto.BlockedState;
        }
    }
}
