using System;
using System.Runtime.InteropServices;

unsafe partial class Module1
{
    /// <summary>
    /// Loads the project settings written by Store, in the same order and with the same widths; each
    /// flag is one byte.
    /// </summary>
    internal static void Load(ST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        cio(ar, (ATL.x*)d);
        cio(ar, (ATL.x*)((nint)d + 4));
        cio(ar, (ATL.x*)((nint)d + 8));
        cio(ar, (ATL.x*)((nint)d + 12));
        cio(ar, (ATL.x*)((nint)d + 20));
        cio(ar, (ATL.x*)((nint)d + 24));
        cio(ar, (ATL.x*)((nint)d + 16));
        cio(ar, (ATL.x*)((nint)d + 28));
        cio(ar, (ATL.x*)((nint)d + 32));
        cig(ar, (double*)((nint)d + 40));
        cig(ar, (double*)((nint)d + 48));
        cig(ar, (byte*)((nint)d + 56));
        cig(ar, (byte*)((nint)d + 57));
        cig(ar, (byte*)((nint)d + 58));
        cio(ar, (ATL.x*)((nint)d + 60));
        cio(ar, (ATL.x*)((nint)d + 64));
        cig(ar, (int*)((nint)d + 68));
        cig(ar, (int*)((nint)d + 72));
        cig(ar, (int*)((nint)d + 76));
        cig(ar, (int*)((nint)d + 80));
        cig(ar, (long*)((nint)d + 88));
        cig(ar, (long*)((nint)d + 96));
        cig(ar, (double*)((nint)d + 104));
        cig(ar, (double*)((nint)d + 112));
    }

    /// <summary>Serializes the object a slot points to through its vtable's Serialize; an empty slot does nothing.</summary>
    internal static void CallSerialize(int pObject, CArchive* ar)
    {
        if (pObject == 0) return;
        IntPtr fn = VTable.Slot((void*)(nint)pObject, VTable.Serialize);
        if (fn != IntPtr.Zero) ((delegate*<void*, CArchive*, void>)fn)((void*)(nint)pObject, ar);
    }

    /// <summary>Tears a job scheduler down: the strings of the job and of each schedule kind are released.</summary>
    internal static void Destruct(ST_MIGRATION_JOB_SCHEDULER* d)
    {
        foreach (int offset in new[] { 4, 8, 464, 468, 472, 476, 16 + 8, 16 + 12, 80 + 4, 80 + 8, 144 + 8, 144 + 12, 208 + 32, 208 + 36, 296 + 24, 296 + 28, 376 + 24, 376 + 28 })
        {
            eqm((ATL.x*)((nint)d + offset));
        }
    }

    /// <summary>Counts the rows whose check state is 1 and keeps the count at offset 7300.</summary>
    internal static int CountCheckedRows(CCheckBoxBCGPGridCtrl* pThis)
    {
        int count = 0;
        int rowCount = etn((CBCGPGridCtrl*)pThis, 0);
        for (int i = 0; i < rowCount; i++)
        {
            CBCGPGridRow* row = etm((CBCGPGridCtrl*)pThis, i);
            if (row != null && euh(row) == 1)
            {
                count++;
            }
        }
        *(int*)((nint)pThis + 7300) = count;
        return count;
    }

    /// <summary>Makes the grid's selection the checked rows: every row is deselected, then each checked row selected.</summary>
    internal static void SelectOnlyCheckedRows(CCheckBoxBCGPGridCtrl* pThis)
    {
        int rowCount = etn((CBCGPGridCtrl*)pThis, 0);
        CBCGPGridRange range;
        range.m_nLeftColumn = 0;
        range.m_nRightColumn = 0;
        for (int i = 0; i < rowCount; i++)
        {
            CBCGPGridRow* row = etm((CBCGPGridCtrl*)pThis, i);
            range.m_nTopRow = i;
            range.m_nBottomRow = i;
            euc((CBCGPGridCtrl*)pThis, &range, row != null && euh(row) == 1 ? 1 : 0);
        }
    }

    /// <summary>
    /// The licensing DLL's set-up once the OneDrive flag is known: the licence server is asked for
    /// the product the flag names, and its answer is kept at offset 4.
    /// </summary>
    internal static void cyw(CDravilixOnlineLicencingDllManager* pThis)
    {
        string product = *(int*)pThis != 0 ? "OneDrive migrator" : "Exchange migrator";
        *(int*)((nint)pThis + 4) = LicenceServer.Validate(product, out string error) ? 1 : 0;
        if (*(int*)((nint)pThis + 4) == 0)
        {
            Console.Error.WriteLine(error);
        }
    }

    private static int _connectionListVTable;

    /// <summary>Constructs the connection-list page: the record gets its class's vtable (runtime class, destructor, OnKillActive).</summary>
    internal static CDlgConnectSourceDeshboardConnectionList* Construct(CDlgConnectSourceDeshboardConnectionList* pThis)
    {
        if (_connectionListVTable == 0)
        {
            IntPtr[] slots = new IntPtr[VTable.OnKillActive + 1];
            slots[VTable.GetRuntimeClass] = (IntPtr)(delegate*<CRuntimeClass*>)&GetConnectionListBaseClass;
            slots[VTable.Destructor] = (IntPtr)(delegate*<CWnd*, void>)&etx;
            slots[VTable.OnKillActive] = (IntPtr)(delegate*<CPropertyPage*, int>)&BaseOnKillActive;
            _connectionListVTable = VTable.Make(slots);
        }
        *(int*)pThis = _connectionListVTable;
        return pThis;
    }

    internal static AFX_MSGMAP* GetAboutExchangeMigratorMessageMap() => MessageMap(GetBcgDialogMessageMap());

