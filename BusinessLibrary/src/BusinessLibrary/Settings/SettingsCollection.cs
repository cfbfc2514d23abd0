namespace BusinessLibrary.Settings {
    
    /// <summary>
    /// Class containing all user settings for the app, settings are split into categories in what
    /// part of the program they affect
    /// </summary>
    public class SettingsCollection {

        /// <summary>
        /// Method that initializes all settings
        /// </summary>
        /// <param name="handler">The handler that handles the single settings</param>
        public SettingsCollection(SettingsHandler handler) {
            this.Sync = new SettingSync(handler);
        }

        /// <summary>
        /// Gets the sync setting
        /// </summary>
        public SettingSync Sync {
            get;
        }
    }
}
