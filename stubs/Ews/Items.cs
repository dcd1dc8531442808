// Stands for: the EWS Managed API's folders and items (Folder, Item, EmailMessage, PostItem, Contact,
// ContactGroup, Task, Appointment), over the mailbox folder of MailboxStore. Bind loads only the
// properties the set asks for; reading one that was not loaded fails as EWS does; Save and Update
// write the item back to its folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using ExchangeStandIn;

namespace Microsoft.Exchange.WebServices.Data
{
    public class Folder
    {
        readonly ExchangeService m_service;
        readonly Dictionary<PropertyDefinition, object> m_values = new Dictionary<PropertyDefinition, object>();
        public FolderId Id { get; }
        public ExtendedPropertyCollection ExtendedProperties { get; } = new ExtendedPropertyCollection();

        internal Folder(ExchangeService s, MailboxStore store, StoredFolder f, PropertySet ps)
        {
            m_service = s;
            Id = new FolderId(f.Id);
            bool all = ps.BasePropertySet == BasePropertySet.FirstClassProperties;
            void Put(PropertyDefinition p, Func<object> v) { if (all || ps.Contains(p)) m_values[p] = v(); }
            Put(FolderSchema.DisplayName, () => f.DisplayName);
            Put(FolderSchema.FolderClass, () => f.FolderClass);
            Put(FolderSchema.TotalCount, () => store.Items(f).Count);
            Put(FolderSchema.ChildFolderCount, () => store.Children(f).Count);
            Put(FolderSchema.ParentFolderId, () => f.ParentId == null ? null : new FolderId(f.ParentId));
            Put(FolderSchema.WellKnownFolderName, () => Enum.TryParse(f.WellKnownName ?? (f.ParentId == null ? "Root" : ""), true, out WellKnownFolderName w) ? w : (WellKnownFolderName?)null);
        }
        T Get<T>(PropertyDefinition p) => m_values.TryGetValue(p, out object v) ? (T)v : throw new ServiceObjectPropertyException(p);
        public string DisplayName => Get<string>(FolderSchema.DisplayName);
        public string FolderClass => Get<string>(FolderSchema.FolderClass);
        public int TotalCount => Get<int>(FolderSchema.TotalCount);
        public int ChildFolderCount => Get<int>(FolderSchema.ChildFolderCount);
        public FolderId ParentFolderId => Get<FolderId>(FolderSchema.ParentFolderId);
        public WellKnownFolderName? WellKnownFolderName => Get<WellKnownFolderName?>(FolderSchema.WellKnownFolderName);

        public static Folder Bind(ExchangeService service, FolderId id, PropertySet propertySet)
        {
            MailboxStore s = service.Store();
            return new Folder(service, s, service.GetFolder(s, id), propertySet ?? PropertySet.FirstClassProperties);
        }
        public static Folder Bind(ExchangeService service, WellKnownFolderName name, PropertySet propertySet = null) => Bind(service, new FolderId(name), propertySet);
        public FindFoldersResults FindFolders(FolderView view) => m_service.FindFolders(Id, view);
        public FindItemsResults<Item> FindItems(ItemView view) => m_service.FindItems(Id, view);
    }

    public class Item
    {
        internal ExchangeService Service;
        internal StoredItem Stored;
        readonly Dictionary<PropertyDefinition, object> m_values = new Dictionary<PropertyDefinition, object>();
        public ExtendedPropertyCollection ExtendedProperties { get; } = new ExtendedPropertyCollection();

        public Item(ExchangeService service) : this(service, "IPM.Note") { }
        protected Item(ExchangeService service, string itemClass)
        {
            Service = service;
            m_values[ItemSchema.ItemClass] = itemClass;
            m_values[ItemSchema.Attachments] = new AttachmentCollection(service);
        }

        protected T Get<T>(PropertyDefinition p) => m_values.TryGetValue(p, out object v) ? (T)v : throw new ServiceObjectPropertyException(p);
        public ItemId Id => Stored == null ? null : new ItemId(Stored.Id);
        public string ItemClass { get => Get<string>(ItemSchema.ItemClass); set => m_values[ItemSchema.ItemClass] = value; }
        public string Subject { get => Get<string>(ItemSchema.Subject); set => m_values[ItemSchema.Subject] = value; }
        public MessageBody Body { get => Get<MessageBody>(ItemSchema.Body); set => m_values[ItemSchema.Body] = value; }
        public MimeContent MimeContent => Get<MimeContent>(ItemSchema.MimeContent);
        public AttachmentCollection Attachments => Get<AttachmentCollection>(ItemSchema.Attachments);
        public bool HasAttachments => Get<bool>(ItemSchema.HasAttachments);
        public DateTime DateTimeCreated => Get<DateTime>(ItemSchema.DateTimeCreated);
        public DateTime LastModifiedTime => Get<DateTime>(ItemSchema.LastModifiedTime);
        public int Size => Get<int>(ItemSchema.Size);

