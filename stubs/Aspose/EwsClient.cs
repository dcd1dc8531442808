// Stands for: Aspose.Email's EWS client and its mail types (Aspose.Email.Clients.*, MailMessage,
// TaskCollection; the package is paid and not served). The client works on the mailbox folder of
// the Exchange stand-in (stubs/Ews/MailboxStore.cs): a file: mailbox URI opens that folder (the
// sub-folder of the impersonated user, else of the user the token was issued to, when there is one;
// such a user without one, where other mailboxes stand, is refused as a non-existent mailbox); any
// other address fails as an unreachable server does. Every request first asks the token provider
// for its token, so a refused sign-in fails the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Mapi;
using ExchangeStandIn;

namespace Aspose.Email
{
    // A message as MIME carries it: what survives when the item's MAPI properties can't be read.
    public class MailMessage
    {
        public string Subject, Body, From, To;
        public DateTime Date;
    }
}

namespace Aspose.Email.Mapi
{
    public partial class MapiMessage
    {
        public const int TagSenderEmail = 0x0C1F, TagDisplayTo = 0x0E04, TagSubmitTime = 0x0039;
        public static MapiMessage FromMailMessage(MailMessage m)
        {
            var r = new MapiMessage { MessageClass = "IPM.Note", Subject = m.Subject ?? "" };
            if (m.Body != null) r.Body = m.Body;
            if (m.From != null) r.SetProperty(new MapiProperty(((long)TagSenderEmail << 16) | 0x1F, m.From));
            if (m.To != null) r.SetProperty(new MapiProperty(((long)TagDisplayTo << 16) | 0x1F, m.To));
            if (m.Date != default(DateTime)) r.SetProperty(new MapiProperty(((long)TagSubmitTime << 16) | 0x40, m.Date));
            return r;
        }
    }
}

namespace Aspose.Email.Calendar
{
    public class TaskCollection : List<MapiMessage> { }
}

// Named by the files' using lines; no type of theirs is called.
namespace Aspose.Email.Mime { }
namespace Aspose.Email.Tools.Search { }

namespace Aspose.Email.Clients
{
    public class OAuthToken
    {
        public OAuthToken(string token, DateTime expirationDate) { Token = token; ExpirationDate = expirationDate; }
        public string Token { get; }
        public DateTime ExpirationDate { get; }
        public bool Expired => DateTime.Now >= ExpirationDate;
    }

