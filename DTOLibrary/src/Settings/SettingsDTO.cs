/*
 * Holds a named setting with a text value, an optional decimal value, and its creation and update
 * times.
 */
using System;

namespace DTOLibrary.Settings
{
    public class SettingsDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string TextValue { get; set; }
        public decimal? DecimalValue { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
    }
}
