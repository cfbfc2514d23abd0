using DTOLibrary;
using System.Collections.Generic;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;

namespace BusinessLibrary.Products {

    /// <summary>
    /// Business class that handles suppliers
    /// </summary>
    public class SupplierHandler {
        private readonly ISupplierRepository repository;
        /// <summary>
        /// Initializes this class with a repository
        /// </summary>
        /// <param name="repository"></param>
        public SupplierHandler(ISupplierRepository repository) {
            this.repository = repository;
        }

        public SupplierHandler(DBContext context) : this(context.SupplierRepository) {
        }

        /// <summary>
        /// Gets a list of all supplier from database
        /// </summary>
        public List<LookupValue> GetAllSuppliers() {
            return this.repository.GetAllSuppliers();
        }

        /// <summary>
        /// Gets the supplier no matching the supplier name
        /// </summary>
        /// <param name="supplierName">The name to find supplier for</param>
        public int? GetSupplierNoFromSupplierName(string supplierName) {
            return this.repository.GetSupplierNoFromSupplierName(supplierName);
        }
    }
}