    public interface ITokenProvider : IDisposable
    {
        OAuthToken GetAccessToken();
        OAuthToken GetAccessToken(bool ignoreExistingToken);
    }
}

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeFolderInfo
    {
        public string Uri { get; internal set; }
        public string DisplayName { get; internal set; }
        public string ContainerClass { get; internal set; }
        public string ParentUri { get; internal set; }
    }

    public class ExchangeMessageInfo
    {
        public string UniqueUri { get; internal set; }
        public string Subject { get; internal set; }
        public string MessageClass { get; internal set; }
    }

    public class ExchangeFolderInfoCollection : List<ExchangeFolderInfo> { }
    public class ExchangeMessageInfoCollection : List<ExchangeMessageInfo> { }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public interface IEWSClient : IDisposable
    {
        string MailboxUri { get; }
        void ImpersonateUser(string userPrincipalName);
        string GetWellKnownFolderUri(string wellKnownName);
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        ExchangeFolderInfo GetPublicFolderRoot();
        ExchangeFolderInfoCollection ListSubFolders(string folderUri);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, string containerClass);
        ExchangeMessageInfoCollection ListMessages(string folderUri);
        string AppendMessage(string folderUri, MapiMessage message);
        MapiMessage[] FetchItems(string[] uris);
        MapiMessage[] FetchMapiMessages(string[] uris);
        MailMessage FetchMessage(string uri);
    }

    public static class EWSClient
    {
        // Signs in first: a provider that can't get a token fails here.
        public static IEWSClient GetEWSClient(string mailboxUri, ITokenProvider tokenProvider)
        {
            var c = new Client(mailboxUri, tokenProvider);
            c.Store();
            return c;
        }

        sealed class Client : IEWSClient
        {
            readonly ITokenProvider m_tokens;
            string m_user;
            public string MailboxUri { get; }
            public Client(string uri, ITokenProvider tokens) { MailboxUri = uri; m_tokens = tokens; }

            internal MailboxStore Store()
            {
                string token = m_tokens.GetAccessToken()?.Token;
                if (token == null) throw new WebException("The remote server returned an error: (401) Unauthorized.");
                if (!MailboxUri.StartsWith("file:", StringComparison.OrdinalIgnoreCase) || !Directory.Exists(new Uri(MailboxUri).LocalPath))
                    throw new WebException("Unable to connect to the remote server " + MailboxUri, WebExceptionStatus.ConnectFailure);
                string path = new Uri(MailboxUri).LocalPath, user = m_user ?? TokenUser(token);
                if (user != null && MailboxStore.UserFolder(path, user) is string mine) return new MailboxStore(mine);
                if (user != null && Directory.GetDirectories(path).Any(d => Path.GetFileName(d).Contains("@")))
                    throw new InvalidOperationException("ErrorNonExistentMailbox: The SMTP address " + user + " has no mailbox associated with it.");
                return new MailboxStore(path);
            }

            // The user a token was issued to: the upn claim of the sign-in stand-in's JWT (an app's token has none).
            static string TokenUser(string token)
            {
                string[] parts = token.Split('.');
                string p = parts.Length < 2 ? "" : parts[1].Replace('-', '+').Replace('_', '/');
                try { return (string)JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(p.PadRight(p.Length + (4 - p.Length % 4) % 4, '='))))["upn"]; }
                catch (Exception e) when (e is FormatException || e is Newtonsoft.Json.JsonException) { return null; }
            }

            public void ImpersonateUser(string userPrincipalName) => m_user = userPrincipalName;

            static ExchangeFolderInfo Info(StoredFolder f) => new ExchangeFolderInfo { Uri = f.Id, DisplayName = f.DisplayName, ContainerClass = f.FolderClass, ParentUri = f.ParentId };

            StoredFolder Folder(MailboxStore s, string uri) => s.FindFolder(uri) ?? throw new InvalidOperationException("The specified folder could not be found in the store: " + uri);

            public string GetWellKnownFolderUri(string wellKnownName) =>
                Store().AllFolders().FirstOrDefault(f => string.Equals(f.WellKnownName, wellKnownName, StringComparison.OrdinalIgnoreCase))?.Id;

            public ExchangeFolderInfo GetFolderInfo(string folderUri) => Info(Folder(Store(), folderUri));

            public ExchangeFolderInfo GetPublicFolderRoot() =>
                Info(Store().AllFolders().FirstOrDefault(f => string.Equals(f.WellKnownName, "publicfoldersroot", StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException("There are no public folder servers available."));

            public ExchangeFolderInfoCollection ListSubFolders(string folderUri)
            {
                MailboxStore s = Store();
                var r = new ExchangeFolderInfoCollection();
                r.AddRange(s.Children(Folder(s, folderUri)).Select(Info));
                return r;
            }

            public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, string containerClass)
            {
                MailboxStore s = Store();
                StoredFolder parent = Folder(s, parentFolderUri);
                if (s.Children(parent).Any(f => string.Equals(f.DisplayName, folderName, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException("A folder with the specified name already exists.");
                return Info(s.CreateFolder(parent, folderName, containerClass));
            }

            public ExchangeMessageInfoCollection ListMessages(string folderUri)
            {
                MailboxStore s = Store();
                var r = new ExchangeMessageInfoCollection();
                r.AddRange(s.Items(Folder(s, folderUri)).Select(i => new ExchangeMessageInfo { UniqueUri = i.Id, Subject = i.Subject, MessageClass = i.ItemClass }));
                return r;
            }

            public string AppendMessage(string folderUri, MapiMessage message)
            {
                MailboxStore s = Store();
                return s.SaveItem(message.ToStored(), Folder(s, folderUri)).Id;
            }

            StoredItem Item(MailboxStore s, string uri) => s.FindItem(uri) ?? throw new InvalidOperationException("The specified object was not found in the store.");

            // Items of the kinds with an item type of their own; mail and posts are fetched as messages.
            static readonly string[] ItemKinds = { "IPM.Contact", "IPM.DistList", "IPM.Appointment", "IPM.Task", "IPM.StickyNote", "IPM.Activity" };
            public MapiMessage[] FetchItems(string[] uris)
            {
                MailboxStore s = Store();
                return uris.Select(u => Item(s, u)).Where(i => ItemKinds.Any(k => (i.ItemClass ?? "").StartsWith(k, StringComparison.OrdinalIgnoreCase)))
                    .Select(MapiMessage.FromStored).ToArray();
            }

            public MapiMessage[] FetchMapiMessages(string[] uris)
            {
                MailboxStore s = Store();
                return uris.Select(u => MapiMessage.FromStored(Item(s, u))).ToArray();
            }

            // Only what MIME carries: subject, body, sender, recipients and date.
            public MailMessage FetchMessage(string uri)
            {
                StoredItem i = Item(Store(), uri);
                return new MailMessage { Subject = i.Subject, Body = i.Find(MapiMessage.TagBody)?.Get() as string, From = i.Find(MapiMessage.TagSenderEmail)?.Get() as string,
                    To = i.Find(MapiMessage.TagDisplayTo)?.Get() as string, Date = i.Find(MapiMessage.TagSubmitTime)?.Get() as DateTime? ?? default(DateTime) };
            }

            public void Dispose() => m_tokens.Dispose();
        }
    }
}