        // The kind EWS gives an item of this class.
        internal static Item Make(ExchangeService s, StoredItem i, PropertySet ps)
        {
            string c = (i.ItemClass ?? "IPM.Note").ToUpperInvariant();
            Item r = c.StartsWith("IPM.CONTACT") ? new Contact(s) : c.StartsWith("IPM.DISTLIST") ? new ContactGroup(s) : c.StartsWith("IPM.TASK") ? new Task(s)
                : c.StartsWith("IPM.POST") ? new PostItem(s) : c.StartsWith("IPM.APPOINTMENT") ? new Appointment(s)
                : c.StartsWith("IPM.ACTIVITY") || c.StartsWith("IPM.STICKYNOTE") ? new Item(s) : (Item)new EmailMessage(s);
            r.Fill(i, ps);
            return r;
        }
        protected static T Bind<T>(ExchangeService service, ItemId id, PropertySet ps) where T : Item
        {
            Item r = Make(service, service.GetItem(service.Store(), id), ps ?? PropertySet.FirstClassProperties);
            return r as T ?? throw new ServiceLocalException("The item type returned by the service (" + r.GetType().Name + ") isn't compatible with the requested item type (" + typeof(T).Name + ").");
        }
        public static Item Bind(ExchangeService service, ItemId id, PropertySet propertySet = null) => Bind<Item>(service, id, propertySet);

        protected virtual IEnumerable<PropertyDefinition> Schema => new[] { ItemSchema.ItemClass, ItemSchema.Subject, ItemSchema.Body, ItemSchema.MimeContent,
            ItemSchema.Attachments, ItemSchema.HasAttachments, ItemSchema.DateTimeCreated, ItemSchema.LastModifiedTime, ItemSchema.Size };

        void Fill(StoredItem i, PropertySet ps)
        {
            Stored = i;
            m_values.Clear();
            ExtendedProperties.List.Clear();
            foreach (PropertyDefinition p in Schema.Where(ps.Has)) m_values[p] = Read(p);
            foreach (ExtendedPropertyDefinition d in ps.OfType<ExtendedPropertyDefinition>())
                if (d.FindIn(i) is StoredProperty sp) ExtendedProperties.Set(d, As(sp.Get(), d.MapiType));
        }

        static object As(object v, MapiPropertyType t)
        {
            Type want = t == MapiPropertyType.Short ? typeof(short) : t == MapiPropertyType.Integer ? typeof(int) : t == MapiPropertyType.Long || t == MapiPropertyType.Currency ? typeof(long)
                : t == MapiPropertyType.Double || t == MapiPropertyType.ApplicationTime ? typeof(double) : t == MapiPropertyType.Boolean ? typeof(bool) : t == MapiPropertyType.String ? typeof(string) : null;
            return want != null && v is IConvertible && v.GetType() != want ? Convert.ChangeType(v, want, System.Globalization.CultureInfo.InvariantCulture) : v;
        }

        internal object Tagged(int tag) => Stored.Find(tag)?.Get();
        internal object Named(string set, int id) => Stored.Find(null, new Guid(set), id)?.Get();

