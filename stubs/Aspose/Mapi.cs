// Stands for: Aspose.Email's MAPI message model (Aspose.Email.Mapi; the package is paid and not
// served). A message is a set of MAPI properties (tag = id << 16 | MAPI type code, value kept in
// MAPI's little-endian binary form) and attachments. Save/Load keep a message in a file in the
// mailbox item JSON of stubs/Ews/MailboxStore.cs (README: MAPI message file). Classes are partial
// so the EWS side may add members of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ExchangeStandIn;
using Newtonsoft.Json;

namespace Aspose.Email.Mapi
{
    // MAPI property types ([MS-OXCDATA] 2.11.1); Multiple* = 0x1000 | base type.
    public enum PropertyDataType
    {
        Unspecified = 0, Null = 1, Integer16 = 2, Integer32 = 3, Floating32 = 4, Floating64 = 5, Currency = 6,
        FloatingTime = 7, ErrorCode = 0xA, Boolean = 0xB, Object = 0xD, Integer64 = 0x14, String8 = 0x1E,
        String = 0x1F, Time = 0x40, Guid = 0x48, Binary = 0x102,
        MultipleInteger16 = 0x1002, MultipleInteger32 = 0x1003, MultipleFloating32 = 0x1004, MultipleFloating64 = 0x1005,
        MultipleCurrency = 0x1006, MultipleFloatingTime = 0x1007, MultipleInteger64 = 0x1014, MultipleString8 = 0x101E,
        MultipleString = 0x101F, MultipleTime = 0x1040, MultipleGuid = 0x1048, MultipleBinary = 0x1102
    }

    public partial class MapiProperty
    {
        public long Tag { get; internal set; }
        public byte[] Data { get; }
        public PropertyDataType DataType => (PropertyDataType)(Tag & 0xFFFF);
        public int Id => (int)((Tag >> 16) & 0xFFFF);
        bool Multiple => ((int)DataType & 0x1000) != 0;
        PropertyDataType Single => (PropertyDataType)((int)DataType & 0xFFF);

        public MapiProperty(long tag, byte[] data) { Tag = tag; Data = data ?? new byte[0]; }
        // A .NET value (short, int, long, float, double, bool, DateTime, Guid, string, byte[]; any list of them when Multiple).
        public MapiProperty(long tag, object value) { Tag = tag; Data = Encode(value); }

