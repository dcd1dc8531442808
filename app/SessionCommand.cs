// The `session` command (issue 5): opens an Aspose EWS session on a mailbox with an app's sign-in,
// opens or creates a folder path (levels and their container classes split by <<DravilixTagX12>>),
// adds MAPI message files there as contacts or calendar items, and prints the folder's messages.
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Mapi;

internal static class SessionCommand
{
    internal const string Usage = "--server URI --tenant T --client-id ID (--secret S | --token-cache FILE) --mailbox M --folder PATH [--class CLASSES] [--public] [--add FILE]...";

    internal static unsafe int Run(string[] args)
    {
        var opts = new Dictionary<string, string>();
        var adds = new List<string>();
        bool isPublic = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--public") isPublic = true;
            else if (args[i] == "--add" && i + 1 < args.Length) adds.Add(args[++i]);
            else if (args[i].StartsWith("--") && i + 1 < args.Length) opts[args[i].Substring(2)] = args[++i];
            else return Fail("unexpected argument " + args[i] + "\nusage: session " + Usage, 2);
        }
        string O(string k) => opts.TryGetValue(k, out string v) ? v : "";
        if (O("server") == "" || O("mailbox") == "" || O("folder") == "") return Fail("usage: session " + Usage, 2);
        // GetFolderHandele gives each level its class; levels past the last class take the remaining one (empty when omitted).
        string[] sep = { "<<DravilixTagX12>>" };
        int Levels(string s) => s.Split(sep, StringSplitOptions.None).Length;
        if (Levels(O("class")) > Levels(O("folder")))
            return Fail("--class has " + Levels(O("class")) + " levels, --folder " + Levels(O("folder")) + "\nusage: session " + Usage, 2);

        ATL.CString* pError = (ATL.CString*)LowHeap.Alloc(4);
        var pManager = new CAsposeEmailOffice365Manager();
        try
        {
            string strError = "";
            if (!pManager.OpenSession(O("server"), O("tenant"), O("client-id"), O("secret"), O("mailbox"), ref strError, O("token-cache")))
                return Fail("sign-in failed: " + strError);
            if (!(isPublic ? pManager.GetPublicFolderHandele(O("folder"), O("class"), ref strError) : pManager.GetFolderHandele(O("folder"), O("class"), ref strError)))
                return Fail("folder " + O("folder") + ": " + strError);
            var chain = new List<string>();
            for (ExchangeFolderInfo f = pManager.m_CurrentExchangeFolderInfo; f != null; f = f.ParentUri == null ? null : pManager.m_pIEWSClient.GetFolderInfo(f.ParentUri))
                chain.Insert(0, f.DisplayName + (f.ContainerClass == null ? "" : " (" + f.ContainerClass + ")"));
            Console.WriteLine("folder: " + string.Join(" > ", chain));

            foreach (string file in adds)
            {
                MapiMessage m = MapiMessage.Load(file);
                string cls = m.MessageClass ?? "";
                bool contact = cls.StartsWith("IPM.Contact") || cls.StartsWith("IPM.DistList");
                if (!contact && !cls.StartsWith("IPM.Appointment"))
                    return Fail(file + ": class " + cls + " is neither a contact nor a calendar item");
                if (!(contact ? pManager.AddMapiContact(m, pError) : pManager.AddMapiCalendar(m, pError)))
                    return Fail(file + ": " + CStr.Get(pError));
                Console.WriteLine("added: " + file + " (" + cls + ")");
            }

            int failed = 0;
            foreach (ExchangeMessageInfo info in pManager.m_pIEWSClient.ListMessages(pManager.m_CurrentExchangeFolderInfo.Uri))
            {
                string cls = info.MessageClass ?? "";
                MapiMessage m = cls.StartsWith("IPM.Note") || cls.StartsWith("IPM.Post")
                    ? pManager.GetMAPIMailMessageFromExchangeMessageInfo(info, pError) : pManager.GetNoneMailMessageFromExchangeMessageInfo(info, pError);
                if (m == null)
                {
                    failed++;
                    Console.Error.WriteLine("session: message " + info.UniqueUri + ": " + CStr.Get(pError));
                    continue;
                }
                Console.WriteLine("message " + info.UniqueUri + ": " + m.MessageClass + " \"" + m.Subject + "\"");
                foreach (MapiProperty p in m.Properties.Values.OrderBy(p => p.Tag))
                    Console.WriteLine("  " + (p is MapiNamedProperty n ? "{" + n.PropertySet + "}/" + (n.NameString ?? "0x" + n.NameId.ToString("X4")) : "0x" + p.Tag.ToString("X8")) + " " + p.DataType + " = " + p);
                foreach (MapiAttachment a in m.Attachments)
                    Console.WriteLine("  attachment " + a.LongFileName + (a.EmbeddedMessage != null ? " (message)" : " (" + (a.BinaryData?.Length ?? 0) + " bytes)"));
            }
            return failed == 0 ? 0 : 1;
        }
        catch (Exception e)
        {
            return Fail(e.GetBaseException().Message);
        }
        finally
        {
            pManager.Dispose();
            CStr.Free(pError);
            LowHeap.Free(pError);
        }
    }

    static int Fail(string message, int code = 1)
    {
        Console.Error.WriteLine("session: " + message);
        return code;
    }
}
