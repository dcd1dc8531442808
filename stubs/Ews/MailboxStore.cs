// Stands for: the Exchange server's mailbox store (DESIGN.md, Stand-ins). A mailbox is a folder on
// disk: each sub-folder is a mailbox folder with an optional folder.json {Id, DisplayName,
// FolderClass, WellKnownName}; every other *.json file is an item {Id, ItemClass, Subject,
// Properties: [{Tag | Set+Id | Set+Name, Type, Value}], Attachments: [{Name, ContentType, Content
// (base64) | Item}]}. Type is the MAPI type's EWS name (String, Integer, SystemTime, Binary, ...).
// Both stand-ins (stubs/Ews, stubs/Aspose) read and write mailboxes through this class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ExchangeStandIn
{
    public class StoredProperty
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string Tag, Set, Id, Name;
        public string Type;
        public JToken Value;

        [JsonIgnore] public int? TagNumber => Num(Tag);
        [JsonIgnore] public int? IdNumber => Num(Id);
        public bool Is(int? tag, Guid? set, int? id, string name) =>
            tag != null ? TagNumber == tag : (set != null && Guid.TryParse(Set, out Guid g) && g == set &&
            (name != null ? Name == name : IdNumber == id));
        internal static int? Num(string s) => s == null ? (int?)null :
            s.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? int.Parse(s.Substring(2), NumberStyles.HexNumber) : int.Parse(s);

        // MAPI type codes by their EWS names.
        static readonly Dictionary<string, int> Codes = new Dictionary<string, int> {
            {"Null",1},{"Short",2},{"Integer",3},{"Float",4},{"Double",5},{"Currency",6},{"ApplicationTime",7},{"Error",10},
            {"Boolean",11},{"Object",13},{"Long",20},{"String",31},{"SystemTime",64},{"CLSID",72},{"Binary",258}};
        public static int Code(string type) => type != null && type.EndsWith("Array") ? 0x1000 | Codes[type.Substring(0, type.Length - 5)] : Codes[type];
        public static string TypeName(int code)
        {
            int b = code & 0xFFF; if (b == 30) b = 31;
            string n = Codes.First(k => k.Value == b).Key;
            return (code & 0x1000) != 0 ? n + "Array" : n;
        }

        // The value as .NET gives it: short, int, long, float, double, bool, DateTime, Guid, string, byte[], or an array of those.
        public object Get()
        {
            if (Value == null || Value.Type == JTokenType.Null) return null;
            if (Type.EndsWith("Array"))
            {
                string one = Type.Substring(0, Type.Length - 5);
                List<object> l = ((JArray)Value).Select(v => One(one, v)).ToList();
                Array a = Array.CreateInstance(l.Count > 0 ? l[0].GetType() : typeof(object), l.Count);
                for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
                return a;
            }
            return One(Type, Value);
        }
        static object One(string t, JToken v)
        {
            switch (t)
            {
                case "Short": return (short)v; case "Integer": case "Error": return (int)v;
                case "Long": case "Currency": return (long)v; case "Float": return (float)v;
                case "Double": case "ApplicationTime": return (double)v; case "Boolean": return (bool)v;
                case "SystemTime": return v.Type == JTokenType.Date ? ((DateTime)v).ToUniversalTime() : DateTime.Parse((string)v, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                case "CLSID": return Guid.Parse((string)v);
                case "Binary": case "Object": return Convert.FromBase64String((string)v);
                default: return (string)v;
            }
        }
        public void Put(object value)
        {
            Value = value is Array a && !(value is byte[]) ? new JArray(a.Cast<object>().Select(ToToken)) : ToToken(value);
        }
        static JToken ToToken(object v) =>
            v == null ? JValue.CreateNull() : v is byte[] b ? new JValue(Convert.ToBase64String(b)) :
            v is DateTime d ? new JValue(d.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'", CultureInfo.InvariantCulture)) :
            v is Guid g ? new JValue(g.ToString()) : JToken.FromObject(v);
    }

    public class StoredAttachment
    {
        public string Name;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string ContentType, Content;
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public StoredItem Item;
        [JsonIgnore] public byte[] Bytes { get => Content == null ? null : Convert.FromBase64String(Content); set => Content = value == null ? null : Convert.ToBase64String(value); }
    }

    public class StoredItem
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string Id;
        public string ItemClass, Subject;
        public List<StoredProperty> Properties = new List<StoredProperty>();
        public List<StoredAttachment> Attachments = new List<StoredAttachment>();
        [JsonIgnore] public string FolderId, FilePath;

        public const int TagMessageClass = 0x001A, TagSubject = 0x0037;
        public StoredProperty Find(int? tag, Guid? set = null, int? id = null, string name = null) =>
            Properties.FirstOrDefault(p => p.Is(tag, set, id, name));
        public StoredProperty Set(int? tag, Guid? set, int? id, string name, string type, object value)
        {
            StoredProperty p = Find(tag, set, id, name);
            if (p == null)
            {
                p = new StoredProperty { Tag = tag == null ? null : "0x" + tag.Value.ToString("X4"), Set = set?.ToString(),
                    Id = tag == null && name == null ? "0x" + id.Value.ToString("X4") : null, Name = tag == null ? name : null };
                Properties.Add(p);
            }
            p.Type = type;
            p.Put(value);
            if (tag == TagMessageClass) ItemClass = value as string;
            if (tag == TagSubject) Subject = value as string;
            return p;
        }
        // The message class and subject stand both as fields and as their tagged properties.
        internal void Normalize()
        {
            if (ItemClass != null && Find(TagMessageClass) == null) Set(TagMessageClass, null, null, null, "String", ItemClass);
            if (Subject != null && Find(TagSubject) == null) Set(TagSubject, null, null, null, "String", Subject);
            foreach (StoredAttachment a in Attachments) a.Item?.Normalize();
        }
    }

    public class StoredFolder
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)] public string Id, DisplayName, FolderClass, WellKnownName;
        [JsonIgnore] public string Path, ParentId;
    }

    public class MailboxStore
    {
        public readonly string RootPath;
        const string FolderFile = "folder.json";

        public MailboxStore(string rootPath)
        {
            if (!Directory.Exists(rootPath)) throw new DirectoryNotFoundException("Mailbox folder not found: " + rootPath);
            RootPath = System.IO.Path.GetFullPath(rootPath).TrimEnd(System.IO.Path.DirectorySeparatorChar);
        }

        // The sub-folder of a store folder holding a user's mailbox: named by the address, in any letter case.
        public static string UserFolder(string path, string user) =>
            Directory.GetDirectories(path).FirstOrDefault(d => string.Equals(System.IO.Path.GetFileName(d), user, StringComparison.OrdinalIgnoreCase));

        // A file: URI or a plain path.
        public static MailboxStore Open(string uriOrPath) =>
            new MailboxStore(uriOrPath.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(uriOrPath).LocalPath : uriOrPath);

        public StoredFolder Root => LoadFolder(RootPath, null);

        StoredFolder LoadFolder(string dir, string parentId)
        {
            string f = System.IO.Path.Combine(dir, FolderFile);
            StoredFolder r = File.Exists(f) ? JsonConvert.DeserializeObject<StoredFolder>(File.ReadAllText(f)) : new StoredFolder();
            string rel = dir.Length > RootPath.Length ? dir.Substring(RootPath.Length + 1).Replace('\\', '/') : "";
            r.Id = r.Id ?? (rel == "" ? "root" : rel);
            r.DisplayName = r.DisplayName ?? (rel == "" ? "Root" : System.IO.Path.GetFileName(dir));
            r.Path = dir;
            r.ParentId = parentId;
            return r;
        }

        public IList<StoredFolder> Children(StoredFolder parent) =>
            Directory.GetDirectories(parent.Path).OrderBy(d => d, StringComparer.Ordinal).Select(d => LoadFolder(d, parent.Id)).ToList();

        public IEnumerable<StoredFolder> AllFolders()
        {
            var todo = new Stack<StoredFolder>(new[] { Root });
            while (todo.Count > 0)
            {
                StoredFolder f = todo.Pop();
                yield return f;
                foreach (StoredFolder c in Children(f).Reverse()) todo.Push(c);
            }
        }

        // By id or by well-known name (msgfolderroot and root fall back to the mailbox folder itself).
        public StoredFolder FindFolder(string idOrWellKnown)
        {
            StoredFolder r = AllFolders().FirstOrDefault(f => f.Id == idOrWellKnown ||
                string.Equals(f.WellKnownName, idOrWellKnown, StringComparison.OrdinalIgnoreCase));
            if (r == null && (string.Equals(idOrWellKnown, "msgfolderroot", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(idOrWellKnown, "root", StringComparison.OrdinalIgnoreCase))) r = Root;
            return r;
        }

        public StoredFolder CreateFolder(StoredFolder parent, string displayName, string folderClass)
        {
            string name = string.Concat(displayName.Select(c => System.IO.Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
            string dir = System.IO.Path.Combine(parent.Path, name);
            for (int i = 2; Directory.Exists(dir); i++) dir = System.IO.Path.Combine(parent.Path, name + " (" + i + ")");
            Directory.CreateDirectory(dir);
            var f = new StoredFolder { DisplayName = displayName, FolderClass = folderClass };
            File.WriteAllText(System.IO.Path.Combine(dir, FolderFile), JsonConvert.SerializeObject(f, Formatting.Indented));
            return LoadFolder(dir, parent.Id);
        }

        public void SaveFolder(StoredFolder f) =>
            File.WriteAllText(System.IO.Path.Combine(f.Path, FolderFile), JsonConvert.SerializeObject(f, Formatting.Indented));

        public IList<StoredItem> Items(StoredFolder folder) =>
            Directory.GetFiles(folder.Path, "*.json").Where(p => System.IO.Path.GetFileName(p) != FolderFile)
                .OrderBy(p => p, StringComparer.Ordinal).Select(p => LoadItem(p, folder.Id)).ToList();

        StoredItem LoadItem(string file, string folderId)
        {
            StoredItem i = JsonConvert.DeserializeObject<StoredItem>(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            i.Id = i.Id ?? System.IO.Path.ChangeExtension(file.Substring(RootPath.Length + 1), null).Replace('\\', '/');
            i.FolderId = folderId;
            i.FilePath = file;
            i.Normalize();
            return i;
        }

        public StoredItem FindItem(string id) =>
            AllFolders().SelectMany(Items).FirstOrDefault(i => i.Id == id);

        // Writes the item into the folder: a new item gets an id and a file of its own.
        public StoredItem SaveItem(StoredItem item, StoredFolder folder)
        {
            item.Normalize();
            item.Id = item.Id ?? Guid.NewGuid().ToString("N");
            if (item.FilePath != null && item.FolderId != folder.Id) File.Delete(item.FilePath);
            if (item.FilePath == null || item.FolderId != folder.Id) item.FilePath = System.IO.Path.Combine(folder.Path, item.Id + ".json");
            item.FolderId = folder.Id;
            File.WriteAllText(item.FilePath, JsonConvert.SerializeObject(item, Formatting.Indented));
            return item;
        }

        public void DeleteItem(StoredItem item) => File.Delete(item.FilePath);
    }
}
