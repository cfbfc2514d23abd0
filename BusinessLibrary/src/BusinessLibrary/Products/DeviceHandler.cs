using DTOLibrary.Device;
using System.Collections.Generic;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;

namespace BusinessLibrary.Products {

    /// <summary>
    /// Business class for handling devices
    /// </summary>
    public class DeviceHandler {
        private readonly IDeviceRepository repository;
        /// <summary>
        /// Method that initializes the database repository
        /// </summary>
        /// <param name="repository"></param>
        public DeviceHandler(IDeviceRepository repository) {
            this.repository = repository;
        }

        public DeviceHandler(DBContext context) : this(context.DeviceRepository) {
        }

        /// <summary>
        /// Gets the device that has the specified terminal code
        /// </summary>
        public DeviceDTO GetDevice() {
            return this.repository.GetDevice();
        }

        /// <summary>
        /// Gets all devices in the database that have the specified terminal code
        /// </summary>
        public List<DeviceDTO> GetAllDevices() {
            return this.repository.GetAllDevices();
        }

        /// <summary>
        /// Gets the device for the specified id
        /// </summary>
        public DeviceDTO Get(int id) {
            return this.repository.Get(id);
        }

        /// <summary>
        /// Inserts a device into the database
        /// </summary>
        /// <param name="dto"></param>
        public void Insert(DeviceDTO dto) {
            this.repository.Insert(dto);
        }

        /// <summary>
        /// Updates a device stored in the database
        /// </summary>
        public void Update(DeviceDTO dto) {
            this.repository.Update(dto);
        }
    }
}
