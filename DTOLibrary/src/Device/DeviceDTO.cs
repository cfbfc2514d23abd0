/*
 * Describes one device of a chain store: its hardware ID, alias, model, OS, app version and
 * blocked state, with the text fields allowed to be null.
 */
namespace DTOLibrary.Device
{
    public class DeviceDTO
    {
        public int ID { get; set; }
        public int? DeviceID { get; set; }
        public int ChainStoreID { get; set; }
        public string? HardwareID { get; set; }
        public string? Alias { get; set; }
        public string? Model { get; set; }
        public string? OS { get; set; }
        public string? RowVersion { get; set; }
        public int AppVersion { get; set; }
        public string? BlockedState { get; set; }
    }
}
