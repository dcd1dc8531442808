using System;
using System.IO;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;

// The functions the other Module1 files call and no file held: the send-report containers' store,
// load and teardown, the duplicate data's teardowns, the log writer, the export dialogs' message maps
// and message loops, and ExportMailbox, the single-mailbox export its thread runs.
internal static unsafe partial class Module1
{
    /// <summary>The job status every wait reads (1 stopped, 3 paused, anything else running); one global with the EWS manager's.</summary>
    internal static uint g_dwJobRunningStatus
    {
        get => EvviNor.CDravilixEWSManager.g_dwJobRunningStatus;
        set => EvviNor.CDravilixEWSManager.g_dwJobRunningStatus = value;
    }

    /// <summary>The log writer GetLogWriter makes once.</summary>
    internal static CLogWriter* g_pLogWriter;

    internal static void abw(int pObject, CArchive* ar) => CallSerialize(pObject, ar);
    internal static CArchive* adh(CArchive* d, ATL.u* str) => adh(d, (ATL.w*)str);

    /// <summary>The log writer holds no data, so constructing it is only giving its address back.</summary>
    internal static CLogWriter* Construct(CLogWriter* d) => d;

    internal static AFX_MSGMAP* GetThreadExportAllMailboxesMessageMap() => MessageMap((AFX_MSGMAP*)null, ("OnWindowPosChanging", (IntPtr)(delegate*<CDlgThreadExportAllMailboxes*, tagWINDOWPOS*, void>)&OnWindowPosChanging));
    internal static AFX_MSGMAP* GetThreadExportMailboxInO365MessageMap() => MessageMap((AFX_MSGMAP*)null, ("OnWindowPosChanging", (IntPtr)(delegate*<CDlgThreadExportMailboxInO365*, tagWINDOWPOS*, void>)&OnWindowPosChanging));

    // The send-report containers, stored as the report containers are: the header, the count, each child.
    internal static void Store(ST_SEND_MAILBOX_DETAIL* d, CArchive* ar)
    {
        adh(ar, &d->szMailbox);
        StoreList(&d->lstFolders, ar, (delegate*<void*, CArchive*, void>)(delegate*<ST_SEND_FOLDER_DETAIL*, CArchive*, void>)&Store);
    }

    internal static void Load(ST_SEND_MAILBOX_DETAIL* d, CArchive* ar)
    {
        adr(ar, &d->szMailbox);
        LoadList(&d->lstFolders, ar, (uint)sizeof(ST_SEND_FOLDER_DETAIL), (delegate*<void*, CArchive*, void>)(delegate*<ST_SEND_FOLDER_DETAIL*, CArchive*, void>)&Load);
    }

    internal static void Store(ST_SEND_FOLDER_DETAIL* d, CArchive* ar)
    {
        adh(ar, &d->szFolderPath);
        adg(ar, d->nExported);
        adg(ar, d->nSkipped);
        StoreList(&d->lstItems, ar, (delegate*<void*, CArchive*, void>)(delegate*<ST_SEND_FOLDER_ITEM_DETAIL*, CArchive*, void>)&Store);
    }

    internal static void Load(ST_SEND_FOLDER_DETAIL* d, CArchive* ar)
    {
        adr(ar, &d->szFolderPath);
        adj(ar, &d->nExported);
        adj(ar, &d->nSkipped);
        LoadList(&d->lstItems, ar, (uint)sizeof(ST_SEND_FOLDER_ITEM_DETAIL), (delegate*<void*, CArchive*, void>)(delegate*<ST_SEND_FOLDER_ITEM_DETAIL*, CArchive*, void>)&Load);
    }

    /// <summary>Each child is torn down and freed, then the list is emptied.</summary>
    private static void ReleaseList(CPtrList* list, delegate*<void*, void> teardown)
    {
        for (CPtrList.CNode* node = (CPtrList.CNode*)(nint)list->m_pNodeHead; node != null; node = (CPtrList.CNode*)(nint)node->pNext)
        {
            teardown((void*)(nint)node->data);
            delete((void*)(nint)node->data);
        }
        ListRemoveAll(list);
    }

    private static void ReleaseSendItem(ST_SEND_FOLDER_ITEM_DETAIL* d)
    {
        for (int offset = 0; offset <= 32; offset += 4)
        {
            azv((ATL.w*)((nint)d + offset));
        }
    }

    internal static void Release(ST_SEND_JOB_STATUS_DETAIL* d)
    {
        ReleaseList(&d->lstMailboxes, (delegate*<void*, void>)(delegate*<ST_SEND_MAILBOX_DETAIL*, void>)&Release);
        azv(&d->szJobName);
    }

