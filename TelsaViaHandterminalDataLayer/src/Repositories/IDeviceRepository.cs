/*
 * Declares device reads by ID, as a single device, or as all rows, in DeviceDTO form.
 */
using System.Collections.Generic;
using DTOLibrary.Device;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IDeviceRepository : IRepository<DeviceDTO>
    {

        DeviceDTO Get(int id);

		DeviceDTO GetDevice();

		List<DeviceDTO> GetAllDevices();
    }
}
