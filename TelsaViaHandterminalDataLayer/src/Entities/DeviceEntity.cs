/*
 * Maps the device table for sqlite-net, with one row per device holding its hardware identity,
 * store link, app version and block state.
 */
using SQLite;

namespace TelsaVia.Handterminal.DataLayer.Entities
{
    [Table("device")]
    public class DeviceEntity
    {
        /// <summary>
        /// The key has no AutoIncrement, so the caller must set ID before inserting, and a second
        /// row with the same ID fails the primary key constraint.
        /// </summary>
        [PrimaryKey, Column("id")]
        public int ID
        {
            get;
            set;
        }

        [Column("DeviceID")]
        public int? DeviceID
        {
            get;
            set;
        }

        [Column("chainstore_id")]
        public int ChainStoreID
        {
            get;
            set;
        }

        /// <summary>
        /// NotNull makes sqlite-net reject any insert or update whose HardwareID is null.
        /// </summary>
        [NotNull]
        [Column("hardware_id")]
        public string HardwareID
        {
            get;
            set;
        }

        [Column("alias")]
        public string Alias
        {
            get;
            set;
        }

        [Column("model")]
        public string Model
        {
            get;
            set;
        }

        [Column("os")]
        public string OS
        {
            get;
            set;
        }

        [Column("row_version")]
        public string RowVersion
        {
            get;
            set;
        }

        [Column("app_version")]
        public int AppVersion
        {
            get;
            set;
        }

        [Column("BlockedState")]
        public string BlockedState
        {
            get;
            set;
        }	
    }
}
