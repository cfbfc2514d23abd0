using DTOLibrary;
using System.Collections.Generic;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;

namespace BusinessLibrary.Products {

    /// <summary>
    /// Business class that handles storages
    /// </summary>
    public class StorageHandler {
        private readonly IStorageRepository repository;

        /// <summary>
        /// Method that initializes the repository to be used by this class
        /// </summary>
        /// <param name="repository"></param>
        public StorageHandler(IStorageRepository repository) {
            this.repository = repository;
        }

        public StorageHandler(DBContext context) : this(context.StorageRepository) {
        }

        /// <summary>
        /// Gets a list of all storages from the database
        /// </summary>
        public List<LookupValue> GetAllStorages() {
            return this.repository.GetAllStorages();
        }

        /// <summary>
        /// Gets the storage no for the specified storage
        /// </summary>
        /// <param name="storageName">The name of the storage</param>
        public int? GetStorageNoFromStorageName(string storageName) {
            return this.repository.GetStorageNoFromStorageName(storageName);
        }
    }
}