    internal static AFX_MSGMAP* GetAddMailboxManualyMessageMap() => MessageMap(GetBcgDialogMessageMap(), ("OnBnClickedOk", (IntPtr)(delegate*<CDlgAddMailboxManualy*, void>)&OnBnClickedOk));

    internal static AFX_MSGMAP* GetConnectSourceDeshboardMessageMap() => MessageMap(GetBcgDialogMessageMap(), ("dbr", (IntPtr)(delegate*<CDlgConnectSourceDeshboard*, void>)&dbr), ("dbs", (IntPtr)(delegate*<CDlgConnectSourceDeshboard*, void>)&dbs));

    private static void StoreList(CPtrList* list, CArchive* ar, delegate*<void*, CArchive*, void> store)
    {
        WriteCount(ar, list->m_nCount);
        for (CPtrList.CNode* node = (CPtrList.CNode*)(nint)list->m_pNodeHead; node != null; node = (CPtrList.CNode*)(nint)node->pNext)
        {
            store((void*)(nint)node->data, ar);
        }
    }

    private static void LoadList(CPtrList* list, CArchive* ar, uint size, delegate*<void*, CArchive*, void> load)
    {
        for (int n = ReadCount(ar); n > 0; n--)
        {
            void* child = @new(size);
            load(child, ar);
            ListAddTail(list, (int)(nint)child);
        }
    }

    internal static void Store(ST_FAILED_ITEMS_PATHS* d, CArchive* ar)
    {
        cie(ar, (ATL.x*)d);
        StoreList((CPtrList*)((nint)d + 4), ar, (delegate*<void*, CArchive*, void>)(delegate*<ST_FAILED_ITEMS_PATH_DETAIL*, CArchive*, void>)&Store);
    }

    internal static void Load(ST_FAILED_ITEMS_PATHS* d, CArchive* ar)
    {
        cio(ar, (ATL.x*)d);
        LoadList((CPtrList*)((nint)d + 4), ar, (uint)sizeof(ST_FAILED_ITEMS_PATH_DETAIL), (delegate*<void*, CArchive*, void>)(delegate*<ST_FAILED_ITEMS_PATH_DETAIL*, CArchive*, void>)&Load);
    }

    internal static void Store(ST_MB_FOLDERS_REPORT_DETAIL* d, CArchive* ar)
    {
        cie(ar, (ATL.x*)d);
        StoreList((CPtrList*)((nint)d + 4), ar, (delegate*<void*, CArchive*, void>)(delegate*<ST_FOLDER_REPORT_DETAIL*, CArchive*, void>)&Store);
    }

    internal static void Load(ST_MB_FOLDERS_REPORT_DETAIL* d, CArchive* ar)
    {
        cio(ar, (ATL.x*)d);
        LoadList((CPtrList*)((nint)d + 4), ar, (uint)sizeof(ST_FOLDER_REPORT_DETAIL), (delegate*<void*, CArchive*, void>)(delegate*<ST_FOLDER_REPORT_DETAIL*, CArchive*, void>)&Load);
    }

    internal static void Store(ST_JOB_MAILBOXES_REPORT_DETAIL* d, CArchive* ar)
    {
        cie(ar, (ATL.x*)d);
        StoreList((CPtrList*)((nint)d + 4), ar, (delegate*<void*, CArchive*, void>)(delegate*<ST_MAILBOX_REPORT_DETAIL*, CArchive*, void>)&Store);
    }

    internal static void Load(ST_JOB_MAILBOXES_REPORT_DETAIL* d, CArchive* ar)
    {
        cio(ar, (ATL.x*)d);
        LoadList((CPtrList*)((nint)d + 4), ar, (uint)sizeof(ST_MAILBOX_REPORT_DETAIL), (delegate*<void*, CArchive*, void>)(delegate*<ST_MAILBOX_REPORT_DETAIL*, CArchive*, void>)&Load);
    }

    internal static void Store(ST_FOLDER_FAILED_ITEMS_LOG* d, CArchive* ar)
    {
        cie(ar, (ATL.x*)d);
        StoreList((CPtrList*)((nint)d + 4), ar, (delegate*<void*, CArchive*, void>)(delegate*<ST_FAILED_ITEMS_LOG_DETAIL*, CArchive*, void>)&Store);
    }

    internal static void Load(ST_FOLDER_FAILED_ITEMS_LOG* d, CArchive* ar)
    {
        cio(ar, (ATL.x*)d);
        LoadList((CPtrList*)((nint)d + 4), ar, (uint)sizeof(ST_FAILED_ITEMS_LOG_DETAIL), (delegate*<void*, CArchive*, void>)(delegate*<ST_FAILED_ITEMS_LOG_DETAIL*, CArchive*, void>)&Load);
    }
}

unsafe partial class Module1
{
    /// <summary>The mailbox detail's Serialize, which its vtable holds: Store when storing, Load when loading.</summary>
    internal static void SerializeMailboxDetail(ST_O365_MAILBOX_DETAIL* d, CArchive* ar)
    {
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(d, ar);
        }
        else
        {
            Load(d, ar);
        }
    }

    private static int _mailboxDetailVTable;

    /// <summary>Constructs a mailbox detail in place: its slot 0 gets the class's vtable.</summary>
    internal static ST_O365_MAILBOX_DETAIL* ConstructMailboxDetail(ST_O365_MAILBOX_DETAIL* d)
    {
        if (_mailboxDetailVTable == 0)
        {
            _mailboxDetailVTable = VTable.Make(IntPtr.Zero, (IntPtr)(delegate*<void*, void>)&OperatorDelete, (IntPtr)(delegate*<ST_O365_MAILBOX_DETAIL*, CArchive*, void>)&SerializeMailboxDetail);
        }
        *(int*)d = _mailboxDetailVTable;
        return d;
    }
}
