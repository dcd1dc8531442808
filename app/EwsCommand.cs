using System;
using System.Linq;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;

// ews SERVER TENANT CLIENT-ID SECRET MAILBOX [ITEM-ID [TARGET-FOLDER-ID]] [--save FILE]
// Signs in with the app's credentials and opens the mailbox over EWS: prints the token's expiry and
// the folder tree with its items; with an item id, that item as a MAPI message (--save writes it to
// a MAPI message file); with a target folder too, the item (a task or distribution list) written there.
internal static unsafe class EwsCommand
{
    internal static int Run(string[] args)
    {
        string strSave = null;
        int iSave = Array.IndexOf(args, "--save");
        if (iSave >= 0 && iSave + 1 < args.Length)
        {
            strSave = args[iSave + 1];
            args = args.Where((a, i) => i != iSave && i != iSave + 1).ToArray();
        }
        if (args.Length < 5 || args.Length > 7)
        {
            Console.Error.WriteLine("usage: ews SERVER TENANT CLIENT-ID SECRET MAILBOX [ITEM-ID [TARGET-FOLDER-ID]] [--save FILE]");
            return 2;
        }
        ATL.w* pError = (ATL.w*)LowHeap.Alloc(4);
        *(int*)pError = 0;
        using (CDravilixEWSManager pManager = new CDravilixEWSManager())
        {
            pManager.SetLoginDetails(args[0], args[1], args[2], args[3], args[4], args[4], 0);
            if (!pManager.InitializeExchangeCredentials(pError))
                return Fail("sign-in failed: " + CStr.Get(pError));
            long lExpire;
            s_strToken = pManager.GetAccessToken(&lExpire);
            Console.WriteLine("Token expires " + DateTime.FromFileTimeUtc(lExpire).ToString("u"));

            if (args.Length == 5)
            {
                if (!pManager.OpenRootFolder(pError) || !PrintFolder(pManager, pManager.GetRootFolderId(), "", pError))
                    return Fail(CStr.Get(pError));
            }
            else
            {
                MapiMessage pMessage = ReadItem(pManager, args[5], pError);
                if (pMessage == null)
                    return Fail(CStr.Get(pError));
                if (strSave != null)
                {
                    pMessage.Save(strSave);
                    Console.WriteLine("Saved to " + strSave);
                }
                if (args.Length == 7)
                {
                    Item pNew;
                    bool bFilled;
                    if (pMessage.MessageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase))
                        bFilled = pManager.FillTaskByMapiMessage((Task)(pNew = new Task(pManager.m_pExchaneService)), pMessage, pError);
                    else if (pMessage.MessageClass.StartsWith("IPM.DistList", StringComparison.OrdinalIgnoreCase))
                        bFilled = pManager.FillContactGroupByMapiMessage((ContactGroup)(pNew = new ContactGroup(pManager.m_pExchaneService)), pMessage, pError);
                    else
                        return Fail("only a task or a distribution list can be written, not " + pMessage.MessageClass);
                    if (!bFilled)
                        return Fail("nothing to write: " + CStr.Get(pError));
                    if (!pManager.CheckAndInitializeExpireAccessToken(pError))
                        return Fail(CStr.Get(pError));
                    try
                    {
                        pNew.Save(new FolderId(args[6]));
                    }
                    catch (Exception ex)
                    {
                        return Fail("save failed: " + ex.Message);
                    }
                    Console.WriteLine("Written as " + pNew.Id.UniqueId + " in " + args[6]);
                    if (ReadItem(pManager, pNew.Id.UniqueId, pError) == null)
                        return Fail(CStr.Get(pError));
                }
            }
            PrintRenewal(pManager);
        }
        return 0;
    }

    // The token last printed; a request that renewed it is told before what it read.
    private static string s_strToken;

    private static void PrintRenewal(CDravilixEWSManager pManager)
    {
        long lExpire;
        string strToken = pManager.GetAccessToken(&lExpire);
        if (strToken != s_strToken)
            Console.WriteLine("Token renewed, expires " + DateTime.FromFileTimeUtc(lExpire).ToString("u"));
        s_strToken = strToken;
    }

    private static int Fail(string strMessage)
    {
        Console.Error.WriteLine(strMessage);
        return 1;
    }

    private static bool PrintFolder(CDravilixEWSManager pManager, string strFolderId, string strIndent, ATL.w* pError)
    {
        if (!pManager.OpenFolder(strFolderId, pError))
            return false;
        Folder pFolder = Folder.Bind(pManager.m_pExchaneService, new FolderId(strFolderId), CExtendedKnownProperties.GetFolderNodePropertySet());
        Console.WriteLine(strIndent + pFolder.DisplayName + " [" + pFolder.FolderClass + "] (" + strFolderId + ")");
        for (int iOffset = 0; ; iOffset += pManager.m_iPageSize)
        {
            if (!pManager.FillItemCollection(iOffset, pError))
                return false;
            foreach (Item pItem in pManager.m_pItemCollection.Items)
                Console.WriteLine(strIndent + "  - " + pItem.Id.UniqueId + "  " + pItem.ItemClass + "  " + pItem.Subject);
            if (!pManager.m_pItemCollection.MoreAvailable)
                break;
        }
        pManager.ReleseItemCollectionData();
        FindFoldersResults pChildren = pManager.GetChildFolders(strFolderId, 0, pError);
        if (pChildren == null)
            return false;
        foreach (Folder pChild in pChildren.Folders.ToList())
            if (!PrintFolder(pManager, pChild.Id.UniqueId, strIndent + "  ", pError))
                return false;
        pManager.ReleseFolderCollectionData(pChildren);
        return true;
    }

    // Reads the item as export does (the getter its class calls for) and prints it as a MAPI message.
    internal static MapiMessage ReadItem(CDravilixEWSManager pManager, string strItemId, ATL.w* pError)
    {
        string strClass;
        if (!pManager.CheckAndInitializeExpireAccessToken(pError))
            return null;
        try
        {
            strClass = Item.Bind(pManager.m_pExchaneService, new ItemId(strItemId), CExtendedKnownProperties.GetItemClassPropertySet()).ItemClass ?? "IPM.Note";
        }
        catch (ServiceResponseException ex)
        {
            CStr.Set(pError, pManager.AppendServiceResponse(ex.Response));
            return null;
        }
        if (!pManager.IsItemClassMigrate(strClass))
        {
            CStr.Set(pError, "item class " + strClass + " is not migrated");
            return null;
        }
        MapiMessage pMessage = Module1.ReadItemAsMapiMessage(null, pManager, strItemId, strClass, pError);
        if (pMessage == null)
            return null;
        PrintRenewal(pManager);
        Console.WriteLine("Item " + strItemId + " (" + strClass + ") as a MAPI message:");
        foreach (MapiProperty p in pMessage.Properties.Values.OrderBy(p => p.Tag))
        {
            string strName = p is MapiNamedProperty n ? "{" + n.PropertySet + "}/" + (n.NameString ?? "0x" + n.NameId.ToString("X4")) : "0x" + p.Id.ToString("X4");
            Console.WriteLine("  " + strName + " " + p.DataType + " = " + p);
        }
        foreach (MapiAttachment a in pMessage.Attachments)
            Console.WriteLine("  attachment " + a.LongFileName + (a.EmbeddedMessage != null ? " (message " + a.EmbeddedMessage.MessageClass + ")" : " (" + (a.BinaryData?.Length ?? 0) + " bytes)"));
        return pMessage;
    }
}
