/*
 * Lists main groups as LookupValue items and maps a main group name back to its nullable number.
 */
using System.Collections.Generic;
using DTOLibrary;
using DTOLibrary.Groups;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IMainGroupRepository : IRepository<MainGroupDTO>
    {

        List<LookupValue> GetAllMainGroups();

        int? GetMainGroupNoFromMainGroup(string mainGroup);
    }
}
