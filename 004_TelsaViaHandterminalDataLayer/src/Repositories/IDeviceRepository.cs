using System.Collections.Generic;
using TelsaVia.Handterminal.DTOLibrary.Device;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IDeviceRepository : IRepository<DeviceDTO>
    {

        DeviceDTO Get(int id);

		DeviceDTO GetDevice();

		List<DeviceDTO> GetAllDevices();
    }
}
