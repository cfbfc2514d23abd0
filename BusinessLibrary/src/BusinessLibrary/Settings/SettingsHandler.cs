using DTOLibrary.Settings;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelsaVia.Handterminal.DataLayer;
using TelsaVia.Handterminal.DataLayer.Repositories;

namespace BusinessLibrary.Settings {

    /// <summary>
    /// Settings class for all settings not saved to the cloud server
    /// </summary>
    public class SettingsHandler {
        private readonly ISettingsRepository repository;

        /// <summary>
        /// Initializes an instance of this class using a repository for
        /// all database transactions.
        /// </summary>
        /// <param name="repository"></param>
        public SettingsHandler(ISettingsRepository repository) {
            this.repository = repository;
        }

        public SettingsHandler(DBContext context) : this(context.SettingsRepository) {
        }

        /// <summary>
        /// Retrieves the device name
        /// </summary>
        public string DeviceName {
            get {
                return GetText("DeviceName");
            }
            set {
                SetText("DeviceName", value);
            }
        }

        /// <summary>
        /// Gets the name of the store this is now scanning for.
        /// </summary>
        public string StoreName {
            get {
                return GetText("StoreName");
            }
            set {
                SetText("StoreName", value);
            }
        }

        /// <summary>
        /// Returns a settings row from database matching the specified ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public SettingsDTO Get(int id) {
            return this.repository.GetByID(id);
        }

        /// <summary>
        /// Returns a settings row from database matching the specified name
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public SettingsDTO Get(string setting) {
            return this.repository.GetByName(setting);
        }

        /// <summary>
        /// Returns a list of all settings in this program
        /// </summary>
        /// <returns></returns>
        public List<SettingsDTO> GetAll() {
            return this.repository.GetAll();
        }

        /// <summary>
        /// Returns a list of all settings with the same name,
        /// Should only be one
        /// </summary>
        /// <param name="name">Name containing search phrase</param>
        /// <returns></returns>
        public List<SettingsDTO> GetAllByName(string name) {
            return this.repository.GetAllByName(name);
        }

        /// <summary>
        /// Retrieves a specific setting as a string, without converting it to any type
        /// </summary>
        /// <param name="name">Name of the setting to retrieve</param>
        /// <returns>The text stored in the setting, null if no such setting exist</returns>
        public string GetText(string name) {
            SettingsDTO setting = Get(name);
            if (setting == null) {
                return null;
            }
            return setting.TextValue;
        }

        /// <summary>
        /// Retrieves a specific setting as a string, without converting it to any type
        /// </summary>
        /// <param name="name">Name of the setting to retrieve</param>
        /// <returns>The text stored in the setting, null if no such setting exist</returns>
        public async Task<string> GetTextAsync(string name) {

            return await Task.Run(() => {
                return GetText(name);
            });
        }
        /// <summary>
        /// Inserts a settings row in database 
        /// </summary>
        /// <param name="dto"></param>
        public void Insert(SettingsDTO dto) {
            this.repository.Insert(dto);
        }

        /// <summary>
        /// Stores a specific setting as a string, creating the setting if it does not exist
        /// </summary>
        /// <param name="settingName">Name of the setting to store</param>
        /// <param name="value">The text to store in the setting</param>
        public void SetText(string settingName, string value) {
            SettingsDTO setting = Get(settingName);
            if (setting == null) {
                setting = new SettingsDTO {
                    Name = settingName,
                    TextValue = value
                };
                Insert(setting);
            } else {
                setting.TextValue = value;
                Update(setting);
            }
        }

        /// <summary>
        /// Stores a specific setting as a string, creating the setting if it does not exist
        /// </summary>
        /// <param name="settingName">Name of the setting to store</param>
        /// <param name="value">The text to store in the setting</param>
        public async Task SetTextAsync(string settingName, string value) {

            await Task.Run(() => { SetText(settingName, value); return; });
        }

        /// <summary>
        /// Upades a row in database with new values in dto
        /// </summary>
        /// <param name="dto"></param>
        public void Update(SettingsDTO dto) {
            this.repository.Update(dto);
        }

        /// <summary>
        /// Deletes the provided row as a settings object from the database
        /// </summary>
        /// <param name="settingsToRemove">The settings object to delete</param>
        public void Delete(SettingsDTO settingsToRemove) {

            this.repository.Delete(settingsToRemove);
        }
    }
}
