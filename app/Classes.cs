// The program's own classes and the records with no serializer of their own, as explicit-layout
// structs sized to the offsets their users touch (offsets from the code that reaches them by
// offset, names from the code that names them).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 8)]
internal partial struct CSingleInstanceApp { [FieldOffset(0)] public int m_dwLastError; [FieldOffset(4)] public uint m_hMutexOneInstance; }

[StructLayout(LayoutKind.Explicit, Size = 16)]
internal partial struct CFileLarge { [FieldOffset(12)] public bool m_bMessage; [FieldOffset(12)] public bool m_bDisplayMessage; }

[StructLayout(LayoutKind.Explicit, Size = 32)]
internal unsafe partial struct CDravilixSedulerManager { [FieldOffset(0)] public byte m_bIsAllocted; [FieldOffset(24)] public ST_MIGRATION_JOB_SCHEDULER* pST_MIGRATION_JOB_SCHEDULER; }

[StructLayout(LayoutKind.Explicit, Size = 76)]
internal partial struct CDravilixCSVFileReadWrite { [FieldOffset(44)] public int m_iListCoulemNo; [FieldOffset(48)] public int m_iCSVCoulemNo; [FieldOffset(56)] public CDWordArray m_arrCoulemNo; }

[StructLayout(LayoutKind.Explicit, Size = 8)]
internal partial struct CDravilixOnlineLicencingDllManager { [FieldOffset(0)] public int m_bIsForOneDrive; [FieldOffset(4)] public int m_bIsLicenceValid; }

[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct CKillProcess { public int m_dwProcessId; }

[StructLayout(LayoutKind.Explicit, Size = 7320)]
internal partial struct CCheckBoxBCGPGridCtrl
{
    [FieldOffset(0)] public int vfptr;
    [FieldOffset(7296)] public byte m_bSortCheckedFirst;
    [FieldOffset(7300)] public int m_iCheckedCount;
    [FieldOffset(7308)] public int m_iLastCheckState;
    [FieldOffset(7312)] public int m_iRowCount;
}

[StructLayout(LayoutKind.Explicit, Size = 128)] internal partial struct CEXPLORER_WEB { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 14288)] internal partial struct CDlgAboutExchangeMigrator { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 4176)] internal partial struct CDlgAddMailboxManualy { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; [FieldOffset(4168)] public ATL.x m_strMailbox; }
[StructLayout(LayoutKind.Explicit, Size = 4520)] internal partial struct CDlgConnectSourceDeshboard { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 10744)] internal partial struct CDlgConnectSourceDeshboardConnectionList { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }

[StructLayout(LayoutKind.Explicit, Size = 16)]
internal partial struct ST_O365_TO_O365_MB_NAME { [FieldOffset(0)] public int pSourceMailBox; [FieldOffset(4)] public int pTargetMailBox; [FieldOffset(8)] public ATL.u strMailBoxName; [FieldOffset(12)] public int bIsMapped; }

[StructLayout(LayoutKind.Explicit, Size = 24)]
internal partial struct ST_FILTER_DATE_RANGE { [FieldOffset(0)] public ATL.COleDateTime FromDate; [FieldOffset(12)] public ATL.COleDateTime ToDate; }

[StructLayout(LayoutKind.Explicit, Size = 64)]
internal partial struct ST_ONLINE_LICENSE_REGISTORY
{
    [FieldOffset(0)] public int iLicenseType;
    [FieldOffset(4)] public ATL.u str4; [FieldOffset(8)] public ATL.u str8; [FieldOffset(12)] public ATL.u str12; [FieldOffset(16)] public ATL.u str16;
    [FieldOffset(20)] public ATL.u str20; [FieldOffset(24)] public ATL.u str24; [FieldOffset(28)] public ATL.u str28; [FieldOffset(32)] public ATL.u str32;
    [FieldOffset(36)] public ATL.u str36; [FieldOffset(40)] public ATL.u str40; [FieldOffset(44)] public ATL.u str44; [FieldOffset(48)] public ATL.u str48;
    [FieldOffset(52)] public ATL.u str52; [FieldOffset(56)] public ATL.u str56; [FieldOffset(60)] public ATL.u str60;
}

[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct ST_JOB_START_STOP_PASH { public int m_hEvent; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct ST_ONE_DRIVE_TO_ONE_DRIVE_JOB_START_STOP_PASH { public int m_hEvent; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal partial struct ST_JOB_LAST_SCHEDULED_TIME { public double dLastScheduledTime; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal partial struct ST_CSV_FILE_LINE_DATA { public ATL.u strLine; }

// The report containers: a header string and a CList of child records, stored as the count
// followed by each child.
[StructLayout(LayoutKind.Explicit, Size = 32)] internal partial struct ST_FAILED_ITEMS_PATHS { [FieldOffset(0)] public ATL.u strMailBox; [FieldOffset(4)] public CPtrList lstFailedItemsPath; }
[StructLayout(LayoutKind.Explicit, Size = 32)] internal partial struct ST_MB_FOLDERS_REPORT_DETAIL { [FieldOffset(0)] public ATL.u strMailBox; [FieldOffset(4)] public CPtrList lstFolderReport; }
[StructLayout(LayoutKind.Explicit, Size = 32)] internal partial struct ST_JOB_MAILBOXES_REPORT_DETAIL { [FieldOffset(0)] public ATL.u strJobName; [FieldOffset(4)] public CPtrList lstMailboxReport; }
[StructLayout(LayoutKind.Explicit, Size = 32)] internal partial struct ST_FOLDER_FAILED_ITEMS_LOG { [FieldOffset(0)] public ATL.u strFolderPath; [FieldOffset(4)] public CPtrList lstFailedItemsLog; }