        byte[] Encode(object v)
        {
            if (!Multiple) return v == null ? new byte[0] : One(Single, v);
            var ms = new MemoryStream();
            var all = ((IEnumerable)v).Cast<object>().ToList();
            bool variable = Size(Single) == 0;
            if (variable) ms.Write(BitConverter.GetBytes(all.Count), 0, 4);
            foreach (object o in all)
            {
                byte[] b = One(Single, o);
                if (variable) ms.Write(BitConverter.GetBytes(b.Length), 0, 4);
                ms.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }

        static int Size(PropertyDataType t)
        {
            switch (t)
            {
                case PropertyDataType.Boolean: return 1;
                case PropertyDataType.Integer16: return 2;
                case PropertyDataType.Integer32: case PropertyDataType.ErrorCode: case PropertyDataType.Floating32: return 4;
                case PropertyDataType.Floating64: case PropertyDataType.FloatingTime: case PropertyDataType.Currency:
                case PropertyDataType.Integer64: case PropertyDataType.Time: return 8;
                case PropertyDataType.Guid: return 16;
                default: return 0;
            }
        }

        static byte[] One(PropertyDataType t, object v)
        {
            switch (t)
            {
                case PropertyDataType.Integer16: return BitConverter.GetBytes(Convert.ToInt16(v));
                case PropertyDataType.Integer32: case PropertyDataType.ErrorCode: return BitConverter.GetBytes(Convert.ToInt32(v));
                case PropertyDataType.Floating32: return BitConverter.GetBytes(Convert.ToSingle(v));
                case PropertyDataType.Floating64: case PropertyDataType.FloatingTime:
                    return BitConverter.GetBytes(v is DateTime d ? d.ToOADate() : Convert.ToDouble(v));
                case PropertyDataType.Currency: case PropertyDataType.Integer64: return BitConverter.GetBytes(Convert.ToInt64(v));
                case PropertyDataType.Boolean: return new[] { (byte)(Convert.ToBoolean(v) ? 1 : 0) };
                case PropertyDataType.Time: return BitConverter.GetBytes(Convert.ToDateTime(v).ToUniversalTime().ToFileTimeUtc());
                case PropertyDataType.Guid: return (v is Guid g ? g : Guid.Parse(v.ToString())).ToByteArray();
                case PropertyDataType.String: return Encoding.Unicode.GetBytes(v.ToString());
                case PropertyDataType.String8: return Encoding.UTF8.GetBytes(v.ToString());
                default: return (byte[])v;
            }
        }

        static object Read(PropertyDataType t, byte[] b, int at, int n)
        {
            switch (t)
            {
                case PropertyDataType.Integer16: return BitConverter.ToInt16(b, at);
                case PropertyDataType.Integer32: case PropertyDataType.ErrorCode: return BitConverter.ToInt32(b, at);
                case PropertyDataType.Floating32: return BitConverter.ToSingle(b, at);
                case PropertyDataType.Floating64: case PropertyDataType.FloatingTime: return BitConverter.ToDouble(b, at);
                case PropertyDataType.Currency: case PropertyDataType.Integer64: return BitConverter.ToInt64(b, at);
                case PropertyDataType.Boolean: return b[at] != 0;
                case PropertyDataType.Time: return DateTime.FromFileTimeUtc(BitConverter.ToInt64(b, at));
                case PropertyDataType.Guid: return new Guid(b.Skip(at).Take(16).ToArray());
                case PropertyDataType.String: return Encoding.Unicode.GetString(b, at, n);
                case PropertyDataType.String8: return Encoding.UTF8.GetString(b, at, n);
                default: return b.Skip(at).Take(n).ToArray();
            }
        }

        // The value as .NET gives it; a multiple-valued property gives a List<object>.
        public object GetValue()
        {
            if (!Multiple) return DataType == PropertyDataType.Null || (Data.Length == 0 && Size(Single) > 0) ? null : Read(Single, Data, 0, Data.Length);
            var l = new List<object>();
            int size = Size(Single);
            if (size > 0)
                for (int at = 0; at + size <= Data.Length; at += size) l.Add(Read(Single, Data, at, size));
            else
                for (int i = 0, at = 4, n; Data.Length >= 4 && i < BitConverter.ToInt32(Data, 0); i++, at += 4 + n)
                    l.Add(Read(Single, Data, at + 4, n = BitConverter.ToInt32(Data, at)));
            return l;
        }

        public string GetString() => GetValue()?.ToString();
        public override string ToString() => GetValue() is List<object> l ? string.Join("; ", l.Select(Show)) : Show(GetValue());
        static string Show(object o) => o is byte[] b ? BitConverter.ToString(b) : o is DateTime d ? d.ToString("o") : Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture);
    }

    // A named property: its tag's id (0x8000 and up) stands for a property set with a number or a name.
    public partial class MapiNamedProperty : MapiProperty
    {
        public Guid PropertySet { get; }
        public long NameId { get; }
        public string NameString { get; }
        public MapiNamedProperty(long tag, Guid set, long nameId, string name, object value) : base(tag, value)
        { PropertySet = set; NameId = nameId; NameString = name; }
    }

    public partial class MapiPropertyCollection : Dictionary<long, MapiProperty>
    {
        public void Add(MapiProperty p)
        {
            foreach (long k in Keys.Where(k => (k >> 16) == (p.Tag >> 16)).ToList()) Remove(k);
            this[p.Tag] = p;
        }

        public MapiProperty Find(int id) => Values.FirstOrDefault(p => p.Id == id);

        public MapiNamedProperty FindNamed(Guid set, long nameId, string name) =>
            Values.OfType<MapiNamedProperty>().FirstOrDefault(p => p.PropertySet == set && (name != null ? p.NameString == name : p.NameString == null && p.NameId == nameId));

        // Sets a named property, keeping the id it already has in this message or taking the next free one.
        public MapiNamedProperty SetNamed(Guid set, long nameId, string name, PropertyDataType type, object value)
        {
            MapiNamedProperty old = FindNamed(set, nameId, name);
            int id = old?.Id ?? Math.Max(0x8000, Values.OfType<MapiNamedProperty>().Select(p => p.Id + 1).DefaultIfEmpty(0x8000).Max());
            var p = new MapiNamedProperty(((long)id << 16) | (long)type, set, nameId, name, value);
            Add(p);
            return p;
        }
    }

