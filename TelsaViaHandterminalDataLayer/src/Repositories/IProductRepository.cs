/*
 * Declares product reads in SimpleProduct form, plus name-to-number lookups for groups and
 * suppliers. Several of these lookups are also declared on the group and supplier repositories,
 * and search takes an expired flag along with the text.
 */
using System.Collections.Generic;
using DTOLibrary;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IProductRepository : IRepository<SimpleProduct>
    {
        List<SimpleProduct> GetAll();

		SimpleProduct Get(int id);

		SimpleProduct GetFromDetailID(int detailID);

		List<string> GetSubGroupsFromMainGroupNo(int mainGroupNo);

		int? GetMainGroupNoFromMainGroup(string mainGroup);

		int? GetSubGroupNoFromSubGroup(string subGroup);

		List<string> GetAllSuppliers();
        
		int? GetSupplierNoFromSupplierName(string supplierName);

        List<SimpleProduct> GetFromSearch(string searchText, bool expired);

        int Count();
    }
}
