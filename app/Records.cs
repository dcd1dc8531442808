// The program's records (ST_*): one explicit-layout struct each, offsets from the code that
// reaches them by offset, field names from the parts that name them; where parts name one offset
// differently, both stand.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 176)]
internal unsafe partial struct ST_CURRENT_FILE_MIGRATION_REPORT
{
    [FieldOffset(0)] public ATL.u str0;
    [FieldOffset(4)] public ATL.u str4;
    [FieldOffset(8)] public ATL.u str8;
    [FieldOffset(12)] public ATL.u str12;
    [FieldOffset(16)] public double d16;
    [FieldOffset(24)] public long l24;
    [FieldOffset(32)] public int i32;
    [FieldOffset(40)] public long l40;
    [FieldOffset(48)] public double d48;
    [FieldOffset(56)] public double d56;
    [FieldOffset(64)] public ATL.u str64;
    [FieldOffset(68)] public ATL.u str68;
    [FieldOffset(72)] public ATL.u str72;
    [FieldOffset(76)] public ATL.u str76;
    [FieldOffset(80)] public int i80;
    [FieldOffset(84)] public int i84;
    [FieldOffset(88)] public int i88;
    [FieldOffset(92)] public int i92;
    [FieldOffset(96)] public int i96;
    [FieldOffset(100)] public int i100;
    [FieldOffset(104)] public int i104;
    [FieldOffset(108)] public int i108;
    [FieldOffset(112)] public long l112;
    [FieldOffset(120)] public long l120;
    [FieldOffset(128)] public long l128;
    [FieldOffset(136)] public long l136;
    [FieldOffset(144)] public double d144;
    [FieldOffset(152)] public double d152;
    [FieldOffset(160)] public double d160;
    [FieldOffset(168)] public double d168;
}