    internal static void Release(ST_SEND_MAILBOX_DETAIL* d)
    {
        ReleaseList(&d->lstFolders, (delegate*<void*, void>)(delegate*<ST_SEND_FOLDER_DETAIL*, void>)&Release);
        azv(&d->szMailbox);
    }

    internal static void Release(ST_SEND_FOLDER_DETAIL* d)
    {
        ReleaseList(&d->lstItems, (delegate*<void*, void>)(delegate*<ST_SEND_FOLDER_ITEM_DETAIL*, void>)&ReleaseSendItem);
        azv(&d->szFolderPath);
        d->nExported = 0;
        d->nSkipped = 0;
    }

    /// <summary>Destroys the hash map: its nodes and head are freed.</summary>
    internal static void DestroyItemMap(ST_ALL_DUPLICATE_ITEM_DATA* d)
    {
        Destruct(&d->m_mapItems);
        d->nDuplicateCount = 0;
    }

    /// <summary>Empties the hash map and keeps its head for reuse.</summary>
    internal static void ClearItemMap(ST_ALL_DUPLICATE_ITEM_DATA* d)
    {
        std.cb* tree = (std.cb*)&d->m_mapItems;
        std.cd* head = tree->_Myhead;
        if (head != null)
        {
            EraseTree(tree, (std.cc*)tree, head->_Parent);
            head->_Parent = head;
            head->_Left = head;
            head->_Right = head;
        }
        tree->_Mysize = 0;
        d->nDuplicateCount = 0;
    }

    /// <summary>Releases the names of the mailboxes the manager compared.</summary>
    internal static void ReleaseMailboxNames(CSCDuplicateItemDataManager* d)
    {
        azv(&d->m_strSourceMailbox);
        azv(&d->m_strTargetMailbox);
    }

    /// <summary>Waits for the insert workers, then frees their pool.</summary>
    internal static void ReleaseProcessPool(CSCDuplicateItemDataManager* d)
    {
        WaitForAllProcesses(d);
        CMultiProcess* pool = (CMultiProcess*)(nint)d->m_pMultiProcess;
        if (pool != null)
        {
            free(pool->m_pSlots);
            free(pool);
        }
        d->m_pMultiProcess = 0;
    }

    // The message loops keep the calling thread's windows answering while a job waits.
    private static void PumpThreadMessages()
    {
        tagMSG* msg = (tagMSG*)malloc((uint)sizeof(tagMSG));
        while (PeekMessageW(msg, 0, 0, 0, 1) != 0)
        {
            DispatchMessageW(msg);
        }
        free(msg);
    }

    internal static void AllMBExportMessageLoop(CDlgThreadExportAllMailboxes* d) => PumpThreadMessages();
    internal static void SingleO365MBExportInPSTMessageLoop(CDlgThreadExportMailboxInO365* d) => PumpThreadMessages();

    /// <summary>Sleeps iMiliSecond ms in 10 ms steps, pumping the thread's messages between them.</summary>
    internal static void SimulatedSleepEMO365(int iMiliSecond)
    {
        int start = Environment.TickCount;
        do
        {
            PumpThreadMessages();
            Sleep((uint)Math.Min(10, Math.Max(0, iMiliSecond)));
        }
        while (Environment.TickCount - start < iMiliSecond);
    }

    /// <summary>The export dialog as the application makes it: its vtable, its holders and the mailbox, output folder and EWS manager.</summary>
    internal static CDlgThreadExportMailboxInO365* ConstructExportMailboxDialog(CDlgThreadExportMailboxInO365* d, CDravilixEWSManager pManager, string strMailbox, string strPSTPath)
    {
        d->vfptr = VTable.Make((IntPtr)(delegate*<CRuntimeClass*>)&GetThreadExportMailboxInO365BaseClass, (IntPtr)(delegate*<CDlgThreadExportMailboxInO365*, void>)&DestructExportMailboxDialog, IntPtr.Zero,
            (IntPtr)(delegate*<CDlgThreadExportMailboxInO365*, CDataExchange*, void>)&DoDataExchange, (IntPtr)(delegate*<CDlgThreadExportMailboxInO365*, AFX_MSGMAP*>)&GetMessageMap);
        Assign(Construct(&d->m_objEWSManager), pManager);
        Construct(&d->m_objAsposeManager);
        CStr.Set(&d->m_strMailbox, strMailbox);
        CStr.Set(&d->m_strPSTPath, strPSTPath);
        return d;
    }

    internal static void DestructExportMailboxDialog(CDlgThreadExportMailboxInO365* d)
    {
        Destruct(&d->m_objEWSManager);
        Destruct(&d->m_objAsposeManager);
        Release(&d->m_objSendMailbox);
        azv(&d->m_strMailbox);
        azv(&d->m_strPSTPath);
        azv(&d->m_strError);
        etx((CWnd*)d);
    }

