// The records and classes only the EWS editor's Module1 files (src/Module1.RecordSerializersAndMapTree.cs,
// src/Module1.ExportDialogsAndDuplicateData.cs, src/Module1.SendReportsAndMailboxExport.cs) hold. Where
// they reach them through offsets those offsets stand; the rest are laid out as the MFC program would
// (4-byte CString slots, a CList as the report containers keep it: header string at 0, the list at 4).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 80)]
internal partial struct ST_FOLDER_DUP_MAP_LIST
{
    [FieldOffset(0)] public ATL.w szFolderPath; [FieldOffset(4)] public ATL.w szId; [FieldOffset(8)] public ATL.w szChangeKey; [FieldOffset(12)] public ATL.w szParentId;
    [FieldOffset(16)] public int nTotalItems; [FieldOffset(20)] public int nProecessed; [FieldOffset(24)] public int nTotalAttachments; [FieldOffset(28)] public int nProecessedAttachment;
    [FieldOffset(32)] public int nCopiedItems; [FieldOffset(36)] public int nFailedItems; [FieldOffset(40)] public int nDupMsgID; [FieldOffset(44)] public int nOldMissingParent;
    [FieldOffset(48)] public long nOldLastModificationTime; [FieldOffset(56)] public long nNewLastModificationTime; [FieldOffset(64)] public long nOldCreationTime; [FieldOffset(72)] public long nNewCreationTime;
}

[StructLayout(LayoutKind.Explicit, Size = 80)]
internal partial struct ST_FOLDER_DUP_MAP
{
    [FieldOffset(0)] public ATL.w szId; [FieldOffset(4)] public ATL.w szParentId; [FieldOffset(8)] public ATL.w szChangeKey; [FieldOffset(12)] public ATL.w szMissingParent; [FieldOffset(16)] public ATL.w szFolderPath;
    [FieldOffset(20)] public int nTotalItems; [FieldOffset(24)] public int nProecessed; [FieldOffset(28)] public int nCopiedItems; [FieldOffset(32)] public int nFailedItems;
    [FieldOffset(36)] public int nDupMsgID; [FieldOffset(40)] public uint unMissingParentFolderCount;
    [FieldOffset(48)] public long nOldLastModificationTime; [FieldOffset(56)] public long nNewLastModificationTime; [FieldOffset(64)] public long nOldCreationTime; [FieldOffset(72)] public long nNewCreationTime;
}

/// <summary>One item of an export: its header fields, the folder, its hash (the item id) with the status, and why.</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal partial struct ST_SEND_FOLDER_ITEM_DETAIL
{
    [FieldOffset(0)] public ATL.w szSubject; [FieldOffset(4)] public ATL.w szFrom; [FieldOffset(8)] public ATL.w szTo; [FieldOffset(12)] public ATL.w szCc; [FieldOffset(16)] public ATL.w szBcc;
    [FieldOffset(20)] public ATL.w szHash; [FieldOffset(24)] public ATL.w szFolder; [FieldOffset(28)] public ATL.w szHashStatus; [FieldOffset(32)] public ATL.w szMessage;
    [FieldOffset(40)] public long nItemSize;
}

/// <summary>A folder of an export: its path, its items (ST_SEND_FOLDER_ITEM_DETAIL) and the exported and skipped counts.</summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal partial struct ST_SEND_FOLDER_DETAIL { [FieldOffset(0)] public ATL.w szFolderPath; [FieldOffset(4)] public CPtrList lstItems; [FieldOffset(32)] public int nExported; [FieldOffset(36)] public int nSkipped; }

/// <summary>A mailbox of an export and its folders (ST_SEND_FOLDER_DETAIL).</summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
internal partial struct ST_SEND_MAILBOX_DETAIL { [FieldOffset(0)] public ATL.w szMailbox; [FieldOffset(4)] public CPtrList lstFolders; }

/// <summary>An export job and its mailboxes (ST_SEND_MAILBOX_DETAIL).</summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
internal partial struct ST_SEND_JOB_STATUS_DETAIL { [FieldOffset(0)] public ATL.w szJobName; [FieldOffset(4)] public CPtrList lstMailboxes; }

/// <summary>The item hashes seen in one mailbox (a map from hash to count) and how many repeated.</summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal partial struct ST_ALL_DUPLICATE_ITEM_DATA { [FieldOffset(0)] public std.bz m_mapItems; [FieldOffset(8)] public int nDuplicateCount; }

[StructLayout(LayoutKind.Sequential, Size = 88)] internal partial struct ST_LIVE_MAIL_DATA { }

/// <summary>A worker slot of a multi-process pool: in use while its job runs.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)] internal partial struct ST_MULTI_PROCESS { [FieldOffset(0)] public int bInUse; [FieldOffset(4)] public int pJob; }
[StructLayout(LayoutKind.Explicit, Size = 16)] internal partial struct ST_DUPLICATE_ITEM_MULTI_PROCESS { [FieldOffset(0)] public int bInUse; [FieldOffset(4)] public int pJob; }

[StructLayout(LayoutKind.Explicit, Size = 188)]
internal partial struct CDlgThreadExportAllMailboxes { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; [FieldOffset(184)] public int m_pMultiProcess; }

/// <summary>The single-mailbox export dialog: its thread exports m_strMailbox with m_objEWSManager into m_strPSTPath; m_strError says why it could not.</summary>
[StructLayout(LayoutKind.Explicit, Size = 600)]
internal partial struct CDlgThreadExportMailboxInO365
{
    [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd;
    [FieldOffset(496)] public int m_hWorkEvent; [FieldOffset(544)] public int m_pMultiProcess;
    [FieldOffset(548)] public ex m_objEWSManager; [FieldOffset(552)] public ew m_objAsposeManager;
    [FieldOffset(556)] public ATL.w m_strMailbox; [FieldOffset(560)] public ATL.w m_strPSTPath; [FieldOffset(564)] public ATL.w m_strError;
    [FieldOffset(568)] public ST_SEND_MAILBOX_DETAIL m_objSendMailbox;
}

[StructLayout(LayoutKind.Explicit, Size = 96)]
internal partial struct CSCDuplicateItemDataManager
{
    [FieldOffset(0)] public int vfptr; [FieldOffset(4)] public ATL.w m_strSourceMailbox; [FieldOffset(8)] public ATL.w m_strTargetMailbox; [FieldOffset(20)] public int m_pMultiProcess;
    [FieldOffset(64)] public ST_ALL_DUPLICATE_ITEM_DATA m_objTargetData; [FieldOffset(76)] public ST_ALL_DUPLICATE_ITEM_DATA m_objSourceData;
    [FieldOffset(88)] public bool m_bIsInsertDataInThread; [FieldOffset(89)] public bool m_bIsDataLoaded; [FieldOffset(92)] public int m_nProcessed;
}

[StructLayout(LayoutKind.Sequential, Size = 1)] internal partial struct CLogWriter { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal partial struct CDravilixLogWriter { }
