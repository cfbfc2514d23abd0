/*
 * Lists suppliers as LookupValue items and maps a supplier name to its nullable number.
 */
using System.Collections.Generic;
using DTOLibrary;
using DTOLibrary.Suppliers;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface ISupplierRepository : IRepository<SupplierDTO>
    {

		List<LookupValue> GetAllSuppliers();
        
		int? GetSupplierNoFromSupplierName(string supplierName);
    }
}