[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe partial struct ST_FAILED_ITEMS_LOG_DETAIL
{
    [FieldOffset(0)] public ATL.u str0;
    [FieldOffset(4)] public ATL.u str4;
    [FieldOffset(8)] public ATL.u str8;
    [FieldOffset(12)] public ATL.u str12;
    [FieldOffset(16)] public int i16;
    [FieldOffset(20)] public int i20;
    [FieldOffset(24)] public long l24;
    [FieldOffset(32)] public long l32;
    [FieldOffset(40)] public int i40;
    [FieldOffset(44)] public int i44;
}

[StructLayout(LayoutKind.Explicit, Size = 48)]
internal unsafe partial struct ST_FAILED_ITEMS_PATH_DETAIL
{
    [FieldOffset(0)] public ATL.u str0;
    [FieldOffset(4)] public ATL.u str4;
    [FieldOffset(8)] public ATL.u str8;
    [FieldOffset(12)] public ATL.u str12;
    [FieldOffset(16)] public int i16;
    [FieldOffset(20)] public int i20;
    [FieldOffset(24)] public long l24;
    [FieldOffset(32)] public long l32;
    [FieldOffset(40)] public int i40;
    [FieldOffset(44)] public int i44;
}

[StructLayout(LayoutKind.Explicit, Size = 176)]
internal unsafe partial struct ST_FILE_REPORT_DETAIL
{
    [FieldOffset(0)] public ATL.u str0;
    [FieldOffset(4)] public ATL.u str4;
    [FieldOffset(8)] public ATL.u str8;
    [FieldOffset(16)] public double d16;
    [FieldOffset(24)] public long l24;
    [FieldOffset(32)] public int i32;
    [FieldOffset(40)] public long l40;
    [FieldOffset(48)] public double d48;
    [FieldOffset(56)] public double d56;
    [FieldOffset(64)] public ATL.u str64;
    [FieldOffset(68)] public ATL.u str68;
    [FieldOffset(72)] public ATL.u str72;
    [FieldOffset(76)] public ATL.u str76;
    [FieldOffset(80)] public int i80;
    [FieldOffset(84)] public int i84;
    [FieldOffset(88)] public int i88;
    [FieldOffset(92)] public int i92;
    [FieldOffset(96)] public int i96;
    [FieldOffset(100)] public int i100;
    [FieldOffset(104)] public int i104;
    [FieldOffset(108)] public int i108;
    [FieldOffset(112)] public long l112;
    [FieldOffset(120)] public long l120;
    [FieldOffset(128)] public long l128;
    [FieldOffset(136)] public long l136;
    [FieldOffset(144)] public double d144;
    [FieldOffset(152)] public double d152;
    [FieldOffset(160)] public double d160;
    [FieldOffset(168)] public double d168;
}

[StructLayout(LayoutKind.Explicit, Size = 152)]
internal unsafe partial struct ST_FOLDER_REPORT_DETAIL
{
    [FieldOffset(0)] public ATL.u str0;
    [FieldOffset(4)] public ATL.u str4;
    [FieldOffset(8)] public ATL.u str8;
    [FieldOffset(12)] public int i12;
    [FieldOffset(16)] public int i16;
    [FieldOffset(20)] public int i20;
    [FieldOffset(24)] public int i24;
    [FieldOffset(28)] public int i28;
    [FieldOffset(32)] public ATL.u str32;
    [FieldOffset(36)] public ATL.u str36;
    [FieldOffset(40)] public ATL.u str40;
    [FieldOffset(44)] public ATL.u str44;
    [FieldOffset(48)] public ATL.u str48;
    [FieldOffset(52)] public ATL.u str52;
    [FieldOffset(56)] public int i56;
    [FieldOffset(60)] public int i60;
    [FieldOffset(64)] public int i64;
    [FieldOffset(68)] public int i68;
    [FieldOffset(72)] public int i72;
    [FieldOffset(76)] public int i76;
    [FieldOffset(80)] public int i80;
    [FieldOffset(84)] public int i84;
    [FieldOffset(88)] public long l88;
    [FieldOffset(96)] public long l96;
    [FieldOffset(104)] public long l104;
    [FieldOffset(112)] public long l112;
    [FieldOffset(120)] public double d120;
    [FieldOffset(128)] public double d128;
    [FieldOffset(136)] public double d136;
    [FieldOffset(144)] public double d144;
}

[StructLayout(LayoutKind.Explicit, Size = 88)]
internal unsafe partial struct ST_JOB_NAME
{
    [FieldOffset(0)] public ATL.u str0;
    [FieldOffset(4)] public ATL.u str4;
    [FieldOffset(8)] public ATL.u str8;
    [FieldOffset(12)] public ATL.u str12;
    [FieldOffset(16)] public ATL.u str16;
    [FieldOffset(20)] public ATL.u str20;
    [FieldOffset(24)] public ATL.u str24;
    [FieldOffset(28)] public ATL.u str28;
    [FieldOffset(32)] public ATL.u str32;
    [FieldOffset(36)] public int i36;
    [FieldOffset(40)] public int i40;
    [FieldOffset(44)] public int i44;
    [FieldOffset(48)] public int i48;
    [FieldOffset(52)] public int i52;
    [FieldOffset(56)] public long l56;
    [FieldOffset(64)] public long l64;
    [FieldOffset(72)] public double d72;
    [FieldOffset(80)] public double d80;
}

[StructLayout(LayoutKind.Explicit, Size = 64)]
internal unsafe partial struct ST_LIST_JOB_NAME
{
    [FieldOffset(0)] public int vfptr;
    [FieldOffset(4)] public ATL.u str4;
    [FieldOffset(8)] public ATL.u str8;
    [FieldOffset(12)] public int i12;
    [FieldOffset(16)] public int i16;
    [FieldOffset(20)] public int i20;
    [FieldOffset(24)] public int i24;
    [FieldOffset(32)] public long l32;
    [FieldOffset(40)] public long l40;
    [FieldOffset(48)] public double d48;
    [FieldOffset(56)] public double d56;
}

[StructLayout(LayoutKind.Explicit, Size = 64)]
internal unsafe partial struct ST_LIST_O365_PROJECT_DETAILS
{
    [FieldOffset(0)] public int vfptr;
    [FieldOffset(4)] public ATL.u strProjectID;
    [FieldOffset(4)] public ATL.u szId;
    [FieldOffset(8)] public ATL.u strEmail;
    [FieldOffset(8)] public ATL.u szName;
    [FieldOffset(12)] public int iTotalMBs;
    [FieldOffset(12)] public int unNameLen;
    [FieldOffset(16)] public int iMBCompleted;
    [FieldOffset(16)] public int nProcessed;
    [FieldOffset(20)] public int strFromDate;
    [FieldOffset(20)] public int nTasks;
    [FieldOffset(24)] public int strTodate;
    [FieldOffset(24)] public int nMilestones;
    [FieldOffset(32)] public long iMaxCPU;
    [FieldOffset(32)] public long nStartDate;
    [FieldOffset(40)] public long iMinCPU;
    [FieldOffset(40)] public long nEndDate;
    [FieldOffset(48)] public double dExecutionTime;
    [FieldOffset(48)] public double nPercentComplete;
    [FieldOffset(56)] public double dRemainingTime;
    [FieldOffset(56)] public double nDuration;
}

[StructLayout(LayoutKind.Explicit, Size = 88)]
internal unsafe partial struct ST_MAILBOX_REPORT_DETAIL
{
    [FieldOffset(0)] public int i0;
    [FieldOffset(4)] public int i4;
    [FieldOffset(8)] public int i8;
    [FieldOffset(12)] public int i12;
    [FieldOffset(16)] public int i16;
    [FieldOffset(20)] public int i20;
    [FieldOffset(24)] public ATL.u str24;
    [FieldOffset(28)] public ATL.u str28;
    [FieldOffset(32)] public ATL.u str32;
    [FieldOffset(36)] public ATL.u str36;
    [FieldOffset(40)] public ATL.u str40;
    [FieldOffset(48)] public double d48;
    [FieldOffset(56)] public double d56;
    [FieldOffset(64)] public int i64;
    [FieldOffset(68)] public int i68;
    [FieldOffset(72)] public int i72;
    [FieldOffset(76)] public int i76;
    [FieldOffset(80)] public int i80;
    [FieldOffset(84)] public ATL.u str84;
}

[StructLayout(LayoutKind.Explicit, Size = 64)]
internal unsafe partial struct ST_MIGRATION_DAILY_JOB_SCHEDULER
{
    [FieldOffset(0)] public int tDailyJobSeduler;
    [FieldOffset(4)] public ATL.u strStartDate;
    [FieldOffset(8)] public ATL.u strStratTime;
    [FieldOffset(12)] public int iMinMailboxSize;
    [FieldOffset(16)] public int iMaxMailboxSize;
    [FieldOffset(20)] public int bEnable;
    [FieldOffset(24)] public int bIsOnline;
    [FieldOffset(32)] public long ExecutionTime;
    [FieldOffset(40)] public long lLastExecutionTime;
    [FieldOffset(48)] public double dMinSpeedTreshHold;
    [FieldOffset(56)] public double dMaxSpeedTreshHold;
}

[StructLayout(LayoutKind.Explicit, Size = 80)]
internal unsafe partial struct ST_MIGRATION_DURATION_JOB_SCHEDULER
{
    [FieldOffset(0)] public int tDurationJobSch;
    [FieldOffset(8)] public double iHours;
    [FieldOffset(16)] public double iMins;
    [FieldOffset(24)] public ATL.u strStartDate;
    [FieldOffset(28)] public ATL.u strStratTime;
    [FieldOffset(32)] public int iMinMailboxSize;
    [FieldOffset(36)] public int iMaxMailboxSize;
    [FieldOffset(40)] public int bEnable;
    [FieldOffset(44)] public int bIsOnline;
    [FieldOffset(48)] public long ExecutionTime;
    [FieldOffset(56)] public long lLastExecutionTime;
    [FieldOffset(64)] public double dMinSpeedTreshHold;
    [FieldOffset(72)] public double dMaxSpeedTreshHold;
}

[StructLayout(LayoutKind.Explicit, Size = 80)]
internal unsafe partial struct ST_MIGRATION_FREQUENCY_JOB_SCHEDULER
{
    [FieldOffset(0)] public int tFrequencyJobSch;
    [FieldOffset(4)] public int iHours;
    [FieldOffset(8)] public double iMins;
    [FieldOffset(16)] public double iSeconds;
    [FieldOffset(24)] public ATL.u strStartDate;
    [FieldOffset(28)] public ATL.u strStratTime;
    [FieldOffset(32)] public int iMinMailboxSize;
    [FieldOffset(36)] public int iMaxMailboxSize;
    [FieldOffset(40)] public int bEnable;
    [FieldOffset(44)] public int bIsOnline;
    [FieldOffset(48)] public long ExecutionTime;
    [FieldOffset(56)] public long lLastExecutionTime;
    [FieldOffset(64)] public double dMinSpeedTreshHold;
    [FieldOffset(72)] public double dMaxSpeedTreshHold;
}

[StructLayout(LayoutKind.Explicit, Size = 552)]
internal unsafe partial struct ST_MIGRATION_JOB_SCHEDULER
{
    [FieldOffset(0)] public int iSchedulerType;
    [FieldOffset(4)] public ATL.u strJobName;
    [FieldOffset(8)] public ATL.u strJobDescription;
    [FieldOffset(456)] public double dExecutionTime;
    [FieldOffset(464)] public ATL.u strProjectName;
    [FieldOffset(468)] public ATL.u strProjectID;
    [FieldOffset(472)] public ATL.u strClientID;
    [FieldOffset(476)] public ATL.u strClientSecretValue;
    [FieldOffset(480)] public int iSharePointEmailType;
    [FieldOffset(484)] public int iEmailType;
    [FieldOffset(488)] public int iAuthenticationType;
    [FieldOffset(492)] public int iPort;
    [FieldOffset(496)] public int bExportAll;
    [FieldOffset(500)] public int bIsReadysample;
    [FieldOffset(504)] public int bUploadDetailsInSharePoint;
    [FieldOffset(512)] public long CreatedDate;
    [FieldOffset(520)] public long EditedDate;
    [FieldOffset(528)] public double dLastRunTime;
    [FieldOffset(536)] public double dNextRunTime;
    [FieldOffset(544)] public double dMaxCPU;
}

[StructLayout(LayoutKind.Explicit, Size = 128)]
internal unsafe partial struct ST_MIGRATION_JOB_THREAD_COUNT
{
    [FieldOffset(0)] public int i0;
    [FieldOffset(4)] public int i4;
    [FieldOffset(8)] public int iThread1Count;
    [FieldOffset(12)] public int iThread2Count;
    [FieldOffset(16)] public ATL.u str16;
    [FieldOffset(20)] public ATL.u str20;
    [FieldOffset(24)] public ATL.u str24;
    [FieldOffset(28)] public ATL.u str28;
    [FieldOffset(32)] public int i32;
    [FieldOffset(36)] public int i36;
    [FieldOffset(40)] public int i40;
    [FieldOffset(44)] public int i44;
    [FieldOffset(48)] public int i48;
    [FieldOffset(52)] public int i52;
    [FieldOffset(56)] public int i56;
    [FieldOffset(64)] public long l64;
    [FieldOffset(72)] public long l72;
    [FieldOffset(80)] public long l80;
    [FieldOffset(88)] public long l88;
    [FieldOffset(96)] public double d96;
    [FieldOffset(104)] public double d104;
    [FieldOffset(112)] public double d112;
    [FieldOffset(120)] public double d120;
}

[StructLayout(LayoutKind.Explicit, Size = 88)]
internal unsafe partial struct ST_MIGRATION_MONTHLY_JOB_SCHEDULER
{
    [FieldOffset(0)] public int tMonthlyJobSeduler;
    [FieldOffset(4)] public int iMethodOfCalculation;
    [FieldOffset(8)] public int iExecutionDuration;
    [FieldOffset(12)] public int DayOrWeek;
    [FieldOffset(16)] public long up;
    [FieldOffset(24)] public long down;
    [FieldOffset(32)] public ATL.u strStartDate;
    [FieldOffset(36)] public ATL.u strStratTime;
    [FieldOffset(40)] public int iMinMailboxSize;
    [FieldOffset(44)] public int iMaxMailboxSize;
    [FieldOffset(48)] public int bEnable;
    [FieldOffset(52)] public int bIsOnline;
    [FieldOffset(56)] public long ExecutionTime;
    [FieldOffset(64)] public long lLastExecutionTime;
    [FieldOffset(72)] public double dMinSpeedTreshHold;
    [FieldOffset(80)] public double dMaxSpeedTreshHold;
}

[StructLayout(LayoutKind.Explicit, Size = 64)]
internal unsafe partial struct ST_MIGRATION_ONCE_JOB_SCHEDULER
{
    [FieldOffset(0)] public double tOnceJobSeduler;
    [FieldOffset(8)] public ATL.u strStartDate;
    [FieldOffset(12)] public ATL.u strStratTime;
    [FieldOffset(16)] public int iMinMailboxSize;
    [FieldOffset(20)] public int iMaxMailboxSize;
    [FieldOffset(24)] public int bEnable;
    [FieldOffset(28)] public int bIsOnline;
    [FieldOffset(32)] public long ExecutionTime;
    [FieldOffset(40)] public long lLastExecutionTime;
    [FieldOffset(48)] public double dMinSpeedTreshHold;
    [FieldOffset(56)] public double dMaxSpeedTreshHold;
}

[StructLayout(LayoutKind.Explicit, Size = 64)]
internal unsafe partial struct ST_MIGRATION_WEEKLY_JOB_SCHEDULER
{
    [FieldOffset(0)] public int tWeeklyJobSeduler;
    [FieldOffset(4)] public int iExecutionDuration;
    [FieldOffset(8)] public ATL.u strStartDate;
    [FieldOffset(12)] public ATL.u strStratTime;
    [FieldOffset(16)] public int iMinMailboxSize;
    [FieldOffset(20)] public int iMaxMailboxSize;
    [FieldOffset(24)] public int bEnable;
    [FieldOffset(28)] public int bIsOnline;
    [FieldOffset(32)] public long ExecutionTime;
    [FieldOffset(40)] public long lLastExecutionTime;
    [FieldOffset(48)] public double dMinSpeedTreshHold;
    [FieldOffset(56)] public double dMaxSpeedTreshHold;
}

[StructLayout(LayoutKind.Explicit, Size = 72)]
internal unsafe partial struct ST_O365_MAILBOX_DETAIL
{
    [FieldOffset(0)] public int vfptr;
    [FieldOffset(4)] public ATL.u strDisplayName;
    [FieldOffset(4)] public ATL.u szEmailAddress;
    [FieldOffset(8)] public ATL.u strMailBox;
    [FieldOffset(8)] public ATL.u szDisplayName;
    [FieldOffset(12)] public int strArchiveName;
    [FieldOffset(12)] public int nMailboxItemCount;
    [FieldOffset(16)] public int strArchiveDisplayName;
    [FieldOffset(16)] public int nFolderCount;
    [FieldOffset(20)] public ATL.u strQueryOption;
    [FieldOffset(20)] public ATL.u szArchiveFolderItemCount;
    [FieldOffset(24)] public ATL.u strMailQuery;
    [FieldOffset(24)] public ATL.u szArchiveFolderItemSize;
    [FieldOffset(28)] public ATL.u strFolderQuery;
    [FieldOffset(28)] public ATL.u szMemoryFolderItemCount;
    [FieldOffset(32)] public ATL.u strMailFolder;
    [FieldOffset(32)] public ATL.u szMemoryFolderItemSize;
    [FieldOffset(36)] public ATL.u strAccountType;
    [FieldOffset(36)] public ATL.u szRecoveyFolderItemCount;
    [FieldOffset(40)] public int StartDate;
    [FieldOffset(40)] public int nJobStartTime;
    [FieldOffset(44)] public int EndDate;
    [FieldOffset(44)] public int nJobEndTime;
    [FieldOffset(48)] public int iArchieveQuery;
    [FieldOffset(48)] public int nJobStatus;
    [FieldOffset(52)] public int iIncludeSubFolder;
    [FieldOffset(52)] public int nProcessTotal;
    [FieldOffset(56)] public long mailSize;
    [FieldOffset(56)] public long nMessageCount;
    [FieldOffset(64)] public long archiveSize;
    [FieldOffset(64)] public long nTotalSize;
}

[StructLayout(LayoutKind.Explicit, Size = 120)]
internal unsafe partial struct ST_O365_PROJECT_DETAILS
{
    [FieldOffset(0)] public ATL.u strProjectName;
    [FieldOffset(0)] public ATL.u szId;
    [FieldOffset(4)] public ATL.u strProjectID;
    [FieldOffset(4)] public ATL.u szName;
    [FieldOffset(8)] public ATL.u strClientID;
    [FieldOffset(8)] public ATL.u szOriginalName;
    [FieldOffset(12)] public ATL.u strPassword;
    [FieldOffset(12)] public ATL.u szOwner;
    [FieldOffset(16)] public ATL.u strTenant;
    [FieldOffset(16)] public ATL.u szDestination;
    [FieldOffset(20)] public ATL.u strNativePassword;
    [FieldOffset(20)] public ATL.u szSource;
    [FieldOffset(24)] public ATL.u strAppID;
    [FieldOffset(24)] public ATL.u szMigrateType;
    [FieldOffset(28)] public ATL.u strServiceAccount;
    [FieldOffset(28)] public ATL.u szReport;
    [FieldOffset(32)] public ATL.u strDataFolder;
    [FieldOffset(32)] public ATL.u szState;
    [FieldOffset(40)] public double TotalMailBoxesSuccessfullyMigrated;
    [FieldOffset(40)] public double unTotalSizeInGB;
    [FieldOffset(48)] public double Percentage;
    [FieldOffset(48)] public double unProcessedInGB;
    [FieldOffset(56)] public bool bExportAll;
    [FieldOffset(56)] public bool bCollectMetadata;
    [FieldOffset(57)] public bool bIsReadysample;
    [FieldOffset(57)] public bool bUseIntermediateBuckets;
    [FieldOffset(58)] public bool bUploadDetailsInSharePoint;
    [FieldOffset(58)] public bool bLastSyncRequired;
    [FieldOffset(60)] public ATL.u strSiteUrl;
    [FieldOffset(60)] public ATL.u szLastSyncStartDateTime;
    [FieldOffset(64)] public ATL.u strMailServer;
    [FieldOffset(64)] public ATL.u szLastSyncEndDateTime;
    [FieldOffset(68)] public int iSharePointEmailType;
    [FieldOffset(68)] public int nLanguage;
    [FieldOffset(72)] public int iEmailType;
    [FieldOffset(72)] public int nCreateTime;
    [FieldOffset(76)] public int iAuthenticationType;
    [FieldOffset(76)] public int nStartTime;
    [FieldOffset(80)] public int iPort;
    [FieldOffset(80)] public int nEndTime;
    [FieldOffset(88)] public long lMailCount;
    [FieldOffset(88)] public long unReportIdStart;
    [FieldOffset(96)] public long lArchiveCount;
    [FieldOffset(96)] public long unReportIdEnd;
    [FieldOffset(104)] public double dExcutionTime;
    [FieldOffset(104)] public double unPreviousProcessed;
    [FieldOffset(112)] public double dAverageSpeed;
    [FieldOffset(112)] public double unTimeElapsed;
}

[StructLayout(LayoutKind.Explicit, Size = 160)]
internal unsafe partial struct ST_O365_TO_O365_FILTER
{
    [FieldOffset(4)] public bool b4;
    [FieldOffset(5)] public bool b5;
    [FieldOffset(6)] public bool b6;
    [FieldOffset(36)] public bool b36;
    [FieldOffset(37)] public bool b37;
    [FieldOffset(38)] public bool b38;
    [FieldOffset(39)] public bool b39;
    [FieldOffset(40)] public bool b40;
    [FieldOffset(41)] public bool b41;
    [FieldOffset(42)] public bool b42;
    [FieldOffset(44)] public ATL.u str44;
    [FieldOffset(48)] public ATL.u str48;
    [FieldOffset(52)] public ATL.u str52;
    [FieldOffset(56)] public ATL.u str56;
    [FieldOffset(60)] public int i60;
    [FieldOffset(64)] public int i64;
    [FieldOffset(68)] public int i68;
    [FieldOffset(72)] public int i72;
    [FieldOffset(76)] public int i76;
    [FieldOffset(80)] public int i80;
    [FieldOffset(84)] public int i84;
    [FieldOffset(88)] public int i88;
    [FieldOffset(96)] public long l96;
    [FieldOffset(104)] public long l104;
    [FieldOffset(112)] public long l112;
    [FieldOffset(120)] public long l120;
    [FieldOffset(128)] public double d128;
    [FieldOffset(136)] public double d136;
    [FieldOffset(144)] public double d144;
    [FieldOffset(152)] public double d152;
}

[StructLayout(LayoutKind.Explicit, Size = 144)]
internal unsafe partial struct ST_O365_TO_O365_MIGRATION_JOB
{
    [FieldOffset(0)] public bool bCollectMetadata;
    [FieldOffset(1)] public bool bUseIntermediateBuckets;
    [FieldOffset(4)] public int nSourceEwsVersion;
    [FieldOffset(8)] public ATL.u szSourceAppClientId;
    [FieldOffset(12)] public ATL.u szSourceAppClientSecret;
    [FieldOffset(16)] public ATL.u szSourceRootUrl;
    [FieldOffset(20)] public ATL.u szSourceCookie;
    [FieldOffset(24)] public ATL.u szSourceTenantId;
    [FieldOffset(28)] public ATL.u szSourceSmtpAddress;
    [FieldOffset(32)] public ATL.u szSourceDisplayName;
    [FieldOffset(36)] public ATL.u szSourceUserName;
    [FieldOffset(40)] public double unTotalSizeInGB;
    [FieldOffset(48)] public double unProcessedInGB;
    [FieldOffset(56)] public double unTotalProcessed;
    [FieldOffset(64)] public ATL.u szDestinationTenantId;
    [FieldOffset(68)] public ATL.u szDestinationSmtpAddress;
    [FieldOffset(72)] public ATL.u szDestinationAppClientId;
    [FieldOffset(76)] public ATL.u szDestinationAppClientSecret;
    [FieldOffset(80)] public int unFolderReportIdStart;
    [FieldOffset(84)] public int unFolderReportIdEnd;
    [FieldOffset(88)] public int unFolderJobTotalProcessed;
    [FieldOffset(92)] public int unFolderJobTotalAllocated;
    [FieldOffset(96)] public int unReportIdStart;
    [FieldOffset(100)] public int unReportIdEnd;
    [FieldOffset(104)] public int nMsgCopied;
    [FieldOffset(108)] public int nMsgFailedOther;
    [FieldOffset(112)] public long nStartTime;
    [FieldOffset(120)] public long nEndTime;
    [FieldOffset(128)] public long nCreateTime;
    [FieldOffset(136)] public long nProcessTime;
}

[StructLayout(LayoutKind.Explicit, Size = 208)]
internal unsafe partial struct ST_ONE_DRIVE_MIGRATION_FILTER
{
    [FieldOffset(4)] public bool b4;
    [FieldOffset(5)] public bool b5;
    [FieldOffset(6)] public bool b6;
    [FieldOffset(7)] public bool b7;
    [FieldOffset(8)] public bool b8;
    [FieldOffset(68)] public bool b68;
    [FieldOffset(69)] public bool b69;
    [FieldOffset(70)] public bool b70;
    [FieldOffset(71)] public bool b71;
    [FieldOffset(72)] public bool b72;
    [FieldOffset(73)] public bool b73;
    [FieldOffset(76)] public int i76;
    [FieldOffset(80)] public double d80;
    [FieldOffset(88)] public int i88;
    [FieldOffset(92)] public bool b92;
    [FieldOffset(96)] public ATL.u str96;
    [FieldOffset(100)] public ATL.u str100;
    [FieldOffset(104)] public ATL.u str104;
    [FieldOffset(108)] public ATL.u str108;
    [FieldOffset(112)] public int i112;
    [FieldOffset(116)] public int i116;
    [FieldOffset(120)] public int i120;
    [FieldOffset(124)] public int i124;
    [FieldOffset(128)] public int i128;
    [FieldOffset(132)] public int i132;
    [FieldOffset(136)] public int i136;
    [FieldOffset(140)] public int i140;
    [FieldOffset(144)] public long l144;
    [FieldOffset(152)] public long l152;
    [FieldOffset(160)] public long l160;
    [FieldOffset(168)] public long l168;
    [FieldOffset(176)] public double d176;
    [FieldOffset(184)] public double d184;
    [FieldOffset(192)] public double d192;
    [FieldOffset(200)] public double d200;
}

[StructLayout(LayoutKind.Explicit, Size = 208)]
internal unsafe partial struct ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL
{
    [FieldOffset(0)] public ATL.u str0;
    [FieldOffset(4)] public ATL.u str4;
    [FieldOffset(8)] public ATL.u str8;
    [FieldOffset(12)] public ATL.u str12;
    [FieldOffset(16)] public ATL.u str16;
    [FieldOffset(24)] public double d24;
    [FieldOffset(32)] public double d32;
    [FieldOffset(40)] public int i40;
    [FieldOffset(44)] public int i44;
    [FieldOffset(48)] public int i48;
    [FieldOffset(52)] public int i52;
    [FieldOffset(56)] public int i56;
    [FieldOffset(60)] public int i60;
    [FieldOffset(64)] public int i64;
    [FieldOffset(68)] public int i68;
    [FieldOffset(72)] public int i72;
    [FieldOffset(76)] public int i76;
    [FieldOffset(80)] public int i80;
    [FieldOffset(84)] public int i84;
    [FieldOffset(88)] public int i88;
    [FieldOffset(92)] public ATL.u str92;
    [FieldOffset(96)] public ATL.u str96;
    [FieldOffset(100)] public ATL.u str100;
    [FieldOffset(104)] public ATL.u str104;
    [FieldOffset(108)] public int i108;
    [FieldOffset(112)] public int i112;
    [FieldOffset(116)] public int i116;
    [FieldOffset(120)] public int i120;
    [FieldOffset(124)] public int i124;
    [FieldOffset(128)] public int i128;
    [FieldOffset(132)] public int i132;
    [FieldOffset(136)] public int i136;
    [FieldOffset(144)] public long l144;
    [FieldOffset(152)] public long l152;
    [FieldOffset(160)] public long l160;
    [FieldOffset(168)] public long l168;
    [FieldOffset(176)] public double d176;
    [FieldOffset(184)] public double d184;
    [FieldOffset(192)] public double d192;
    [FieldOffset(200)] public double d200;
}
