using System.Collections.Generic;
using TelsaVia.Handterminal.DTOLibrary;
using TelsaVia.Handterminal.DTOLibrary.Suppliers;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface ISupplierRepository : IRepository<SupplierDTO>
    {

		List<LookupValue> GetAllSuppliers();
        
		int? GetSupplierNoFromSupplierName(string supplierName);
    }
}
