/*
 * Maps deviceSettings rows as named settings, each holding a text value, a decimal value or both,
 * plus created and updated times.
 */
using System;
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("deviceSettings")]
    public class SettingsEntity
    {
        [PrimaryKey, AutoIncrement]
        [Column("settings_id")]
        public int ID
        {
            get;
            set;
        }

        /// <summary>
        /// Name is the value that settings are looked up by, but it has no Unique attribute, so
        /// several rows may share one name, which is why ISettingsRepository has both GetByName and
        /// GetAllByName.
        /// </summary>
        [NotNull]
        [Column("name")]
        public string Name
        {
            get;
            set;
        }

        [Column("textValue")]
        public string TextValue
        {
            get;
            set;
        }

        [Column("decimalValue")]
        public decimal? DecimalValue
        {
            get;
            set;
        }

        [Column("created")]
        public DateTime Created
        {
            get;
            set;
        }

        [Column("updated")]
        public DateTime Updated
        {
            get;
            set;
        }
    }
}
