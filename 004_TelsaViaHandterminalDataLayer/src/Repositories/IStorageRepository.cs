using System.Collections.Generic;
using TelsaVia.Handterminal.DTOLibrary;
using TelsaVia.Handterminal.DTOLibrary.Storage;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IStorageRepository : IRepository<StorageDTO>
    {

		List<LookupValue> GetAllStorages();
        
		int? GetStorageNoFromStorageName(string storageName);
    }
}
