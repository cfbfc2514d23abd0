// Stand-in for Android: the device's folders, the app's manifest and its resource table (plain C#, read by reflection and from XML).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Android.Host
{
    /// <summary>External storage is &lt;root&gt;/sdcard, data is &lt;root&gt;/data; the Android ID is kept in &lt;root&gt;/android_id.</summary>
    internal static class DeviceFolders
    {
        static string root;
        static string androidId;
        static readonly object gate = new object();

        public static string DefaultRoot => Path.Combine(Path.GetTempPath(), "handterminal-device");

        public static string Root
        {
            get => root ??= DefaultRoot;
            set { root = value; androidId = null; }
        }

        public static string ExternalStorage => Folder("sdcard");
        public static string Data => Folder("data");

        static string Folder(string name)
        {
            var path = Path.Combine(Root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string AndroidId
        {
            get
            {
                lock (gate)
                {
                    if (androidId != null) return androidId;
                    Directory.CreateDirectory(Root);
                    var file = Path.Combine(Root, "android_id");
                    var kept = File.Exists(file) ? File.ReadAllText(file).Trim() : "";
                    if (kept.Length == 0)
                    {
                        kept = Convert.ToHexString(Guid.NewGuid().ToByteArray(), 0, 8).ToLowerInvariant();
                        File.WriteAllText(file, kept);
                    }
                    return androidId = kept;
                }
            }
        }

        public static void SetAndroidId(string id)
        {
            lock (gate)
            {
                Directory.CreateDirectory(Root);
                File.WriteAllText(Path.Combine(Root, "android_id"), id);
                androidId = id;
            }
        }
    }

    /// <summary>Package name and version from Properties/AndroidManifest.xml next to the app assembly.</summary>
    internal sealed class AppManifest
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static AppManifest fallback;

        public string Package { get; private set; } = "no.telsavia.handterminal";
        public int VersionCode { get; private set; } = 1;
        public string VersionName { get; private set; } = "1.0";

        public static AppManifest Current => DeviceHost.Current?.Manifest ?? (fallback ??= Load(AppContext.BaseDirectory));

        public static AppManifest Load(string appDir)
        {
            var file = Path.Combine(appDir, "Properties", "AndroidManifest.xml");
            return File.Exists(file) ? Parse(XDocument.Load(file)) : new AppManifest();
        }

        static AppManifest Parse(XDocument doc)
        {
            var m = new AppManifest();
            var root = doc.Root;
            m.Package = (string)root.Attribute("package") ?? m.Package;
            if (int.TryParse((string)root.Attribute(AndroidNs + "versionCode"), out int code)) m.VersionCode = code;
            m.VersionName = (string)root.Attribute(AndroidNs + "versionName") ?? m.VersionName;
            return m;
        }

        /// <summary>Reads the AndroidManifest.xml entry of a zip ("APK"); null for anything else.</summary>
        public static AppManifest FromArchive(string path)
        {
            if (path == null || !File.Exists(path)) return null;
            using (var f = File.OpenRead(path))
            {
                var head = new byte[4];
                if (f.Read(head, 0, 4) != 4 || head[0] != 'P' || head[1] != 'K' || head[2] != 3 || head[3] != 4) return null;
            }
            using var zip = System.IO.Compression.ZipFile.OpenRead(path);
            var entry = zip.GetEntry("AndroidManifest.xml");
            if (entry == null) return null;
            using var s = entry.Open();
            var doc = XDocument.Load(s);
            return doc.Root?.Name.LocalName == "manifest" && doc.Root.Attribute("package") != null ? Parse(doc) : null;
        }

        public Android.Content.PM.PackageInfo ToPackageInfo() => new Android.Content.PM.PackageInfo { PackageName = Package, VersionCode = VersionCode, VersionName = VersionName };
    }

    /// <summary>The app's generated Resource class (found through [assembly: ResourceDesigner(..., IsApplication = true)]) and its Resources/ folder.</summary>
    internal sealed class ResourceTable
    {
        static readonly ResourceTable empty = new ResourceTable(null, null);
        static readonly string[] typeOrder = { "id", "layout", "menu", "string", "drawable", "raw", "color", "style" };

        readonly Dictionary<string, Dictionary<string, int>> byName = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Dictionary<int, string>> byId = new Dictionary<string, Dictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
        readonly object gate = new object();
        Dictionary<string, string> strings;
        int nextGeneratedId = 0x7f800001;

        public static ResourceTable Current => DeviceHost.Current?.Resources ?? empty;

        public string ResourceDir { get; }

        public ResourceTable(Assembly app, string resourceDir)
        {
            ResourceDir = resourceDir;
            var designer = app?.GetCustomAttributes<ResourceDesignerAttribute>().FirstOrDefault(a => a.IsApplication);
            var type = designer == null ? null : app.GetType(designer.FullName);
            if (type == null) return;
            foreach (var nested in type.GetNestedTypes())
            {
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    Add(nested.Name, field.Name, (int)field.GetValue(null));
            }
        }

        void Add(string type, string name, int id)
        {
            if (!byName.TryGetValue(type, out var names)) byName[type] = names = new Dictionary<string, int>(StringComparer.Ordinal);
            if (!byId.TryGetValue(type, out var ids)) byId[type] = ids = new Dictionary<int, string>();
            names.TryAdd(name, id);
            ids.TryAdd(id, name);
        }

        /// <summary>The entry name of an id; ids of type <paramref name="preferType"/> win when two types share a value.</summary>
        public string Name(int id, string preferType = "id")
        {
            lock (gate)
            {
                if (preferType != null && byId.TryGetValue(preferType, out var p) && p.TryGetValue(id, out var n)) return n;
                foreach (var t in typeOrder.Concat(byId.Keys))
                    if (byId.TryGetValue(t, out var ids) && ids.TryGetValue(id, out var name)) return name;
                return null;
            }
        }

        public int? Id(string type, string name)
        {
            lock (gate)
                return byName.TryGetValue(type, out var names) && names.TryGetValue(name, out int id) ? id : null;
        }

        /// <summary>"@+id/x" or "@id/x": the app's Resource.Id.x, or a new id (kept) when the class has none.</summary>
        public int IdFor(string reference)
        {
            var name = reference.Substring(reference.IndexOf('/') + 1);
            lock (gate)
            {
                var id = Id("id", name);
                if (id != null) return id.Value;
                // Names missing from the Resource class get a new id, counted up from 0x7f800001,
                // at runtime; on Android every id is assigned when the app is built.
                int made = nextGeneratedId++;
                Add("id", name, made);
                return made;
            }
        }

        public string File(string folder, int id)
        {
            var name = Name(id, folder);
            return name == null ? null : File(folder, name);
        }

        public string File(string folder, string name)
        {
            if (ResourceDir == null) return null;
            var dir = Path.Combine(ResourceDir, folder);
            var exact = Path.Combine(dir, name + ".xml");
            if (System.IO.File.Exists(exact)) return exact;
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)) : null;
        }

        Dictionary<string, string> Strings
        {
            get
            {
                lock (gate)
                {
                    if (strings != null) return strings;
                    strings = new Dictionary<string, string>();
                    // Only the plain values folder and its string elements are read, so qualified
                    // folders such as values-en and elements like plurals or string-array are
                    // ignored, unlike Android's resource lookup.
                    var dir = ResourceDir == null ? null : Path.Combine(ResourceDir, "values");
                    if (dir != null && Directory.Exists(dir))
                        foreach (var file in Directory.GetFiles(dir, "*.xml"))
                            foreach (var e in XDocument.Load(file).Root.Elements("string"))
                                strings[(string)e.Attribute("name")] = Unescape(e.Value);
                    return strings;
                }
            }
        }

        public string GetString(int id)
        {
            var name = Name(id, "string");
            // A missing string gives null in this stub, unlike Android's Resources.GetString,
            // which throws Resources.NotFoundException.
            return name != null && Strings.TryGetValue(name, out var s) ? s : null;
        }

        /// <summary>A text attribute: "@string/x" from strings.xml, "@android:string/ok" etc., or the literal.</summary>
        public string Text(string value)
        {
            if (value == null) return null;
            // An unknown @string reference comes back as the reference text itself here, where
            // Android's build fails on a reference it cannot resolve.
            if (value.StartsWith("@string/")) return Strings.TryGetValue(value.Substring(8), out var s) ? s : value;
            if (value.StartsWith("@android:string/"))
                return value.Substring(16) switch { "ok" => "OK", "cancel" => "Avbryt", "yes" => "Ja", "no" => "Nei", var x => x };
            return Unescape(value);
        }

        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[^1] == '"') s = s.Substring(1, s.Length - 2);
            return s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@");
        }
    }

    /// <summary>Activities, services and receivers of the app, from their [Activity], [Service] and [BroadcastReceiver]/[IntentFilter] attributes.</summary>
    internal sealed class AppComponents
    {
        public AppComponents(Assembly app)
        {
            Type[] types;
            try { types = app.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (var t in types.Where(t => !t.IsAbstract))
            {
                var activity = t.GetCustomAttribute<ActivityAttribute>(false);
                if (activity != null && typeof(Activity).IsAssignableFrom(t))
                {
                    Activities.Add(t);
                    if (activity.MainLauncher) Launcher ??= t;
                }
                if (t.GetCustomAttribute<BroadcastReceiverAttribute>(false) != null && typeof(BroadcastReceiver).IsAssignableFrom(t))
                    foreach (var f in t.GetCustomAttributes<IntentFilterAttribute>(false))
                        foreach (var action in f.Actions)
                            Receivers.Add((action, t));
            }
        }

        public List<Type> Activities { get; } = new List<Type>();
        public Type Launcher { get; }
        public List<(string Action, Type Receiver)> Receivers { get; } = new List<(string, Type)>();
    }
}