        protected virtual object Read(PropertyDefinition p)
        {
            FileInfo file = Stored.FilePath == null ? null : new FileInfo(Stored.FilePath);
            if (p == ItemSchema.ItemClass) return Stored.ItemClass;
            if (p == ItemSchema.Subject) return Stored.Subject;
            if (p == ItemSchema.Body) return Tagged(0x1013) is string h ? new MessageBody(BodyType.HTML, h) : new MessageBody(BodyType.Text, Tagged(0x1000) as string ?? "");
            if (p == ItemSchema.HasAttachments) return Stored.Attachments.Count > 0;
            if (p == ItemSchema.DateTimeCreated) return Tagged(0x3007) as DateTime? ?? file?.CreationTimeUtc ?? DateTime.UtcNow;
            if (p == ItemSchema.LastModifiedTime) return Tagged(0x3008) as DateTime? ?? file?.LastWriteTimeUtc ?? DateTime.UtcNow;
            if (p == ItemSchema.Size) return (int)(file?.Length ?? 0);
            if (p == ItemSchema.MimeContent) return Mime();
            if (p == ItemSchema.Attachments)
            {
                var c = new AttachmentCollection(Service);
                foreach (StoredAttachment a in Stored.Attachments)
                    if (a.Item != null) c.AddLoaded(Make(Service, a.Item, AllOf(a.Item)), a.Name, a.ContentType);
                    else c.AddFileAttachment(a.Name, a.Bytes ?? new byte[0]).ContentType = a.ContentType;
                return c;
            }
            return null;
        }
        // An attached item comes with everything it holds.
        static PropertySet AllOf(StoredItem i)
        {
            var ps = new PropertySet(BasePropertySet.FirstClassProperties);
            foreach (StoredProperty p in i.Properties)
            {
                var t = (MapiPropertyType)Enum.Parse(typeof(MapiPropertyType), p.Type);
                ps.Add(p.Tag != null ? new ExtendedPropertyDefinition(p.TagNumber.Value, t) : p.Name != null ? new ExtendedPropertyDefinition(new Guid(p.Set), p.Name, t)
                    : new ExtendedPropertyDefinition(new Guid(p.Set), p.IdNumber.Value, t));
            }
            return ps;
        }

        // The item as an RFC 822 message, from its envelope, importance and body properties: an HTML body
        // (0x1013) goes as a text/html part beside the text one, which is its text when there is no 0x1000.
        MimeContent Mime()
        {
            var b = new StringBuilder();
            void H(string name, object v) { if (v != null) b.Append(name).Append(": ").Append(v is DateTime d ? d.ToString("r") : v).Append("\r\n"); }
            H("From", Tagged(0x0C1A) ?? Tagged(0x0042)); H("To", Tagged(0x0E04)); H("Cc", Tagged(0x0E03));
            H("Subject", Stored.Subject); H("Date", Tagged(0x0039)); H("Message-ID", Tagged(0x1035));
            H("Importance", Tagged(0x0017) is int i ? (i == 0 ? "low" : i == 2 ? "high" : "normal") : null);
            string html = Tagged(0x1013) as string, text = Tagged(0x1000) as string ?? (html == null ? "" : WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")));
            string Part(string type, string body) => "Content-Type: " + type + "; charset=utf-8\r\n\r\n" + body;
            string boundary = "=_" + Guid.NewGuid().ToString("N");
            b.Append("MIME-Version: 1.0\r\n").Append(html == null ? Part("text/plain", text) : "Content-Type: multipart/alternative; boundary=\"" + boundary + "\"\r\n\r\n--" +
                boundary + "\r\n" + Part("text/plain", text) + "\r\n--" + boundary + "\r\n" + Part("text/html", html) + "\r\n--" + boundary + "--\r\n");
            return new MimeContent { CharacterSet = "utf-8", Content = Encoding.UTF8.GetBytes(b.ToString()) };
        }

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value) => ExtendedProperties.Set(extendedPropertyDefinition, value);
        public bool TryGetProperty<T>(PropertyDefinitionBase d, out T value)
        {
            object v = d is ExtendedPropertyDefinition e ? ExtendedProperties.FirstOrDefault(x => x.PropertyDefinition.Equals(e))?.Value
                : m_values.TryGetValue((PropertyDefinition)d, out object f) ? f : null;
            value = v is T t ? t : default(T);
            return v is T;
        }

        public void Save(FolderId parentFolderId)
        {
            if (Stored != null) throw new ServiceLocalException("This operation can't be performed because this service object already has an ID. To update this service object, use the Update() method instead.");
            MailboxStore s = Service.Store();
            Stored = s.SaveItem(Write(new StoredItem()), Service.GetFolder(s, parentFolderId));
        }

        public void Update(ConflictResolutionMode conflictResolutionMode)
        {
            if (Stored == null) throw new ServiceLocalException("This operation can't be performed because this service object doesn't have an Id.");
            MailboxStore s = Service.Store();
            StoredItem current = Service.GetItem(s, Id);
            Stored = s.SaveItem(Write(current), s.FindFolder(current.FolderId));
        }