    /// <summary>
    /// Exports the dialog's mailbox into the PST stand-in under m_strPSTPath: a folder named after the
    /// mailbox holding its folder tree, one MAPI message file per item. Each item is read through the
    /// getter its class calls for; classes IsItemClassExport refuses are skipped; busy answers are
    /// waited out through WaitBusyBackOff; a stop (IsExportStopped) ends the export. The folders and
    /// items go into m_objSendMailbox, an item that can't be saved as failed; a failure to open the
    /// mailbox or make a folder into m_strError.
    /// </summary>
    internal static void ExportMailbox(CDlgThreadExportMailboxInO365* d)
    {
        CDravilixEWSManager pManager = GetTarget(&d->m_objEWSManager);
        pManager.m_bIsFromThread = true;
        CStr.Set(&d->m_objSendMailbox.szMailbox, CStr.Get(&d->m_strMailbox));
        if (!pManager.OpenRootFolder(&d->m_strError))
        {
            return;
        }
        try
        {
            string strRoot = Path.Combine(CStr.Get(&d->m_strPSTPath), PSTName(CStr.Get(&d->m_strMailbox)));
            Directory.CreateDirectory(strRoot);
            ExportFolderTree(d, pManager, pManager.GetRootFolderId(), "", strRoot);
        }
        catch (Exception e)
        {
            CStr.Set(&d->m_strError, e.Message);
        }
    }

    internal static string PSTName(string strName)
    {
        foreach (char c in Path.GetInvalidFileNameChars())
        {
            strName = strName.Replace(c, '_');
        }
        return strName.Trim().Length == 0 ? "_" : strName.Trim();
    }

    /// <summary>Exports the folder's items, then each child folder's; false once the job is stopped.</summary>
    private static bool ExportFolderTree(CDlgThreadExportMailboxInO365* d, CDravilixEWSManager pManager, string strFolderId, string strPath, string strDirectory)
    {
        if (strPath.Length > 0 && !ExportFolderItems(d, pManager, strFolderId, strPath, strDirectory))
        {
            return false;
        }
        ATL.w* strError = &d->m_strError;
        for (int iOffset = 0; ;)
        {
            FindFoldersResults pFolders = pManager.GetChildFolders(strFolderId, iOffset, strError);
            if (pFolders == null)
            {
                return true;
            }
            foreach (Folder pFolder in pFolders.Folders)
            {
                string strName = pFolder.DisplayName;
                if (!ExportFolderTree(d, pManager, pFolder.Id.UniqueId, strPath.Length > 0 ? strPath + "/" + strName : strName, Path.Combine(strDirectory, PSTName(strName))))
                {
                    return false;
                }
            }
            if (!pFolders.MoreAvailable || pFolders.NextPageOffset == null)
            {
                return true;
            }
            iOffset = pFolders.NextPageOffset.Value;
        }
    }

    private static bool ExportFolderItems(CDlgThreadExportMailboxInO365* d, CDravilixEWSManager pManager, string strFolderId, string strPath, string strDirectory)
    {
        ST_SEND_FOLDER_DETAIL* pFolder = (ST_SEND_FOLDER_DETAIL*)@new((uint)sizeof(ST_SEND_FOLDER_DETAIL));
        CStr.Set(&pFolder->szFolderPath, strPath);
        ListAddTail(&d->m_objSendMailbox.lstFolders, (int)(nint)pFolder);
        Directory.CreateDirectory(strDirectory);
        ATL.w* strError = (ATL.w*)@new(4);
        try
        {
            if (!pManager.OpenFolder(strFolderId, strError))
            {
                AddSendItem(pFolder, null, null, strPath, "Failed", CStr.Get(strError));
                return true;
            }
            for (int iOffset = 0; ;)
            {
                if (!pManager.FillItemCollection(iOffset, strError))
                {
                    AddSendItem(pFolder, null, null, strPath, "Failed", CStr.Get(strError));
                    return true;
                }
                FindItemsResults<Item> pItems = pManager.m_pItemCollection;
                foreach (Item pItem in pItems.Items)
                {
                    if (IsExportStopped(d) != 0)
                    {
                        return false;
                    }
                    string strItemClass = pItem.ItemClass;
                    if (!IsItemClassExport(d, strItemClass))
                    {
                        AddSendItem(pFolder, pItem.Subject, pItem.Id.UniqueId, strPath, "Skipped", strItemClass);
                        pFolder->nSkipped++;
                        continue;
                    }
                    CStr.Set(strError, "");
                    MapiMessage pMessage = ReadItemAsMapiMessage(d, pManager, pItem.Id.UniqueId, strItemClass, strError);
                    if (pMessage == null)
                    {
                        if (IsExportStopped(d) != 0)
                        {
                            return false;
                        }
                        AddSendItem(pFolder, pItem.Subject, pItem.Id.UniqueId, strPath, "Failed", CStr.Get(strError));
                        continue;
                    }
                    string strFile = UniqueFile(strDirectory, PSTName(pMessage.Subject ?? pItem.Subject ?? "") + ".msg");
                    try
                    {
                        pMessage.Save(strFile);
                    }
                    catch (Exception e)
                    {
                        AddSendItem(pFolder, pMessage.Subject ?? pItem.Subject, pItem.Id.UniqueId, strPath, "Failed", e.Message);
                        continue;
                    }
                    ST_SEND_FOLDER_ITEM_DETAIL* pSent = AddSendItem(pFolder, pMessage.Subject ?? pItem.Subject, pItem.Id.UniqueId, strPath, "Exported", Path.GetFileName(strFile));
                    CStr.Set(&pSent->szFrom, pMessage.Properties.Find(0x0C1A)?.GetString());
                    CStr.Set(&pSent->szTo, pMessage.Properties.Find(0x0E04)?.GetString());
                    CStr.Set(&pSent->szCc, pMessage.Properties.Find(0x0E03)?.GetString());
                    CStr.Set(&pSent->szBcc, pMessage.Properties.Find(0x0E02)?.GetString());
                    pSent->nItemSize = new FileInfo(strFile).Length;
                    pFolder->nExported++;
                }
                if (!pItems.MoreAvailable || pItems.NextPageOffset == null)
                {
                    return true;
                }
                iOffset = pItems.NextPageOffset.Value;
            }
        }
        finally
        {
            pManager.ReleseItemCollectionData();
            azv(strError);
            delete(strError);
        }
    }

