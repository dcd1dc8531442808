// The dialog, page and application classes the migration dialogs reach, sized to the offsets
// their handlers use, and the records only that code names.
global using CsvLineDataList = ds;
global using DateRangeList = dj;
global using MailboxNameList = di;
global using JobNameList = dd;
global using GridItemList = ch;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 13232)] internal partial struct CDefultMailboxSelection { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; [FieldOffset(13224)] public int m_iMailboxSelection; }
[StructLayout(LayoutKind.Explicit, Size = 17512)] internal partial struct CDlgDefultMigrationSourceTpye { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 4160)] internal partial struct CDlgOpenCreateEditO365Project { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 4160)] internal partial struct CDlgOpenJobScheduler { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 31624)]
internal partial struct CDlgDravilixExchangeMigratorEditFilter
{
    [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd;
    [FieldOffset(4161)] public bool m_bSubjectInclude; [FieldOffset(4162)] public bool m_bSenderNameInclude;
    [FieldOffset(5856)] public ATL.COleDateTime m_dtFrom; [FieldOffset(5868)] public ATL.COleDateTime m_dtTo;
}
[StructLayout(LayoutKind.Explicit, Size = 12840)] internal partial struct CDlgDravilixExchangeMigratorEditJob { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 16944)]
internal partial struct CDlgDravilixExchangeMigratorJobEditSettings
{
    [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; [FieldOffset(4164)] public int m_bAutoNextJobDelay; [FieldOffset(4168)] public int m_bModified;
    [FieldOffset(14896)] public ATL.CString m_strText2007; [FieldOffset(14900)] public ATL.CString m_strText2008; [FieldOffset(14904)] public ATL.CString m_strText2009;
    [FieldOffset(16800)] public int m_iValue1079; [FieldOffset(16936)] public int m_iValue1103;
}
[StructLayout(LayoutKind.Explicit, Size = 640)] internal partial struct CDlgEditJobTmp { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 4160)] internal partial struct CDlgDravilixMapExchangeMigratorMailbox { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 41448)]
internal partial struct CDlgDravilixEditOneDriveFilter
{
    [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd;
    [FieldOffset(4165)] public bool m_bSenderMailInclude; [FieldOffset(4166)] public bool m_bSubjectInclude; [FieldOffset(4167)] public bool m_bSenderNameInclude; [FieldOffset(4168)] public bool m_bMultiDateInclude;
    [FieldOffset(7536)] public ATL.COleDateTime m_dtFrom; [FieldOffset(7548)] public ATL.COleDateTime m_dtTo;
    [FieldOffset(7560)] public ATL.CString m_strSenderMail; [FieldOffset(7564)] public ATL.CString m_strSubject;
    [FieldOffset(34208)] public ATL.CString m_strMultiDate; [FieldOffset(41440)] public int m_iDateOption;
}
[StructLayout(LayoutKind.Explicit, Size = 12832)] internal partial struct CDlgDravilixEditOneDriveJob { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 20616)]
internal partial struct CDlgDravilixEditOneDriveSetting
{
    [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd;
    [FieldOffset(14888)] public ATL.CString m_strText2007; [FieldOffset(14892)] public ATL.CString m_strText2008; [FieldOffset(14896)] public ATL.CString m_strText2009;
    [FieldOffset(16792)] public int m_iValue1079; [FieldOffset(16796)] public int m_bAutoNextJobDelay; [FieldOffset(4160)] public int m_bModified;
}
[StructLayout(LayoutKind.Explicit, Size = 48)] internal partial struct CDravilixCSVFileSelsectUser { [FieldOffset(8)] public int m_iCellNo; [FieldOffset(12)] public bool m_bAddUnMatchedItem; [FieldOffset(13)] public bool m_bIsUnMatchedItemCheck; [FieldOffset(16)] public CDWordArray m_arrCoulem; [FieldOffset(44)] public byte m_bInit; }
[StructLayout(LayoutKind.Explicit, Size = 11344)] internal partial struct CDravilixExchangeMigratorMailboxMapPage { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; [FieldOffset(8609)] public bool m_bKillActive; [FieldOffset(11296)] public ST_O365_MAILBOX_LIST_DETAIL m_stMailboxList; }
[StructLayout(LayoutKind.Explicit, Size = 6120)] internal partial struct CDravilixExchangeMigratorSourcePage { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; [FieldOffset(1264)] public bool m_bKillActive; [FieldOffset(1276)] public ATL.CString m_strSource; }
[StructLayout(LayoutKind.Explicit, Size = 176)] internal partial struct CWinApp { [FieldOffset(0)] public int vfptr; [FieldOffset(172)] public int m_nFlags; }
[StructLayout(LayoutKind.Explicit, Size = 176)] internal partial struct CDrareRiaApp { [FieldOffset(0)] public int vfptr; [FieldOffset(172)] public int m_nFlags; }
[StructLayout(LayoutKind.Explicit, Size = 4160)] internal partial struct CAboutDlg { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 64)] internal partial struct CPropertyPage { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct tagWINDOWPOS { public int hwnd, hwndInsertAfter, x, y, cx, cy; public uint flags; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct ST_OPEN_SCHDULAR { public int m_iTheme; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct ST_OPEN_SCHDULAR_GUI_THEME { public int m_iTheme; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct ST_OPEN_CREATE_EDIT_O365_PROJECT { public int m_iTheme; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct ST_OPEN_CREATE_EDIT_O365_PROJECT_GUI_THEME { public int m_iTheme; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct ST_MIGRATION_MAILBOX_MAP_INFO { public int m_iMapType; }

// The mailbox map page's list: the selected mailboxes and the totals kept for them.
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal partial struct ST_O365_MAILBOX_LIST_DETAIL { [FieldOffset(0)] public CPtrList lstMailBox; [FieldOffset(28)] public int iMailBoxCount; [FieldOffset(32)] public long lTotalMailSize; [FieldOffset(40)] public long lTotalArchiveSize; }