        // What was loaded or set goes into the stored item.
        protected virtual StoredItem Write(StoredItem i)
        {
            if (m_values.TryGetValue(ItemSchema.ItemClass, out object c)) i.Set(StoredItem.TagMessageClass, null, null, null, "String", c);
            if (m_values.TryGetValue(ItemSchema.Subject, out object sub)) i.Set(StoredItem.TagSubject, null, null, null, "String", sub);
            if (m_values.TryGetValue(ItemSchema.Body, out object body) && body is MessageBody mb)
                i.Set(mb.BodyType == BodyType.HTML ? 0x1013 : 0x1000, null, null, null, "String", mb.Text);
            foreach (ExtendedProperty e in ExtendedProperties)
            {
                ExtendedPropertyDefinition d = e.PropertyDefinition;
                i.Set(d.Tag, d.SetGuid, d.Id, d.Name, d.MapiType.ToString(), e.Value);
            }
            if (m_values.TryGetValue(ItemSchema.Attachments, out object a))
                i.Attachments = ((AttachmentCollection)a).Select(x => x is FileAttachment f ? new StoredAttachment { Name = f.Name, ContentType = f.ContentType, Bytes = f.Content }
                    : new StoredAttachment { Name = x.Name, ContentType = x.ContentType, Item = ((ItemAttachment)x).Item.Write(new StoredItem()) }).ToList();
            return i;
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service, "IPM.Note") { }
        public static new EmailMessage Bind(ExchangeService service, ItemId id, PropertySet propertySet = null) => Bind<EmailMessage>(service, id, propertySet);
        public EmailAddressCollection ToRecipients => Get<EmailAddressCollection>(EmailMessageSchema.ToRecipients);
        public EmailAddressCollection CcRecipients => Get<EmailAddressCollection>(EmailMessageSchema.CcRecipients);
        public EmailAddressCollection BccRecipients => Get<EmailAddressCollection>(EmailMessageSchema.BccRecipients);
        protected override IEnumerable<PropertyDefinition> Schema => base.Schema.Concat(new[] { EmailMessageSchema.ToRecipients, EmailMessageSchema.CcRecipients, EmailMessageSchema.BccRecipients });
        protected override object Read(PropertyDefinition p) =>
            p == EmailMessageSchema.ToRecipients ? Addresses(Tagged(0x0E04)) : p == EmailMessageSchema.CcRecipients ? Addresses(Tagged(0x0E03))
            : p == EmailMessageSchema.BccRecipients ? Addresses(Tagged(0x0E02)) : base.Read(p);
        // A display list ("a; b") as addresses.
        internal static EmailAddressCollection Addresses(object list)
        {
            var c = new EmailAddressCollection();
            foreach (string n in ((list as string) ?? "").Split(';').Select(x => x.Trim()).Where(x => x != ""))
                c.Add(new EmailAddress { Name = n, Address = n.Contains("@") ? n : null });
            return c;
        }
    }
    public class PostItem : Item
    {
        public PostItem(ExchangeService service) : base(service, "IPM.Post") { }
        public static new PostItem Bind(ExchangeService service, ItemId id, PropertySet propertySet = null) => Bind<PostItem>(service, id, propertySet);
    }
    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service, "IPM.Contact") { }
        public static new Contact Bind(ExchangeService service, ItemId id, PropertySet propertySet = null) => Bind<Contact>(service, id, propertySet);
    }
    public class ContactGroup : Item
    {
        public ContactGroup(ExchangeService service) : base(service, "IPM.DistList") { }
        public static new ContactGroup Bind(ExchangeService service, ItemId id, PropertySet propertySet = null) => Bind<ContactGroup>(service, id, propertySet);
    }
    public class Task : Item
    {
        public Task(ExchangeService service) : base(service, "IPM.Task") { }
        public static new Task Bind(ExchangeService service, ItemId id, PropertySet propertySet = null) => Bind<Task>(service, id, propertySet);
    }
    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service, "IPM.Appointment") { }
        public static new Appointment Bind(ExchangeService service, ItemId id, PropertySet propertySet = null) => Bind<Appointment>(service, id, propertySet);
        public bool IsMeeting => Get<bool>(AppointmentSchema.IsMeeting);
        public EmailAddressCollection RequiredAttendees => Get<EmailAddressCollection>(AppointmentSchema.RequiredAttendees);
        protected override IEnumerable<PropertyDefinition> Schema => base.Schema.Concat(new[] { AppointmentSchema.IsMeeting, AppointmentSchema.RequiredAttendees });
        const string PsetidAppointment = "00062002-0000-0000-C000-000000000046";
        protected override object Read(PropertyDefinition p) =>
            p == AppointmentSchema.IsMeeting ? ((Named(PsetidAppointment, 0x8217) as int? ?? 0) & 1) != 0
            : p == AppointmentSchema.RequiredAttendees ? EmailMessage.Addresses(Named(PsetidAppointment, 0x823B)) : base.Read(p);
    }
}
