using BusinessLibrary.Common;
using DTOLibrary.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLibrary.Settings {
    
    /// <summary>
    /// Support class for saving and reading user settings
    /// </summary>
    public class SettingsBase {

        protected readonly SettingsHandler Handler;

        /// <summary>
        /// Creates an instance of this class
        /// </summary>
        /// <param name="settingsHandler">The handler for reading and storing single settings</param>
        public SettingsBase(SettingsHandler settingsHandler) {
            Handler = settingsHandler;
        }

        /// <summary>
        /// Reads as string from database
        /// </summary>
        /// <param name="name">Name of setting</param>
        /// <param name="defaultValue">Default return value if the setting is not found</param>
        internal string ReadString(string name, string defaultValue) {

            SettingsDTO settingsItem = Handler.Get(name);
            if (settingsItem != null) {
                return settingsItem.TextValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads a value as a decimal
        /// </summary>
        /// <param name="name">Name of setting</param>
        /// <param name="defaultValue">Default return value if the setting is not found</param>
        internal decimal? ReadDecimal(string name, decimal? defaultValue) {

            SettingsDTO settingsItem = Handler.Get(name);
            if (settingsItem != null) {
                return settingsItem.DecimalValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Writes a string value
        /// </summary>
        /// <param name="name">Name of setting</param>
        /// <param name="stringValue">Value to store</param>
        internal void WriteString(string name, string stringValue) {

            var setting = GetSettingsRow(name);
            setting.TextValue = stringValue;
            setting.Updated = DateTime.Now;
            Handler.Update(setting);
        }
        /// <summary>
        /// Writes a value as a decimal
        /// </summary>
        /// <param name="name">Name of setting</param>
        /// <param name="decimalValue">Value to store</param>
        internal void WriteDecimal(string name, decimal? decimalValue) {

            var setting = GetSettingsRow(name);
            setting.DecimalValue = decimalValue;
            setting.Updated = DateTime.Now;
            Handler.Update(setting);
        }

        /// <summary>
        /// Retrieves a settings row that matches given name and returns database object.
        /// If more rows match the name, the extra rows are logged and deleted. A missing
        /// row is created. Throws an exception if the name is blank.
        /// </summary>
        /// <param name="name">Name of setting value</param>
        /// <returns>SettingsDTO object with values from name in database</returns>
        internal SettingsDTO GetSettingsRow(string name) {
            if(String.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Navn kan ikke være blankt");

            List<SettingsDTO> settingsDTos = Handler.GetAllByName(name);
            SettingsDTO settingsDTO = settingsDTos.FirstOrDefault();
            if (settingsDTos.Count > 1) {
                TsLog.LogError("SettingsBase", "Setting med navn \"" + name + "\" har " + settingsDTos.Count + " forekomster!");
                foreach (var dto in settingsDTos) {
                    if (dto != settingsDTO)
                        Handler.Delete(dto);
                }
            }
            if (settingsDTO == null) {
                settingsDTO = new SettingsDTO();
                settingsDTO.Name = name;
                settingsDTO.Created = DateTime.Now;
                settingsDTO.Updated = settingsDTO.Created;
                Handler.Insert(settingsDTO);
            }
            return settingsDTO;
        }
    }
}
