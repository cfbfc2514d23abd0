/*
 * Lists storages as LookupValue items and maps a storage name to its nullable number.
 */
using System.Collections.Generic;
using DTOLibrary;
using DTOLibrary.Storage;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IStorageRepository : IRepository<StorageDTO>
    {

		List<LookupValue> GetAllStorages();
        
		int? GetStorageNoFromStorageName(string storageName);
    }
}
