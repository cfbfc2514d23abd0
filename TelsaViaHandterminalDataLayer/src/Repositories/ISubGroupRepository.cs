/*
 * Lists the subgroups under one main group number as LookupValue items and maps a subgroup name to
 * its nullable number.
 */
using System.Collections.Generic;
using DTOLibrary;
using DTOLibrary.Groups;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface ISubGroupRepository : IRepository<SubGroupDTO>
    {

		List<LookupValue> GetSubGroupsFromMainGroupNo(int mainGroupNo);

		int? GetSubGroupNoFromSubGroup(string subGroup);
    }
}
