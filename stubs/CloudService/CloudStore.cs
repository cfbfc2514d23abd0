// Stand-in for the cloud server: its data, loaded from seed.json at start and kept in memory. Not the real service.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CloudService
{
    public class UpdateInfo
    {
        public string File { get; set; }
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
    }

    public class ReceivedError
    {
        public int DeviceID { get; set; }
        public string Error { get; set; }
        public DateTime Time { get; set; }
    }

    /// <summary>
    /// All state of the server. Every row (device, product, barcode, inventory, campaign) carries an 8-byte
    /// big-endian rowversion from one global counter; a changed row is replaced by a new object with a new one.
    /// </summary>
    public class CloudStore
    {
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, WriteIndented = true };

        private readonly object gate = new object();
        private ulong rowCounter;

        public int ChainStoreID { get; private set; }
        public string StoreName { get; private set; }
        public UpdateInfo Update { get; private set; }
        public string UpdatePath { get; private set; }

        public List<DeviceModel_V6> Devices { get; } = new List<DeviceModel_V6>();
        public List<CloudProductModel_V6> Products { get; } = new List<CloudProductModel_V6>();
        public List<CloudBarcodeModel_V6> Barcodes { get; } = new List<CloudBarcodeModel_V6>();
        public List<CloudInventoryModel_V6> Inventory { get; } = new List<CloudInventoryModel_V6>();
        public List<CloudCampaignModel_V6> Campaigns { get; } = new List<CloudCampaignModel_V6>();

        public List<CloudTransactionModel_V6> Transactions { get; } = new List<CloudTransactionModel_V6>();
        public List<DeviceModel_V6> DeviceInfo { get; } = new List<DeviceModel_V6>();
        public List<ReceivedError> Errors { get; } = new List<ReceivedError>();
        public List<ExceptionInfo> ErrorReports { get; } = new List<ExceptionInfo>();

        public CloudStore(string seedPath, int? updateVersion)
        {
            JsonObject seed = JsonNode.Parse(File.ReadAllText(seedPath)).AsObject();
            ChainStoreID = (int)Get(seed, "ChainStoreID");
            StoreName = (string)Get(seed, "StoreName");
            foreach (JsonNode row in Rows(seed, "Devices"))
                ChangeDevice(row.AsObject());
            foreach (JsonNode row in Rows(seed, "Products"))
                ChangeProduct(row.AsObject());
            foreach (JsonNode row in Rows(seed, "Barcodes"))
                ChangeBarcode(row.AsObject());
            foreach (JsonNode row in Rows(seed, "Inventory"))
                ChangeInventory(row.AsObject());
            foreach (JsonNode row in Rows(seed, "Campaigns"))
                ChangeCampaign(row.AsObject());

            Update = Get(seed, "Update")?.Deserialize<UpdateInfo>(Json);
            if (updateVersion != null)
                Update = new UpdateInfo { File = "update-" + updateVersion + ".apk", VersionCode = updateVersion.Value, VersionName = updateVersion + ".0" };
            if (Update != null)
            {
                UpdatePath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(seedPath)), Update.File);
                if (!File.Exists(UpdatePath))
                    WriteApk(UpdatePath, Update);
            }
        }

        // --- SOAP side ---

        public int GetDeviceID(string hardwareID)
        {
            if (string.IsNullOrEmpty(hardwareID))
                return 0;
            lock (gate)
            {
                DeviceModel_V6 device = Devices.FirstOrDefault(d => d.HardwareID == hardwareID);
                if (device == null)
                {
                    device = new DeviceModel_V6 { ID = Devices.Select(d => d.ID).DefaultIfEmpty(0).Max() + 1, ChainStoreID = ChainStoreID, HardwareID = hardwareID, Alias = "", Model = "", OS = "", RowVersion = NextRowVersion() };
                    Devices.Add(device);
                    Console.WriteLine("  new device " + device.ID + " for hardware id " + hardwareID);
                }
                return device.ID;
            }
        }

        public DeviceModel_V6 GetDevice(int deviceID)
        {
            lock (gate)
                return Devices.FirstOrDefault(d => d.ID == deviceID);
        }

        public string GetStoreName(int chainStoreID)
        {
            lock (gate)
                return chainStoreID == ChainStoreID ? StoreName : null;
        }

        /// <summary>
        /// Keeps what the device sent, and takes its alias, model and OS when they are not empty (the app
        /// sends empty ones until it knows them). The blocked state stays the office's.
        /// </summary>
        public bool UpdateDeviceInfo(DeviceModel_V6 info)
        {
            if (info == null)
                return false;
            lock (gate)
            {
                DeviceInfo.Add(info);
                int index = Devices.FindIndex(d => d.ID == info.ID);
                if (index < 0)
                    return false;
                DeviceModel_V6 device = Devices[index];
                Devices[index] = new DeviceModel_V6
                {
                    ID = device.ID,
                    ChainStoreID = device.ChainStoreID,
                    HardwareID = device.HardwareID,
                    Alias = string.IsNullOrEmpty(info.Alias) ? device.Alias : info.Alias,
                    Model = string.IsNullOrEmpty(info.Model) ? device.Model : info.Model,
                    OS = string.IsNullOrEmpty(info.OS) ? device.OS : info.OS,
                    BlockedState = device.BlockedState,
                    RowVersion = NextRowVersion()
                };
                return true;
            }
        }

        public T[] After<T>(List<T> rows, Func<T, byte[]> rowVersion, byte[] after, int count)
        {
            ulong from = ToNumber(after);
            lock (gate)
                return rows.Where(r => ToNumber(rowVersion(r)) > from).OrderBy(r => ToNumber(rowVersion(r))).Take(Math.Max(count, 0)).ToArray();
        }

        /// <summary>Stores the transactions; one sent again (same device and ExternalID) replaces the earlier copy.</summary>
        public void AddTransactions(int deviceID, CloudTransactionModel_V6[] transactions)
        {
            lock (gate)
            {
                foreach (CloudTransactionModel_V6 t in transactions ?? new CloudTransactionModel_V6[0])
                {
                    t.DeviceID = deviceID;
                    int index = Transactions.FindIndex(x => x.DeviceID == deviceID && x.ExternalID == t.ExternalID);
                    if (index >= 0)
                    {
                        t.ID = Transactions[index].ID;
                        Transactions[index] = t;
                    }
                    else
                    {
                        t.ID = Transactions.Count + 1;
                        Transactions.Add(t);
                    }
                }
            }
        }

        public int HighestExternalID(int deviceID)
        {
            lock (gate)
                return Transactions.Where(t => t.DeviceID == deviceID).Select(t => t.ExternalID).DefaultIfEmpty(0).Max();
        }

        public int HighestGroupID(int deviceID, string startID, string endID)
        {
            lock (gate)
                return Transactions.Where(t => t.DeviceID == deviceID && (t.ActionID == startID || t.ActionID == endID))
                    .Select(t => t.GroupID ?? 0).DefaultIfEmpty(0).Max();
        }

        public void Add<T>(List<T> list, T item)
        {
            lock (gate)
                list.Add(item);
        }

        // --- Office side (seed and admin): each change replaces the row with a new one with a new rowversion ---

        public DeviceModel_V6 ChangeDevice(JsonObject change)
        {
            lock (gate)
            {
                DeviceModel_V6 device = Change(Devices, d => d.ID == (int)Get(change, "ID"), change);
                device.ChainStoreID ??= ChainStoreID;
                device.RowVersion = NextRowVersion();
                return device;
            }
        }

        public CloudProductModel_V6 ChangeProduct(JsonObject change)
        {
            lock (gate)
            {
                CloudProductModel_V6 product = Change(Products, p => p.DetailID == (int)Get(change, "DetailID"), change);
                product.Rowversion = NextRowVersion();
                return product;
            }
        }

        /// <summary>A barcode is found by its formatted form, the raw one padded with zeros to 18 characters.</summary>
        public CloudBarcodeModel_V6 ChangeBarcode(JsonObject change)
        {
            string formatted = (string)Get(change, "BarcodeFormatted") ?? ((string)Get(change, "Barcode")).PadLeft(18, '0');
            change["BarcodeFormatted"] = formatted;
            lock (gate)
            {
                CloudBarcodeModel_V6 barcode = Change(Barcodes, b => b.BarcodeFormatted == formatted, change);
                barcode.RowVersion = NextRowVersion();
                return barcode;
            }
        }

        public CloudInventoryModel_V6 ChangeInventory(JsonObject change)
        {
            lock (gate)
            {
                CloudInventoryModel_V6 inventory = Change(Inventory, i => i.ProductDetailID == (int)Get(change, "ProductDetailID"), change);
                inventory.Rowversion = NextRowVersion();
                return inventory;
            }
        }

        /// <summary>A campaign line is found by CampaignID and LineID. FromDays/ToDays set FromDate/ToDate relative to today.</summary>
        public CloudCampaignModel_V6 ChangeCampaign(JsonObject change)
        {
            foreach (string days in new[] { "FromDays", "ToDays" })
            {
                JsonNode value = Get(change, days);
                if (value != null)
                    change[days.Replace("Days", "Date")] = DateTime.Today.AddDays((double)value);
                change.Remove(days);
            }
            lock (gate)
            {
                CloudCampaignModel_V6 campaign = Change(Campaigns, c => c.CampaignID == (int)Get(change, "CampaignID") && c.LineID == ((int?)Get(change, "LineID") ?? 0), change);
                if (campaign.StoreID == 0)
                    campaign.StoreID = ChainStoreID;
                campaign.Rowversion = NextRowVersion();
                return campaign;
            }
        }

        public object ChangeStoreName(JsonObject change)
        {
            string storeName = (string)Get(change, "StoreName") ?? throw new ArgumentException("StoreName missing");
            lock (gate)
                return new { StoreName = StoreName = storeName };
        }

        /// <summary>What GET / shows: the store, its devices and everything received.</summary>
        public object Snapshot()
        {
            lock (gate)
                return new { ChainStoreID, StoreName, Update, Devices = Devices.ToArray(), Transactions = Transactions.ToArray(), DeviceInfo = DeviceInfo.ToArray(), Errors = Errors.ToArray(), ErrorReports = ErrorReports.ToArray() };
        }

        /// <summary>Writes an APK of this stand-in: a zip holding an AndroidManifest.xml of the app's form.</summary>
        private static void WriteApk(string path, UpdateInfo update)
        {
            using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
            using StreamWriter writer = new StreamWriter(zip.CreateEntry("AndroidManifest.xml").Open());
            writer.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                + "<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\" package=\"no.telsavia.handterminal\" android:versionCode=\""
                + update.VersionCode + "\" android:versionName=\"" + update.VersionName + "\">\n</manifest>\n");
        }

        /// <summary>The row that matches (or a new one) with the given members changed, as a new object in its place.</summary>
        private static T Change<T>(List<T> rows, Func<T, bool> match, JsonObject change) where T : new()
        {
            int index = rows.FindIndex(r => match(r));
            JsonObject merged = JsonSerializer.SerializeToNode(index >= 0 ? rows[index] : new T(), Json).AsObject();
            foreach (KeyValuePair<string, JsonNode> member in change)
            {
                string key = merged.Select(m => m.Key).FirstOrDefault(k => string.Equals(k, member.Key, StringComparison.OrdinalIgnoreCase));
                if (key == null)
                    throw new ArgumentException("Unknown member " + member.Key + " for " + typeof(T).Name);
                merged[key] = member.Value?.DeepClone();
            }
            T row = merged.Deserialize<T>(Json);
            if (index >= 0)
                rows[index] = row;
            else
                rows.Add(row);
            return row;
        }

        private static JsonNode Get(JsonObject json, string name)
        {
            return json.FirstOrDefault(m => string.Equals(m.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
        }

        private static IEnumerable<JsonNode> Rows(JsonObject json, string name)
        {
            return (Get(json, name) as JsonArray) ?? new JsonArray();
        }

        private byte[] NextRowVersion()
        {
            byte[] rowVersion = new byte[8];
            BinaryPrimitives.WriteUInt64BigEndian(rowVersion, ++rowCounter);
            return rowVersion;
        }

        /// <summary>Reads a rowversion as an unsigned big-endian number; null and short arrays (new byte[1]) read as zero.</summary>
        private static ulong ToNumber(byte[] rowVersion)
        {
            ulong number = 0;
            foreach (byte b in rowVersion ?? new byte[0])
                number = (number << 8) | b;
            return number;
        }
    }
}
