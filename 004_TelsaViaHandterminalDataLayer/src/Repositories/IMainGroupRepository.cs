using System.Collections.Generic;
using TelsaVia.Handterminal.DTOLibrary;
using TelsaVia.Handterminal.DTOLibrary.Groups;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface IMainGroupRepository : IRepository<MainGroupDTO>
    {

        List<LookupValue> GetAllMainGroups();

        int? GetMainGroupNoFromMainGroup(string mainGroup);
    }
}