    private static ST_SEND_FOLDER_ITEM_DETAIL* AddSendItem(ST_SEND_FOLDER_DETAIL* pFolder, string strSubject, string strItemId, string strFolder, string strStatus, string strMessage)
    {
        ST_SEND_FOLDER_ITEM_DETAIL* pItem = (ST_SEND_FOLDER_ITEM_DETAIL*)@new((uint)sizeof(ST_SEND_FOLDER_ITEM_DETAIL));
        CStr.Set(&pItem->szSubject, strSubject);
        CStr.Set(&pItem->szHash, strItemId);
        CStr.Set(&pItem->szFolder, strFolder);
        CStr.Set(&pItem->szHashStatus, strStatus);
        CStr.Set(&pItem->szMessage, strMessage);
        ListAddTail(&pFolder->lstItems, (int)(nint)pItem);
        return pItem;
    }

    private static string UniqueFile(string strDirectory, string strName)
    {
        string strFile = Path.Combine(strDirectory, strName);
        for (int i = 2; File.Exists(strFile); i++)
        {
            strFile = Path.Combine(strDirectory, Path.GetFileNameWithoutExtension(strName) + " (" + i + ")" + Path.GetExtension(strName));
        }
        return strFile;
    }

    /// <summary>The item as a MAPI message through the manager's getter for its class; mail waits out busy answers.
    /// The ews command reads through here too, with no dialog (d null).</summary>
    internal static MapiMessage ReadItemAsMapiMessage(CDlgThreadExportMailboxInO365* d, CDravilixEWSManager pManager, string strItemId, string strItemClass, ATL.w* strError)
    {
        string strClass = (strItemClass ?? "").ToLower();
        if (strClass.StartsWith("ipm.post")) return pManager.GetMapiMessageByPostItem(strItemId, strError);
        if (strClass.StartsWith("ipm.stickynote")) return pManager.GetMapiMessageByNotes(strItemId, strError);
        if (strClass.StartsWith("ipm.contact") || strClass.StartsWith("ipm.distlist")) return pManager.GetMapiMessageByContact(strItemId, strError);
        if (strClass.StartsWith("ipm.task")) return pManager.GetMapiMessageByTask(strItemId, strError);
        if (strClass.StartsWith("ipm.activity")) return pManager.GetMapiMessageByJournal(strItemId, strError);
        if (strClass.StartsWith("ipm.appointment")) return pManager.GetMapiMessageByItem(pManager.GetAppointmentItem(strItemId, strError), strError);
        while (true)
        {
            int iBackOfMiliSecond = 0;
            EmailMessage pMessage = pManager.GetEmailMessage(strItemId, &iBackOfMiliSecond, strError);
            if (pMessage != null)
            {
                return pManager.GetMapiMessageByItem(pMessage, strError);
            }
            if (iBackOfMiliSecond <= 0 || !WaitBusyBackOff(d, iBackOfMiliSecond))
            {
                return null;
            }
        }
    }
}