    public partial class MapiAttachment
    {
        public const int TagFileName = 0x3707, TagBinary = 0x3701, TagMimeTag = 0x370E;
        public MapiPropertyCollection Properties { get; } = new MapiPropertyCollection();
        public string LongFileName { get => Properties.Find(TagFileName)?.GetString(); set => Put(TagFileName, 0x1F, value); }
        public string MimeTag { get => Properties.Find(TagMimeTag)?.GetString(); set => Put(TagMimeTag, 0x1F, value); }
        public byte[] BinaryData { get => Properties.Find(TagBinary)?.Data; set => Put(TagBinary, 0x102, value); }
        void Put(int id, int type, object v) { if (v != null) Properties.Add(new MapiProperty(((long)id << 16) | (long)type, v)); }
        // An attached message (attach method embedded message) in place of binary data.
        public MapiMessage EmbeddedMessage { get; set; }
    }

    public partial class MapiAttachmentCollection : List<MapiAttachment> { }

    public partial class MapiMessage
    {
        public const int TagMessageClass = 0x001A, TagSubject = 0x0037, TagBody = 0x1000;
        public MapiPropertyCollection Properties { get; } = new MapiPropertyCollection();
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();

        public string MessageClass { get => Properties.Find(TagMessageClass)?.GetString(); set => SetString(TagMessageClass, value); }
        public string Subject { get => Properties.Find(TagSubject)?.GetString(); set => SetString(TagSubject, value); }
        public string Body { get => Properties.Find(TagBody)?.GetString(); set => SetString(TagBody, value); }

        void SetString(int id, string value) => SetProperty(new MapiProperty(((long)id << 16) | 0x1F, value));
        public void SetProperty(MapiProperty p) => Properties.Add(p);

        public void Save(string path) => File.WriteAllText(path, JsonConvert.SerializeObject(ToStored(), Formatting.Indented));

        public static MapiMessage Load(string path)
        {
            StoredItem i = JsonConvert.DeserializeObject<StoredItem>(File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            if (i == null) throw new InvalidDataException("Not a MAPI message file: " + path);
            i.Normalize();
            return FromStored(i);
        }

        // To and from the mailbox store's item form (tags by id, types by their EWS names).
        internal StoredItem ToStored(StoredItem i = null)
        {
            i = i ?? new StoredItem();
            i.Properties.Clear();
            i.Attachments.Clear();
            foreach (MapiProperty p in Properties.Values.OrderBy(p => p.Tag))
            {
                if (p.DataType == PropertyDataType.Null || p.DataType == PropertyDataType.Unspecified) continue;
                object v = p.GetValue() is List<object> l ? l.ToArray() : p.GetValue();
                var n = p as MapiNamedProperty;
                i.Set(n == null ? p.Id : (int?)null, n?.PropertySet, n == null ? null : (int?)n.NameId, n?.NameString,
                    StoredProperty.TypeName((int)p.DataType), v);
            }
            foreach (MapiAttachment a in Attachments)
                i.Attachments.Add(new StoredAttachment { Name = a.LongFileName, ContentType = a.MimeTag, Bytes = a.BinaryData, Item = a.EmbeddedMessage?.ToStored() });
            return i;
        }

        internal static MapiMessage FromStored(StoredItem i)
        {
            var m = new MapiMessage();
            foreach (StoredProperty p in i.Properties)
            {
                var type = (PropertyDataType)StoredProperty.Code(p.Type);
                if (p.TagNumber != null) m.SetProperty(new MapiProperty(((long)p.TagNumber.Value << 16) | (long)type, p.Get()));
                else m.Properties.SetNamed(Guid.Parse(p.Set), p.IdNumber ?? 0, p.Name, type, p.Get());
            }
            foreach (StoredAttachment a in i.Attachments)
                m.Attachments.Add(new MapiAttachment { LongFileName = a.Name, MimeTag = a.ContentType, BinaryData = a.Bytes, EmbeddedMessage = a.Item == null ? null : FromStored(a.Item) });
            return m;
        }
    }
}
