/*
 * Declares settings reads by ID or by name. GetByName returns one setting, while GetAllByName
 * returns every row with that name.
 */
using System.Collections.Generic;
using DTOLibrary.Settings;

namespace TelsaVia.Handterminal.DataLayer.Repositories
{
    public interface ISettingsRepository : IRepository<SettingsDTO>
    {
        List<SettingsDTO> GetAll();

		SettingsDTO GetByID(int id);

		SettingsDTO GetByName(string setting);

        List<SettingsDTO> GetAllByName(string setting);
    }
}
