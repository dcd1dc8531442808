using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>Loads the project settings StoreProjectDetails writes; Load reads the same layout.</summary>
    internal static unsafe void LoadProjectDetails(ST_O365_PROJECT_DETAILS* d, CArchive* ar) => Load(d, ar);

    /// <summary>Tears a job scheduler down through Destruct.</summary>
    internal static unsafe void DestroyJobScheduler(ST_MIGRATION_JOB_SCHEDULER* d) => Destruct(d);

    internal static unsafe void SerializeObject(int pObject, CArchive* ar) => CallSerialize(pObject, ar);
    internal static unsafe int CheckedRowCount(CCheckBoxBCGPGridCtrl* d) => CountCheckedRows(d);
    internal static unsafe void SelectCheckedRows(CCheckBoxBCGPGridCtrl* d) => SelectOnlyCheckedRows(d);
    internal static unsafe int RowGetCheckState(CBCGPGridRow* pRow) => euh(pRow);
    internal static unsafe void RowSetCheckState(CBCGPGridRow* pRow, int nCheck) => eug(pRow, nCheck);

    /// <summary>Recounts the mailbox map page's list: the number of mailboxes and their mail and archive sizes.</summary>
    internal static unsafe void UpdateMailboxListDetail(ST_O365_MAILBOX_LIST_DETAIL* d)
    {
        d->iMailBoxCount = 0;
        d->lTotalMailSize = 0;
        d->lTotalArchiveSize = 0;
        for (CPtrList.CNode* node = (CPtrList.CNode*)(nint)d->lstMailBox.m_pNodeHead; node != null; node = (CPtrList.CNode*)(nint)node->pNext)
        {
            ST_O365_MAILBOX_DETAIL* mailbox = (ST_O365_MAILBOX_DETAIL*)(nint)node->data;
            d->iMailBoxCount++;
            d->lTotalMailSize += mailbox->mailSize;
            d->lTotalArchiveSize += mailbox->archiveSize;
        }
    }

    /// <summary>A settings change: the dialog takes its fields from the controls and is marked modified.</summary>
    internal static unsafe void OnModify(CDlgDravilixExchangeMigratorJobEditSettings* @this)
    {
        UpdateData((CWnd*)@this, 1);
        @this->m_bModified = 1;
    }

    internal static unsafe void OnModify(CDlgDravilixEditOneDriveSetting* @this)
    {
        UpdateData((CWnd*)@this, 1);
        @this->m_bModified = 1;
    }

    // The message maps: each lists its dialog's handlers by name, on its base class's map (OK and Cancel).
    internal static unsafe AFX_MSGMAP* GetMailboxSelectionMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("ShowControlBarCBPCGtrl", (IntPtr)(delegate*<CDefultMailboxSelection*, void>)&ShowControlBarCBPCGtrl),
        ("ShowControlBarTab", (IntPtr)(delegate*<CDefultMailboxSelection*, void>)&ShowControlBarTab));
    internal static unsafe AFX_MSGMAP* GetSourceTypeMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("ShowControlBarCBPCGtrl", (IntPtr)(delegate*<CDlgDefultMigrationSourceTpye*, void>)&ShowControlBarCBPCGtrl),
        ("ShowControlBarTab", (IntPtr)(delegate*<CDlgDefultMigrationSourceTpye*, void>)&ShowControlBarTab));
    internal static unsafe AFX_MSGMAP* GetProjectMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("ShowControlBarCBPCGtrl", (IntPtr)(delegate*<CDlgOpenCreateEditO365Project*, void>)&ShowControlBarCBPCGtrl),
        ("ShowControlBarTab", (IntPtr)(delegate*<CDlgOpenCreateEditO365Project*, void>)&ShowControlBarTab),
        ("OnWindowPosChanged", (IntPtr)(delegate*<CDlgOpenCreateEditO365Project*, tagWINDOWPOS*, void>)&OnWindowPosChanged));
    internal static unsafe AFX_MSGMAP* GetSchedulerMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("OnAfterCreate", (IntPtr)(delegate*<CDlgOpenJobScheduler*, uint, int, int>)&OnAfterCreate),
        ("ShowControlBarCBPCGtrl", (IntPtr)(delegate*<CDlgOpenJobScheduler*, void>)&ShowControlBarCBPCGtrl),
        ("ShowControlBarTab", (IntPtr)(delegate*<CDlgOpenJobScheduler*, void>)&ShowControlBarTab),
        ("OnWindowPosChanged", (IntPtr)(delegate*<CDlgOpenJobScheduler*, tagWINDOWPOS*, void>)&OnWindowPosChanged));
    internal static unsafe AFX_MSGMAP* GetEditFilterMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("OnSenderNameCheck", (IntPtr)(delegate*<CDlgDravilixExchangeMigratorEditFilter*, void>)&OnSenderNameCheck),
        ("OnSubjectCheck", (IntPtr)(delegate*<CDlgDravilixExchangeMigratorEditFilter*, void>)&OnSubjectCheck),
        ("ShowControlBarTab", (IntPtr)(delegate*<CDlgDravilixExchangeMigratorEditFilter*, void>)&ShowControlBarTab));
    internal static unsafe AFX_MSGMAP* GetEditJobMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("ShowControlBarCBPCGtrl", (IntPtr)(delegate*<CDlgDravilixExchangeMigratorEditJob*, void>)&ShowControlBarCBPCGtrl));
    internal static unsafe AFX_MSGMAP* GetJobSettingsMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("OnManualDelay", (IntPtr)(delegate*<CDlgDravilixExchangeMigratorJobEditSettings*, void>)&OnManualDelay),
        ("OnAutoDelay", (IntPtr)(delegate*<CDlgDravilixExchangeMigratorJobEditSettings*, void>)&OnAutoDelay),
        ("ShowControlBarTab", (IntPtr)(delegate*<CDlgDravilixExchangeMigratorJobEditSettings*, void>)&ShowControlBarTab));
    internal static unsafe AFX_MSGMAP* GetEditJobTmpMessageMap() => MessageMap(GetBcgDialogMessageMap());
    internal static unsafe AFX_MSGMAP* GetMapMailboxMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("ShowControlBarCBPCGtrl", (IntPtr)(delegate*<CDlgDravilixMapExchangeMigratorMailbox*, void>)&ShowControlBarCBPCGtrl));
    internal static unsafe AFX_MSGMAP* GetOneDriveFilterMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("OnSenderNameCheck", (IntPtr)(delegate*<CDlgDravilixEditOneDriveFilter*, void>)&OnSenderNameCheck),
        ("OnFilterSenderMail", (IntPtr)(delegate*<CDlgDravilixEditOneDriveFilter*, void>)&OnFilterSenderMail),
        ("OnSubjectCheck", (IntPtr)(delegate*<CDlgDravilixEditOneDriveFilter*, void>)&OnSubjectCheck),
        ("OnMultiDataCheck", (IntPtr)(delegate*<CDlgDravilixEditOneDriveFilter*, void>)&OnMultiDataCheck),
        ("ShowControlBarTab", (IntPtr)(delegate*<CDlgDravilixEditOneDriveFilter*, void>)&ShowControlBarTab));
    internal static unsafe AFX_MSGMAP* GetOneDriveJobMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("ShowControlBarCBPCGtrl", (IntPtr)(delegate*<CDlgDravilixEditOneDriveJob*, void>)&ShowControlBarCBPCGtrl));
    internal static unsafe AFX_MSGMAP* GetOneDriveSettingMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("OnManualDelay", (IntPtr)(delegate*<CDlgDravilixEditOneDriveSetting*, void>)&OnManualDelay),
        ("OnAutoDelay", (IntPtr)(delegate*<CDlgDravilixEditOneDriveSetting*, void>)&OnAutoDelay),
        ("ShowControlBarTab", (IntPtr)(delegate*<CDlgDravilixEditOneDriveSetting*, void>)&ShowControlBarTab));
    internal static unsafe AFX_MSGMAP* GetMailboxMapPageMessageMap() => MessageMap(GetBcgDialogMessageMap());
    internal static unsafe AFX_MSGMAP* GetSourcePageMessageMap() => MessageMap(GetBcgDialogMessageMap());
    internal static unsafe AFX_MSGMAP* GetAppMessageMap() => MessageMap(null,
        ("OnFileNew", (IntPtr)(delegate*<CDrareRiaApp*, CWnd*, void>)&OnFileNew));
    internal static unsafe AFX_MSGMAP* GetAboutMessageMap() => MessageMap(GetBcgDialogMessageMap(),
        ("OnSysCommand", (IntPtr)(delegate*<CAboutDlg*, void>)&OnSysCommand));

    /// <summary>Reads the record StoreO365MigrationJob writes, in its file order.</summary>
    internal static unsafe void LoadO365MigrationJob(ST_O365_TO_O365_MIGRATION_JOB* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        cig(ar, p + 0);
        cig(ar, p + 1);
        ArchiveReadString(ar, (ATL.CString*)(p + 24));
        ArchiveReadString(ar, (ATL.CString*)(p + 28));
        ArchiveReadString(ar, (ATL.CString*)(p + 32));
        ArchiveReadString(ar, (ATL.CString*)(p + 36));
        ArchiveRead(ar, (int*)(p + 4));
        ArchiveReadString(ar, (ATL.CString*)(p + 8));
        ArchiveReadString(ar, (ATL.CString*)(p + 12));
        ArchiveReadString(ar, (ATL.CString*)(p + 16));
        ArchiveReadString(ar, (ATL.CString*)(p + 20));
        ArchiveRead(ar, (double*)(p + 40));
        ArchiveRead(ar, (double*)(p + 48));
        ArchiveRead(ar, (double*)(p + 56));
        ArchiveReadString(ar, (ATL.CString*)(p + 64));
        ArchiveReadString(ar, (ATL.CString*)(p + 68));
        ArchiveReadString(ar, (ATL.CString*)(p + 72));
        ArchiveReadString(ar, (ATL.CString*)(p + 76));
        ArchiveRead(ar, (int*)(p + 80));
        ArchiveRead(ar, (int*)(p + 84));
        ArchiveRead(ar, (int*)(p + 88));
        ArchiveRead(ar, (int*)(p + 92));
        ArchiveRead(ar, (int*)(p + 96));
        ArchiveRead(ar, (int*)(p + 100));
        ArchiveRead(ar, (int*)(p + 104));
        ArchiveRead(ar, (int*)(p + 108));
        ArchiveRead(ar, (long*)(p + 112));
        ArchiveRead(ar, (long*)(p + 120));
        ArchiveRead(ar, (long*)(p + 128));
        ArchiveRead(ar, (long*)(p + 136));
    }

    /// <summary>Reads the record StoreO365Filter writes, in its file order.</summary>
    internal static unsafe void LoadO365Filter(ST_O365_TO_O365_FILTER* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        cig(ar, p + 4);
        cig(ar, p + 5);
        cig(ar, p + 6);
        cig(ar, p + 36);
        cig(ar, p + 37);
        cig(ar, p + 38);
        cig(ar, p + 39);
        cig(ar, p + 40);
        cig(ar, p + 41);
        cig(ar, p + 42);
        ArchiveReadString(ar, (ATL.CString*)(p + 44));
        ArchiveReadString(ar, (ATL.CString*)(p + 48));
        ArchiveReadString(ar, (ATL.CString*)(p + 52));
        ArchiveReadString(ar, (ATL.CString*)(p + 56));
        ArchiveRead(ar, (int*)(p + 60));
        ArchiveRead(ar, (int*)(p + 64));
        ArchiveRead(ar, (int*)(p + 68));
        ArchiveRead(ar, (int*)(p + 72));
        ArchiveRead(ar, (int*)(p + 76));
        ArchiveRead(ar, (int*)(p + 80));
        ArchiveRead(ar, (int*)(p + 84));
        ArchiveRead(ar, (int*)(p + 88));
        ArchiveRead(ar, (long*)(p + 96));
        ArchiveRead(ar, (long*)(p + 104));
        ArchiveRead(ar, (long*)(p + 112));
        ArchiveRead(ar, (long*)(p + 120));
        ArchiveRead(ar, (double*)(p + 128));
        ArchiveRead(ar, (double*)(p + 136));
        ArchiveRead(ar, (double*)(p + 144));
        ArchiveRead(ar, (double*)(p + 152));
    }

    /// <summary>Reads the record StoreOneDriveFilter writes, in its file order.</summary>
    internal static unsafe void LoadOneDriveFilter(ST_ONE_DRIVE_MIGRATION_FILTER* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        cig(ar, p + 4);
        cig(ar, p + 5);
        cig(ar, p + 6);
        cig(ar, p + 7);
        cig(ar, p + 8);
        cig(ar, p + 68);
        cig(ar, p + 69);
        cig(ar, p + 71);
        cig(ar, p + 70);
        ArchiveRead(ar, (double*)(p + 80));
        ArchiveRead(ar, (int*)(p + 76));
        cig(ar, p + 73);
        ArchiveRead(ar, (int*)(p + 88));
        cig(ar, p + 72);
        cig(ar, p + 92);
        ArchiveReadString(ar, (ATL.CString*)(p + 96));
        ArchiveReadString(ar, (ATL.CString*)(p + 100));
        ArchiveReadString(ar, (ATL.CString*)(p + 104));
        ArchiveReadString(ar, (ATL.CString*)(p + 108));
        ArchiveRead(ar, (int*)(p + 112));
        ArchiveRead(ar, (int*)(p + 116));
        ArchiveRead(ar, (int*)(p + 120));
        ArchiveRead(ar, (int*)(p + 124));
        ArchiveRead(ar, (int*)(p + 128));
        ArchiveRead(ar, (int*)(p + 132));
        ArchiveRead(ar, (int*)(p + 136));
        ArchiveRead(ar, (int*)(p + 140));
        ArchiveRead(ar, (long*)(p + 144));
        ArchiveRead(ar, (long*)(p + 152));
        ArchiveRead(ar, (long*)(p + 160));
        ArchiveRead(ar, (long*)(p + 168));
        ArchiveRead(ar, (double*)(p + 176));
        ArchiveRead(ar, (double*)(p + 184));
        ArchiveRead(ar, (double*)(p + 192));
        ArchiveRead(ar, (double*)(p + 200));
    }
}
