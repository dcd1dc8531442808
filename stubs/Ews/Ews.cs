// Stands for: the EWS Managed API (Microsoft.Exchange.WebServices.Data), only the members this
// program calls. An ExchangeService whose Url is a file: URI works on the mailbox folder of
// MailboxStore (impersonating a user opens the sub-folder named by that address when there is one);
// any other address fails as an unreachable server does. A request needs OAuth credentials whose
// token has not expired. (The stand-in never throttles, so it never answers busy.)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using ExchangeStandIn;
using Newtonsoft.Json.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }
    public enum MapiPropertyType { ApplicationTime, ApplicationTimeArray, Binary, BinaryArray, Boolean, CLSID, CLSIDArray, Currency, CurrencyArray,
        Double, DoubleArray, Error, Float, FloatArray, Integer, IntegerArray, Long, LongArray, Null, Object, ObjectArray, Short, ShortArray,
        SystemTime, SystemTimeArray, String, StringArray }
    public enum DefaultExtendedPropertySet { Meeting, Appointment, Common, PublicStrings, Address, InternetHeaders, CalendarAssistant, UnifiedMessaging, Task, Sharing }
    public enum BasePropertySet { IdOnly, FirstClassProperties }
    public enum PhysicalAddressIndex { None, Business, Home, Other }
    public enum FileAsMapping { None, LastCommaFirst, FirstSpaceLast, Company, LastCommaFirstCompany, CompanyLastFirst, LastFirst, LastFirstCompany,
        CompanyLastCommaFirst, LastFirstSuffix, LastSpaceFirstCompany, CompanyLastSpaceFirst, LastSpaceFirst, DisplayName, FirstName,
        LastFirstMiddleSuffix, LastName, Empty }
    public enum WellKnownFolderName { Calendar, Contacts, DeletedItems, Drafts, Inbox, Journal, Notes, Outbox, SentItems, Tasks, MsgFolderRoot,
        PublicFoldersRoot, Root, JunkEmail, SearchFolders, VoiceMail, ArchiveRoot, ArchiveMsgFolderRoot }
    public enum ConnectingIdType { PrincipalName, SID, SmtpAddress }
    public enum FolderTraversal { Shallow, Deep, SoftDeleted }
    public enum ItemTraversal { Shallow, SoftDeleted, Associated }
    public enum OffsetBasePoint { Beginning, End }
    public enum ConflictResolutionMode { NeverOverwrite, AutoResolve, AlwaysOverwrite }
    public enum BodyType { HTML, Text }
    public enum ServiceResult { Success, Warning, Error }
    public enum ServiceError { NoError, ErrorItemNotFound, ErrorFolderNotFound, ErrorInvalidIdMalformed, ErrorServerBusy, ErrorAccessDenied, ErrorInvalidPropertyRequest, ErrorNonExistentMailbox }

    public abstract class PropertyDefinitionBase
    {
        internal abstract string Key { get; }
        public override bool Equals(object o) => o is PropertyDefinitionBase p && p.Key == Key;
        public override int GetHashCode() => Key.GetHashCode();
    }

    public class PropertyDefinition : PropertyDefinitionBase
    {
        public string Name { get; }
        public Type Type { get; }
        internal PropertyDefinition(string name, Type type) { Name = name; Type = type; }
        internal override string Key => Name;
        public override string ToString() => Name;
    }

    public class ItemSchema
    {
        public static readonly PropertyDefinition Id = new PropertyDefinition("ItemId", typeof(ItemId)), ItemClass = new PropertyDefinition("ItemClass", typeof(string)),
            Subject = new PropertyDefinition("Subject", typeof(string)), Body = new PropertyDefinition("Body", typeof(MessageBody)),
            MimeContent = new PropertyDefinition("MimeContent", typeof(MimeContent)), Attachments = new PropertyDefinition("Attachments", typeof(AttachmentCollection)),
            HasAttachments = new PropertyDefinition("HasAttachments", typeof(bool)), DateTimeCreated = new PropertyDefinition("DateTimeCreated", typeof(DateTime)),
            LastModifiedTime = new PropertyDefinition("LastModifiedTime", typeof(DateTime)), Size = new PropertyDefinition("Size", typeof(int));
    }
    public class EmailMessageSchema : ItemSchema
    {
        public static readonly PropertyDefinition ToRecipients = new PropertyDefinition("ToRecipients", typeof(EmailAddressCollection)),
            CcRecipients = new PropertyDefinition("CcRecipients", typeof(EmailAddressCollection)), BccRecipients = new PropertyDefinition("BccRecipients", typeof(EmailAddressCollection));
    }
    public class AppointmentSchema : ItemSchema
    {
        public static readonly PropertyDefinition IsMeeting = new PropertyDefinition("IsMeeting", typeof(bool)),
            RequiredAttendees = new PropertyDefinition("RequiredAttendees", typeof(EmailAddressCollection));
    }
    public class FolderSchema
    {
        public static readonly PropertyDefinition Id = new PropertyDefinition("FolderId", typeof(FolderId)), DisplayName = new PropertyDefinition("DisplayName", typeof(string)),
            FolderClass = new PropertyDefinition("FolderClass", typeof(string)), TotalCount = new PropertyDefinition("TotalCount", typeof(int)),
            ChildFolderCount = new PropertyDefinition("ChildFolderCount", typeof(int)), WellKnownFolderName = new PropertyDefinition("WellKnownFolderName", typeof(WellKnownFolderName?)),
            ParentFolderId = new PropertyDefinition("ParentFolderId", typeof(FolderId));
    }

    public sealed class ExtendedPropertyDefinition : PropertyDefinitionBase
    {
        public int? Tag { get; }
        public int? Id { get; }
        public string Name { get; }
        public Guid? PropertySetId { get; }
        public DefaultExtendedPropertySet? PropertySet { get; }
        public MapiPropertyType MapiType { get; }

        static readonly string[] SetGuids = { "6ED8DA90-450B-101B-98DA-00AA003F1305", "00062002-0000-0000-C000-000000000046", "00062008-0000-0000-C000-000000000046",
            "00020329-0000-0000-C000-000000000046", "00062004-0000-0000-C000-000000000046", "00020386-0000-0000-C000-000000000046",
            "11000E07-B51B-40D6-AF21-CAA85EDAB1D0", "4442858E-A9E3-4E80-B900-317A210CC15B", "00062003-0000-0000-C000-000000000046", "00062040-0000-0000-C000-000000000046" };
        // The property set's GUID, given by GUID or by its well-known name.
        public Guid? SetGuid => PropertySetId ?? (PropertySet == null ? (Guid?)null : new Guid(SetGuids[(int)PropertySet]));

        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            if (tag < 0 || tag > 0xFFFF) throw new ArgumentOutOfRangeException(nameof(tag), "The extended property tag value must be in the range of 0 to 65,535.");
            Tag = tag; MapiType = mapiType;
        }
        public ExtendedPropertyDefinition(Guid propertySetId, int id, MapiPropertyType mapiType) { PropertySetId = propertySetId; Id = id; MapiType = mapiType; }
        public ExtendedPropertyDefinition(Guid propertySetId, string name, MapiPropertyType mapiType) { PropertySetId = propertySetId; Name = name ?? throw new ArgumentNullException(nameof(name)); MapiType = mapiType; }
        public ExtendedPropertyDefinition(DefaultExtendedPropertySet propertySet, int id, MapiPropertyType mapiType) { PropertySet = propertySet; Id = id; MapiType = mapiType; }
        public ExtendedPropertyDefinition(DefaultExtendedPropertySet propertySet, string name, MapiPropertyType mapiType) { PropertySet = propertySet; Name = name ?? throw new ArgumentNullException(nameof(name)); MapiType = mapiType; }

        internal override string Key => Tag != null ? "t" + Tag + ":" + MapiType : SetGuid + (Name != null ? "n" + Name : "i" + Id) + ":" + MapiType;
        internal StoredProperty FindIn(StoredItem i) => i.Find(Tag, SetGuid, Id, Name);
    }

    public class PropertySet : IEnumerable<PropertyDefinitionBase>
    {
        readonly List<PropertyDefinitionBase> m_list = new List<PropertyDefinitionBase>();
        public BasePropertySet BasePropertySet { get; set; }
        public static PropertySet IdOnly => new PropertySet(BasePropertySet.IdOnly);
        public static PropertySet FirstClassProperties => new PropertySet(BasePropertySet.FirstClassProperties);
        public PropertySet() : this(BasePropertySet.IdOnly) { }
        public PropertySet(BasePropertySet basePropertySet, params PropertyDefinitionBase[] additional) { BasePropertySet = basePropertySet; foreach (var p in additional) Add(p); }
        public PropertySet(params PropertyDefinitionBase[] additional) : this(BasePropertySet.IdOnly, additional) { }
        public void Add(PropertyDefinitionBase property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property), "The property definition is null (an ExtendedPropertyDefinition that was never given its definition).");
            if (!m_list.Contains(property)) m_list.Add(property);
        }
        public bool Contains(PropertyDefinitionBase p) => m_list.Contains(p);
        public int Count => m_list.Count;
        public IEnumerator<PropertyDefinitionBase> GetEnumerator() => m_list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_list.GetEnumerator();
        internal bool Has(PropertyDefinition p) => m_list.Contains(p) || BasePropertySet == BasePropertySet.FirstClassProperties && p != ItemSchema.MimeContent;
    }

    public abstract class ViewBase { public PropertySet PropertySet { get; set; } }
    public abstract class PagedView : ViewBase
    {
        public int PageSize { get; set; }
        public int Offset { get; set; }
        public OffsetBasePoint OffsetBasePoint { get; set; }
        internal IEnumerable<T> Page<T>(IList<T> all, out bool more, out int? next)
        {
            int start = OffsetBasePoint == OffsetBasePoint.Beginning ? Offset : Math.Max(0, all.Count - Offset - PageSize);
            var page = all.Skip(start).Take(PageSize).ToList();
            more = start + page.Count < all.Count;
            next = more ? start + page.Count : (int?)null;
            return page;
        }
    }
    public class ItemView : PagedView
    {
        public ItemTraversal Traversal { get; set; }
        public ItemView(int pageSize, int offset = 0, OffsetBasePoint offsetBasePoint = OffsetBasePoint.Beginning)
        {
            if (pageSize <= 0) throw new ArgumentException("The value must be greater than 0.", nameof(pageSize));
            PageSize = pageSize; Offset = offset; OffsetBasePoint = offsetBasePoint;
        }
    }
    public class FolderView : PagedView
    {
        public FolderTraversal Traversal { get; set; }
        public FolderView(int pageSize, int offset = 0, OffsetBasePoint offsetBasePoint = OffsetBasePoint.Beginning)
        {
            if (pageSize <= 0) throw new ArgumentException("The value must be greater than 0.", nameof(pageSize));
            PageSize = pageSize; Offset = offset; OffsetBasePoint = offsetBasePoint;
        }
    }

    public class HighlightTerm { public string Scope { get; set; } public string Value { get; set; } }
    public sealed class FindItemsResults<TItem> : IEnumerable<TItem> where TItem : Item
    {
        public Collection<TItem> Items { get; } = new Collection<TItem>();
        public Collection<HighlightTerm> HighlightTerms { get; } = new Collection<HighlightTerm>();
        public int TotalCount { get; internal set; }
        public bool MoreAvailable { get; internal set; }
        public int? NextPageOffset { get; internal set; }
        public IEnumerator<TItem> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }
    public sealed class FindFoldersResults : IEnumerable<Folder>
    {
        public Collection<Folder> Folders { get; } = new Collection<Folder>();
        public int TotalCount { get; internal set; }
        public bool MoreAvailable { get; internal set; }
        public int? NextPageOffset { get; internal set; }
        public IEnumerator<Folder> GetEnumerator() => Folders.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Folders.GetEnumerator();
    }

    public class ServiceResponse
    {
        public ServiceResult Result { get; internal set; }
        public ServiceError ErrorCode { get; internal set; }
        public string ErrorMessage { get; internal set; }
        public IDictionary<string, string> ErrorDetails { get; } = new Dictionary<string, string>();
        public Collection<PropertyDefinitionBase> ErrorProperties { get; } = new Collection<PropertyDefinitionBase>();
    }
    public class ServiceLocalException : Exception { public ServiceLocalException(string m) : base(m) { } }
    public class ServiceObjectPropertyException : ServiceLocalException
    {
        public PropertyDefinitionBase PropertyDefinition { get; }
        public ServiceObjectPropertyException(PropertyDefinitionBase p) : base("You must load or assign this property before you can read its value.") { PropertyDefinition = p; }
    }
    public class ServiceRemoteException : Exception { public ServiceRemoteException(string m, Exception inner = null) : base(m, inner) { } }
    public class ServiceRequestException : ServiceRemoteException { public ServiceRequestException(string m, Exception inner = null) : base(m, inner) { } }
    public class ServiceResponseException : ServiceRemoteException
    {
        public ServiceResponse Response { get; }
        public ServiceError ErrorCode => Response.ErrorCode;
        public ServiceResponseException(ServiceResponse r) : base(r.ErrorMessage) { Response = r; }
        internal static ServiceResponseException Of(ServiceError e, string m) => new ServiceResponseException(new ServiceResponse { Result = ServiceResult.Error, ErrorCode = e, ErrorMessage = m });
    }
    public class ServerBusyException : ServiceResponseException
    {
        public int BackOffMilliseconds { get; }
        public ServerBusyException(ServiceResponse r, int backOff) : base(r) { BackOffMilliseconds = backOff; }
    }

    public abstract class ExchangeCredentials { }
    public sealed class OAuthCredentials : ExchangeCredentials
    {
        internal readonly string Token;
        public OAuthCredentials(string token) { Token = token ?? throw new ArgumentNullException(nameof(token)); }
    }
    public sealed class ImpersonatedUserId
    {
        public ConnectingIdType IdType { get; set; }
        public string Id { get; set; }
        public ImpersonatedUserId(ConnectingIdType idType, string id) { IdType = idType; Id = id; }
    }

    public class ExchangeService
    {
        public ExchangeVersion RequestedServerVersion { get; }
        public Uri Url { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public ImpersonatedUserId ImpersonatedUserId { get; set; }
        public IDictionary<string, string> HttpHeaders { get; } = new Dictionary<string, string>();
        public ExchangeService(ExchangeVersion requestedServerVersion = ExchangeVersion.Exchange2013_SP1) { RequestedServerVersion = requestedServerVersion; }

        // Every request goes through here: the address, the token, then the mailbox.
        internal MailboxStore Store()
        {
            if (Url == null) throw new ServiceLocalException("The Url property on the ExchangeService object must be set.");
            if (!Url.IsFile) throw new ServiceRequestException("The request failed. Unable to connect to the remote server " + Url.Host + ".");
            if (!(Credentials is OAuthCredentials c) || Expired(c.Token))
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            string path = Url.LocalPath;
            if (!Directory.Exists(path)) throw new ServiceRequestException("The request failed. Unable to connect to the remote server " + Url + ".");
            if (ImpersonatedUserId?.Id is string user && MailboxStore.UserFolder(path, user) is string mine) path = mine;
            else if (ImpersonatedUserId?.Id is string other && Directory.GetDirectories(path).Any(d => Path.GetFileName(d).Contains("@")))
                throw ServiceResponseException.Of(ServiceError.ErrorNonExistentMailbox, "The SMTP address " + other + " has no mailbox associated with it.");
            return new MailboxStore(path);
        }
        // A token of the sign-in stand-in is a JWT whose exp claim says when it runs out.
        static bool Expired(string token)
        {
            string[] parts = token.Split('.');
            if (parts.Length < 2) return false;
            try
            {
                string p = parts[1].Replace('-', '+').Replace('_', '/');
                long? exp = (long?)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(p.PadRight(p.Length + (4 - p.Length % 4) % 4, '='))))["exp"];
                return exp != null && DateTimeOffset.FromUnixTimeSeconds(exp.Value) <= DateTimeOffset.UtcNow;
            }
            catch (FormatException) { return false; }
        }

        internal StoredFolder GetFolder(MailboxStore s, FolderId id) =>
            s.FindFolder(id.UniqueId ?? id.FolderName.ToString()) ?? throw ServiceResponseException.Of(ServiceError.ErrorFolderNotFound, "The specified folder could not be found in the store.");
        internal StoredItem GetItem(MailboxStore s, ItemId id)
        {
            if (string.IsNullOrEmpty(id?.UniqueId)) throw ServiceResponseException.Of(ServiceError.ErrorInvalidIdMalformed, "Id is malformed.");
            return s.FindItem(id.UniqueId) ?? throw ServiceResponseException.Of(ServiceError.ErrorItemNotFound, "The specified object was not found in the store., The process failed to get the correct properties.");
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            MailboxStore s = Store();
            StoredFolder parent = GetFolder(s, parentFolderId);
            IList<StoredFolder> all = view.Traversal == FolderTraversal.Deep ? s.AllFolders().Skip(1).Where(f => f.Path.StartsWith(parent.Path + Path.DirectorySeparatorChar)).ToList() : s.Children(parent);
            var r = new FindFoldersResults { TotalCount = all.Count };
            var page = view.Page(all, out bool more, out int? next);
            foreach (StoredFolder f in page) r.Folders.Add(new Folder(this, s, f, view.PropertySet ?? PropertySet.FirstClassProperties));
            r.MoreAvailable = more; r.NextPageOffset = next;
            return r;
        }

        public FindItemsResults<Item> FindItems(FolderId parentFolderId, ItemView view)
        {
            MailboxStore s = Store();
            IList<StoredItem> all = s.Items(GetFolder(s, parentFolderId));
            var r = new FindItemsResults<Item> { TotalCount = all.Count };
            var page = view.Page(all, out bool more, out int? next);
            foreach (StoredItem i in page) r.Items.Add(Data.Item.Make(this, i, view.PropertySet ?? PropertySet.FirstClassProperties));
            r.MoreAvailable = more; r.NextPageOffset = next;
            return r;
        }
    }

    public class ServiceId { public string UniqueId { get; } public ServiceId(string uniqueId) { UniqueId = uniqueId; } public override string ToString() => UniqueId; }
    public sealed class ItemId : ServiceId { public ItemId(string uniqueId) : base(uniqueId) { } public static implicit operator ItemId(string id) => new ItemId(id); }
    public sealed class FolderId : ServiceId
    {
        public WellKnownFolderName? FolderName { get; }
        public FolderId(string uniqueId) : base(uniqueId) { }
        public FolderId(WellKnownFolderName folderName) : base(null) { FolderName = folderName; }
        public static implicit operator FolderId(WellKnownFolderName n) => new FolderId(n);
        public static implicit operator FolderId(string id) => new FolderId(id);
    }

    public sealed class MessageBody
    {
        public BodyType BodyType { get; set; }
        public string Text { get; set; }
        public MessageBody(BodyType bodyType, string text) { BodyType = bodyType; Text = text; }
        public MessageBody(string text) : this(BodyType.HTML, text) { }
        public static implicit operator MessageBody(string t) => new MessageBody(t);
        public static implicit operator string(MessageBody b) => b?.Text;
        public override string ToString() => Text ?? "";
    }
    public sealed class MimeContent { public string CharacterSet { get; set; } public byte[] Content { get; set; } }
    public sealed class EmailAddress { public string Name { get; set; } public string Address { get; set; } public override string ToString() => Address == null ? Name : Name + " <" + Address + ">"; }
    public sealed class EmailAddressCollection : Collection<EmailAddress> { }

    public sealed class ExtendedProperty
    {
        public ExtendedPropertyDefinition PropertyDefinition { get; }
        public object Value { get; set; }
        internal ExtendedProperty(ExtendedPropertyDefinition d, object v) { PropertyDefinition = d; Value = v; }
    }
    public sealed class ExtendedPropertyCollection : IEnumerable<ExtendedProperty>
    {
        internal readonly List<ExtendedProperty> List = new List<ExtendedProperty>();
        public int Count => List.Count;
        public ExtendedProperty this[int i] => List[i];
        public IEnumerator<ExtendedProperty> GetEnumerator() => List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => List.GetEnumerator();
        internal void Set(ExtendedPropertyDefinition d, object v)
        {
            ExtendedProperty p = List.FirstOrDefault(e => e.PropertyDefinition.Equals(d));
            if (p == null) List.Add(new ExtendedProperty(d, v)); else p.Value = v;
        }
    }

    public abstract class Attachment
    {
        public string Name { get; set; }
        public string ContentType { get; set; }
        public string Id { get; internal set; }
        public void Load() { }
    }
    public sealed class FileAttachment : Attachment { public byte[] Content { get; internal set; } }
    public class ItemAttachment : Attachment { public Item Item { get; internal set; } }
    public sealed class ItemAttachment<TItem> : ItemAttachment where TItem : Item { public new TItem Item => (TItem)base.Item; }
    public sealed class AttachmentCollection : IEnumerable<Attachment>
    {
        internal readonly List<Attachment> List = new List<Attachment>();
        internal readonly ExchangeService Service;
        internal AttachmentCollection(ExchangeService s) { Service = s; }
        public int Count => List.Count;
        public Attachment this[int i] => List[i];
        public FileAttachment AddFileAttachment(string name, byte[] content)
        {
            var a = new FileAttachment { Name = name, Content = content, Id = Guid.NewGuid().ToString("N") };
            List.Add(a);
            return a;
        }
        public ItemAttachment<TItem> AddItemAttachment<TItem>() where TItem : Item
        {
            var a = new ItemAttachment<TItem> { Id = Guid.NewGuid().ToString("N") };
            ((ItemAttachment)a).Item = (TItem)Activator.CreateInstance(typeof(TItem), Service);
            List.Add(a);
            return a;
        }
        internal void AddLoaded(Item item, string name, string contentType) =>
            List.Add(new ItemAttachment { Name = name, ContentType = contentType, Item = item, Id = Guid.NewGuid().ToString("N") });
        public IEnumerator<Attachment> GetEnumerator() => List.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => List.GetEnumerator();
    }
}
