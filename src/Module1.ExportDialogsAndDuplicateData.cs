using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Aspose.Email.Clients.Exchange;
using ATL;

internal partial class Module1
{
    internal unsafe static void WriteO365Filter(ST_O365_TO_O365_FILTER* d, CArchive* ar)
    {
        adg(ar, (byte)(*(sbyte*)((int)d + 4) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 5) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 6) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 36) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 37) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 38) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 39) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 40) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 41) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 42) != 0 ? 1 : 0));
        adh(ar, (w*)((int)d + 44));
        adh(ar, (w*)((int)d + 48));
        adh(ar, (w*)((int)d + 52));
        adh(ar, (w*)((int)d + 56));
        adg(ar, *(int*)((int)d + 60));
        adg(ar, *(int*)((int)d + 64));
        adg(ar, *(int*)((int)d + 68));
        adg(ar, *(int*)((int)d + 72));
        adg(ar, *(int*)((int)d + 76));
        adg(ar, *(int*)((int)d + 80));
        adg(ar, *(int*)((int)d + 84));
        adg(ar, *(int*)((int)d + 88));
        adg(ar, *(long*)((int)d + 96));
        adg(ar, *(long*)((int)d + 104));
        adg(ar, *(long*)((int)d + 112));
        adg(ar, *(long*)((int)d + 120));
        adg(ar, *(double*)((int)d + 128));
        adg(ar, *(double*)((int)d + 136));
        adg(ar, *(double*)((int)d + 144));
        adg(ar, *(double*)((int)d + 152));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SerializeMailboxNames(ST_O365_TO_O365_MB_NAME* d, CArchive* ar)
    {
        if ((*(int*)((int)ar + 24) & 1) != 0)
        {
            adr(ar, (w*)((int)d + 8));
            adj(ar, (int*)((int)d + 12));
        }
        else
        {
            adh(ar, (w*)((int)d + 8));
            adg(ar, *(int*)((int)d + 12));
        }
        abw(*(int*)d, ar);
        abw(*(int*)((int)d + 4), ar);
        return false;
    }

    internal unsafe static void WriteThreadCount(ST_MIGRATION_JOB_THREAD_COUNT* d, CArchive* ar)
    {
        CheckThreadCounts(d);
        adg(ar, *(int*)d);
        adg(ar, *(int*)((int)d + 4));
        adg(ar, *(int*)((int)d + 8));
        adg(ar, *(int*)((int)d + 12));
        adh(ar, (w*)((int)d + 16));
        adh(ar, (w*)((int)d + 20));
        adh(ar, (w*)((int)d + 24));
        adh(ar, (w*)((int)d + 28));
        adg(ar, *(int*)((int)d + 32));
        adg(ar, *(int*)((int)d + 36));
        adg(ar, *(int*)((int)d + 40));
        adg(ar, *(int*)((int)d + 44));
        adg(ar, *(int*)((int)d + 48));
        adg(ar, *(int*)((int)d + 52));
        adg(ar, *(int*)((int)d + 56));
        adg(ar, *(long*)((int)d + 64));
        adg(ar, *(long*)((int)d + 72));
        adg(ar, *(long*)((int)d + 80));
        adg(ar, *(long*)((int)d + 88));
        adg(ar, *(double*)((int)d + 96));
        adg(ar, *(double*)((int)d + 104));
        adg(ar, *(double*)((int)d + 112));
        adg(ar, *(double*)((int)d + 120));
    }

    internal unsafe static void CheckThreadCounts(ST_MIGRATION_JOB_THREAD_COUNT* d)
    {
        if (*(int*)((int)d + 8) <= 0)
        {
            *(int*)((int)d + 8) = 5;
        }
        if (*(int*)((int)d + 12) <= 0)
        {
            *(int*)((int)d + 12) = 5;
        }
        if (*(int*)((int)d + 8) > 10)
        {
            *(int*)((int)d + 8) = 5;
        }
        if (*(int*)((int)d + 12) > 10)
        {
            *(int*)((int)d + 12) = 5;
        }
    }

internal unsafe static void ReadThreadCount(ST_MIGRATION_JOB_THREAD_COUNT* d, CArchive* ar)
    {
        adj(ar, (int*)d);
        adj(ar, (int*)((int)d + 4));
        adj(ar, (int*)((int)d + 8));
        adj(ar, (int*)((int)d + 12));
        adr(ar, (w*)((int)d + 16));
        adr(ar, (w*)((int)d + 20));
        adr(ar, (w*)((int)d + 24));
        adr(ar, (w*)((int)d + 28));
        adj(ar, (int*)((int)d + 32));
        adj(ar, (int*)((int)d + 36));
        adj(ar, (int*)((int)d + 40));
        adj(ar, (int*)((int)d + 44));
        adj(ar, (int*)((int)d + 48));
        adj(ar, (int*)((int)d + 52));
        adj(ar, (int*)((int)d + 56));
        adj(ar, (long*)((int)d + 64));
        adj(ar, (long*)((int)d + 72));
        adj(ar, (long*)((int)d + 80));
        adj(ar, (long*)((int)d + 88));
        adj(ar, (double*)((int)d + 96));
        adj(ar, (double*)((int)d + 104));
        adj(ar, (double*)((int)d + 112));
        adj(ar, (double*)((int)d + 120));
        CheckThreadCounts(d);
    }

internal unsafe static void WriteOneDriveFilter(ST_ONE_DRIVE_MIGRATION_FILTER* d, CArchive* ar)
    {
        adg(ar, (byte)(*(sbyte*)((int)d + 4) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 5) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 6) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 7) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 8) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 68) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 69) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 71) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 70) != 0 ? 1 : 0));
        adg(ar, *(double*)((int)d + 80));
        adg(ar, *(int*)((int)d + 76));
        adg(ar, (byte)(*(sbyte*)((int)d + 73) != 0 ? 1 : 0));
        adg(ar, *(int*)((int)d + 88));
        adg(ar, (byte)(*(sbyte*)((int)d + 72) != 0 ? 1 : 0));
        adg(ar, (byte)(*(sbyte*)((int)d + 92) != 0 ? 1 : 0));
        adh(ar, (w*)((int)d + 96));
        adh(ar, (w*)((int)d + 100));
        adh(ar, (w*)((int)d + 104));
        adh(ar, (w*)((int)d + 108));
        adg(ar, *(int*)((int)d + 112));
        adg(ar, *(int*)((int)d + 116));
        adg(ar, *(int*)((int)d + 120));
        adg(ar, *(int*)((int)d + 124));
        adg(ar, *(int*)((int)d + 128));
        adg(ar, *(int*)((int)d + 132));
        adg(ar, *(int*)((int)d + 136));
        adg(ar, *(int*)((int)d + 140));
        adg(ar, *(long*)((int)d + 144));
        adg(ar, *(long*)((int)d + 152));
        adg(ar, *(long*)((int)d + 160));
        adg(ar, *(long*)((int)d + 168));
        adg(ar, *(double*)((int)d + 176));
        adg(ar, *(double*)((int)d + 184));
        adg(ar, *(double*)((int)d + 192));
        adg(ar, *(double*)((int)d + 200));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SerializeFilterDateRange(ST_FILTER_DATE_RANGE* d, CArchive* ar)
    {
        if ((*(int*)((int)ar + 24) & 1) != 0)
        {
            bcf(ar, (COleDateTime*)d);
            bcf(ar, (COleDateTime*)((int)d + 12));
        }
        else
        {
            bce(ar, *(COleDateTime*)d);
            bce(ar, *(COleDateTime*)((int)d + 12));
        }
        return false;
    }

internal unsafe static void ami(ST_ONLINE_LICENSE_REGISTORY* d, ST_ONLINE_LICENSE_REGISTORY* objST_ONLINE_LICENSE_REGISTORY)
    {
        *(int*)d = *(int*)objST_ONLINE_LICENSE_REGISTORY;
        azq((w*)((int)d + 4), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 4));
        azq((w*)((int)d + 8), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 8));
        azq((w*)((int)d + 12), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 12));
        azq((w*)((int)d + 16), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 16));
        azq((w*)((int)d + 20), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 20));
        azq((w*)((int)d + 24), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 24));
        azq((w*)((int)d + 28), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 28));
        azq((w*)((int)d + 32), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 32));
        azq((w*)((int)d + 36), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 36));
        azq((w*)((int)d + 44), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 44));
        azq((w*)((int)d + 48), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 48));
        azq((w*)((int)d + 52), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 52));
        azq((w*)((int)d + 56), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 56));
        azq((w*)((int)d + 60), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 60));
        azq((w*)((int)d + 40), (w*)((int)objST_ONLINE_LICENSE_REGISTORY + 40));
    }

internal unsafe static CLogWriter* GetLogWriter()
    {
        if (g_pLogWriter == null)
        {
            CLogWriter* writer = (CLogWriter*)@new(1U);
            bool bConstructed = false;
            CLogWriter* pLogWriter;
            try
            {
                if (writer != null)
                {
                    pLogWriter = Construct(writer);
                    bConstructed = true;
                }
                else
                {
                    pLogWriter = null;
                    bConstructed = true;
                }
            }
            finally
            {
                if (!bConstructed)
                {
                    delete((void*)writer, 1U);
                }
            }
            g_pLogWriter = pLogWriter;
        }
        return g_pLogWriter;
    }

internal unsafe static CRuntimeClass* GetThreadExportAllMailboxesBaseClass()
    {
        return bcl();
    }

internal unsafe static void DoDataExchange(CDlgThreadExportAllMailboxes* d, CDataExchange* pDX)
    {
    }

internal unsafe static AFX_MSGMAP* GetMessageMap(CDlgThreadExportAllMailboxes* d)
    {
        return GetThreadExportAllMailboxesMessageMap();
    }

internal unsafe static void anl(CDlgThreadExportAllMailboxes* d)
    {
    }

internal unsafe static void anm(CDlgThreadExportAllMailboxes* d)
    {
    }

internal unsafe static void FinishExport(CDlgThreadExportAllMailboxes* d)
    {
        WaitForAllProcesses(d);
        PostMessageW(*(int*)((int)d + 32), 1296U, 0U, 0);
    }

internal unsafe static int IsExportStopped(CDlgThreadExportAllMailboxes* d)
    {
        uint dwStatus = g_dwJobRunningStatus;
        int nWaits = 0;
        if (dwStatus == 3U)
        {
            do
            {
                nWaits++;
                if (nWaits == 5)
                {
                    nWaits = 0;
                    AllMBExportMessageLoop(d);
                }
                else
                {
                    Sleep(10U);
                }
                dwStatus = g_dwJobRunningStatus;
            }
            while (dwStatus == 3U);
        }
        return (dwStatus == 1U) ? 1 : 0;
    }

internal unsafe static void WaitForAllProcesses(CDlgThreadExportAllMailboxes* d)
    {
        bool bAll = true;
        bool bDone;
        if (avq(*(int*)((int)d + 184), 200, bAll) != bAll)
        {
            do
            {
                AllMBExportMessageLoop(d);
                bDone = avq(*(int*)((int)d + 184), 200, bAll);
            }
            while (bDone != bAll);
        }
    }

internal unsafe static void OnWindowPosChanging(CDlgThreadExportAllMailboxes* d, tagWINDOWPOS* lpwndpos)
    {
        CallDefault((CWnd*)d);
        if (lpwndpos != null)
        {
            *(int*)((int)lpwndpos + 24) &= -65;
        }
    }

internal unsafe static int anu(CDialog* d, uint nIDTemplate, CWnd* pParentWnd)
    {
        return anu(d, (ushort)nIDTemplate, pParentWnd);
    }

internal unsafe static void anv(CWnd* d)
    {
        EnableWindow(*(int*)((int)d + 32), 1);
    }

internal unsafe static void anw(CWnd* d)
    {
        EnableWindow(*(int*)((int)d + 32), 0);
    }

internal unsafe static int ResetEvent(CEvent* d)
    {
        return ResetEvent(*(int*)((int)d + 4));
    }

internal unsafe static CRuntimeClass* GetThreadExportMailboxInO365BaseClass()
    {
        return bcl();
    }

internal unsafe static void DoDataExchange(CDlgThreadExportMailboxInO365* d, CDataExchange* pDX)
    {
    }

internal unsafe static AFX_MSGMAP* GetMessageMap(CDlgThreadExportMailboxInO365* d)
    {
        return GetThreadExportMailboxInO365MessageMap();
    }

    internal unsafe static uint threedEWSExportSingleMailboxInPST(void* p)
    {
        ExportMailbox((CDlgThreadExportMailboxInO365*)p);
        PostMessageW(*(int*)((int)p + 32), 1296U, 0U, 0);
        AfxEndThread(0U, 1);
        return 0U;
    }

    internal unsafe static void aop(CDlgThreadExportMailboxInO365* d)
    {
    }

    internal unsafe static void aoq(CDlgThreadExportMailboxInO365* d)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool WaitBusyBackOff(CDlgThreadExportMailboxInO365* d, int iBackOfMiliSecond)
    {
        if (iBackOfMiliSecond <= 0)
        {
            return true;
        }
        do
        {
            if (IsExportStopped(d) != 0)
            {
                return false;
            }
            SimulatedSleepEMO365(500);
            iBackOfMiliSecond -= 500;
            if (iBackOfMiliSecond <= 500)
            {
                SimulatedSleepEMO365(2000);
            }
        }
        while (iBackOfMiliSecond > 0);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsItemClassExport(CDlgThreadExportMailboxInO365* d, string strItemClass)
    {
        if (strItemClass == null)
        {
            return true;
        }
        bool result = true;
        strItemClass = strItemClass.ToLower();
        if (strItemClass.IndexOf("ipm.abchperson") != -1)
        {
            result = false;
        }
        else if (strItemClass.IndexOf("ipm.calendarsharing") != -1)
        {
            result = false;
        }
        else if (strItemClass.IndexOf("ipm.controlflowmessage") != -1)
        {
            result = false;
        }
        else if (strItemClass.IndexOf("ipm.file") != -1)
        {
            result = false;
        }
        else if (strItemClass.IndexOf("ipm.groupmailbox") != -1)
        {
            result = false;
        }
        else if (strItemClass.IndexOf("ipm.recall") != -1)
        {
            result = false;
        }
        else if (strItemClass.IndexOf("ipm.taskrequest") != -1)
        {
            result = false;
        }
        else if (strItemClass.IndexOf("report.ipm.schedule.meeting") != -1)
        {
            result = false;
        }
        return result;
    }

    internal unsafe static void StopExport(CDlgThreadExportMailboxInO365* d)
    {
        g_dwJobRunningStatus = 1U;
    }

    internal unsafe static int IsExportStopped(CDlgThreadExportMailboxInO365* d)
    {
        uint dwStatus = g_dwJobRunningStatus;
        int nWaits = 0;
        if (dwStatus == 3U)
        {
            do
            {
                nWaits++;
                if (nWaits == 5)
                {
                    nWaits = 0;
                    SingleO365MBExportInPSTMessageLoop(d);
                }
                else
                {
                    SimulatedSleepEMO365(10);
                }
                dwStatus = g_dwJobRunningStatus;
            }
            while (dwStatus == 3U);
        }
        return (dwStatus == 1U) ? 1 : 0;
    }

    internal unsafe static ST_MULTI_PROCESS* GetFreeProcess(CDlgThreadExportMailboxInO365* d)
    {
        ST_MULTI_PROCESS* result = avs(*(int*)((int)d + 544), 200);
        if (result == null)
        {
            do
            {
                SingleO365MBExportInPSTMessageLoop(d);
                result = avs(*(int*)((int)d + 544), 200);
            }
            while (result == null);
        }
        return result;
    }

    internal unsafe static void WaitForAllProcesses(CDlgThreadExportMailboxInO365* d)
    {
        bool bAll = true;
        if (avq(*(int*)((int)d + 544), 200, bAll) != bAll)
        {
            bool bDone;
            do
            {
                SingleO365MBExportInPSTMessageLoop(d);
                bDone = avq(*(int*)((int)d + 544), 200, bAll);
            }
            while (bDone != bAll);
        }
        uint num = (uint)(*(int*)((int)d + 496));
        if (num != 0U)
        {
            awa(num, false);
        }
    }

    internal unsafe static void OnWindowPosChanging(CDlgThreadExportMailboxInO365* d, tagWINDOWPOS* lpwndpos)
    {
        CallDefault((CWnd*)d);
        if (lpwndpos != null)
        {
            *(int*)((int)lpwndpos + 24) &= -65;
        }
    }

[SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ew* Assign(ew* d, CAsposeEmailOffice365Manager t)
    {
        IntPtr value = new IntPtr(*(int*)d);
        GCHandle gchandle = (GCHandle)value;
        gchandle.Target = t;
        return d;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void Destruct(ew* d)
    {
        IntPtr value = new IntPtr(*(int*)d);
        GCHandle gchandle = (GCHandle)value;
        gchandle.Free();
        *(int*)d = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static ew* Construct(ew* d)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)d = (int)intPtr.ToPointer();
        return d;
    }

    [SecuritySafeCritical]
    internal unsafe static CDravilixEWSManager GetTarget(ex* d)
    {
        IntPtr value = new IntPtr(*(int*)d);
        GCHandle gchandle = (GCHandle)value;
        return (CDravilixEWSManager)gchandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ex* Assign(ex* d, CDravilixEWSManager t)
    {
        IntPtr value = new IntPtr(*(int*)d);
        GCHandle gchandle = (GCHandle)value;
        gchandle.Target = t;
        return d;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void Destruct(ex* d)
    {
        IntPtr value = new IntPtr(*(int*)d);
        GCHandle gchandle = (GCHandle)value;
        gchandle.Free();
        *(int*)d = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static ex* Construct(ex* d)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)d = (int)intPtr.ToPointer();
        return d;
    }

    [SecuritySafeCritical]
    internal unsafe static ExchangeMessageInfo GetTarget(en* d)
    {
        IntPtr value = new IntPtr(*(int*)d);
        GCHandle gchandle = (GCHandle)value;
        return (ExchangeMessageInfo)gchandle.Target;
    }

    internal static unsafe void Assign(ST_LIVE_MAIL_DATA* d, ST_LIVE_MAIL_DATA* pST_LIVE_MAIL_DATA)
    {
        *(byte*)((int)d + 52) = *(byte*)((int)pST_LIVE_MAIL_DATA + 52);
        *(int*)((int)d + 12) = *(int*)((int)pST_LIVE_MAIL_DATA + 12);
        azq((w*)((int)d + 16), (w*)((int)pST_LIVE_MAIL_DATA + 16));
        azq((w*)((int)d + 20), (w*)((int)pST_LIVE_MAIL_DATA + 20));
        azq((w*)((int)d + 32), (w*)((int)pST_LIVE_MAIL_DATA + 32));
        azq((w*)((int)d + 36), (w*)((int)pST_LIVE_MAIL_DATA + 36));
        *(byte*)((int)d + 40) = *(byte*)((int)pST_LIVE_MAIL_DATA + 40);
        *(int*)((int)d + 44) = *(int*)((int)pST_LIVE_MAIL_DATA + 44);
        azq((w*)((int)d + 24), (w*)((int)pST_LIVE_MAIL_DATA + 24));
        azq((w*)((int)d + 28), (w*)((int)pST_LIVE_MAIL_DATA + 28));
        azq((w*)((int)d + 48), (w*)((int)pST_LIVE_MAIL_DATA + 48));
        *(double*)((int)d + 72) = *(double*)((int)pST_LIVE_MAIL_DATA + 72);
        *(double*)((int)d + 64) = *(double*)((int)pST_LIVE_MAIL_DATA + 64);
        *(double*)((int)d + 80) = *(double*)((int)pST_LIVE_MAIL_DATA + 80);
        azq((w*)((int)d + 56), (w*)((int)pST_LIVE_MAIL_DATA + 56));
    }

    internal unsafe static int Lock(CCriticalSection* d, uint dwTimeout)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((int)d + 8));
        return 1;
    }

    internal unsafe static int Unlock(CSyncObject* d, int A_0, int* A_1)
    {
        return 1;
    }

    internal unsafe static int Unlock(CCriticalSection* d)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((int)d + 8));
        return 1;
    }

    internal unsafe static int Init(CCriticalSection* d)
    {
        if (InitializeCriticalSectionAndSpinCount((_RTL_CRITICAL_SECTION*)((int)d + 8), 0U) != 0)
        {
            return 0;
        }
        uint num = (uint)GetLastError();
        uint num2 = (int)num > 0 ? (((uint)num & 65535U) | 2147942400U) : ((uint)num);
        return (int)num2;
    }

    internal unsafe static void aqo(ds* d)
    {
        ds.CNode* node = (ds.CNode*)(*(int*)((int)d + 4));
        if (node != null)
        {
            do
            {
                node = (ds.CNode*)(*(int*)node);
            }
            while (node != null);
        }
        *(int*)((int)d + 12) = 0;
        *(int*)((int)d + 16) = 0;
        *(int*)((int)d + 8) = 0;
        *(int*)((int)d + 4) = 0;
        bax(*(int*)((int)d + 20));
        *(int*)((int)d + 20) = 0;
    }

    internal unsafe static void SerializeElements(CArchive* ar, ST_FOLDER_DUP_MAP** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((int)ar + 24) & 1) == 0)
        {
            uint num = (uint)nCount;
            while (num > 0U)
            {
                int num2;
                if (num < 536870911U)
                {
                    num2 = (int)num;
                }
                else
                {
                    num2 = 536870911;
                }
                uint num3 = (uint)num2;
                bbo(ar, pElements, num3 * 4U);
                num -= num3;
                pElements = (ST_FOLDER_DUP_MAP**)((int)(num3 * 4U) + (int)pElements);
            }
        }
        else
        {
            uint num4 = (uint)nCount;
            while (num4 > 0U)
            {
                int num5;
                if (num4 < 536870911U)
                {
                    num5 = (int)num4;
                }
                else
                {
                    num5 = 536870911;
                }
                uint num6 = (uint)num5;
                uint num7 = num6 * 4U;
                if (bbq(ar, pElements, num7) != num7)
                {
                    AfxThrowArchiveException((int)CArchiveException.endOfFile, null);
                    break;
                }
                num4 -= num6;
                pElements = (ST_FOLDER_DUP_MAP**)((int)(num6 * 4U) + (int)pElements);
            }
        }
    }

    internal unsafe static int SetEvent(CEvent* d)
    {
        return SetEvent(*(int*)((int)d + 4));
    }

    internal unsafe static void Destruct(ST_ALL_DUPLICATE_ITEM_DATA* d)
    {
        DestroyItemMap(d);
    }

    internal unsafe static void SetInsertDataInThread(CSCDuplicateItemDataManager* d, [MarshalAs(UnmanagedType.U1)] bool bIsInsertDataInThread)
    {
        *(bool*)((int)d + 88) = bIsInsertDataInThread;
    }

    internal unsafe static void Destruct(CSCDuplicateItemDataManager* d)
    {
        *(int*)((int)d + 92) = 0;
        DestroyItemMap((ST_ALL_DUPLICATE_ITEM_DATA*)((int)d + 76));
        DestroyItemMap((ST_ALL_DUPLICATE_ITEM_DATA*)((int)d + 64));
    }

    internal unsafe static void ReleaseAllData(CSCDuplicateItemDataManager* d)
    {
        *(int*)((int)d + 92) = 0;
        ClearItemMap((ST_ALL_DUPLICATE_ITEM_DATA*)((int)d + 76));
        ClearItemMap((ST_ALL_DUPLICATE_ITEM_DATA*)((int)d + 64));
        *(sbyte*)((int)d + 89) = 0;
        ReleaseMailboxNames(d);
        ReleaseProcessPool(d);
    }

    internal unsafe static ST_DUPLICATE_ITEM_MULTI_PROCESS* GetFreeProcess(CSCDuplicateItemDataManager* d)
    {
        uint num = (uint)(*(int*)((int)d + 20));
        if (num != 0U)
        {
            ST_DUPLICATE_ITEM_MULTI_PROCESS* result = atb(num, 200);
            if (result == null)
            {
                do
                {
                    result = atb(*(int*)((int)d + 20), 200);
                }
                while (result == null);
            }
            return result;
        }
        return null;
    }

    internal unsafe static void WaitForAllProcesses(CSCDuplicateItemDataManager* d)
    {
        bool bAll = true;
        uint num = (uint)(*(int*)((int)d + 20));
        if (num != 0U && asz(num, 200, bAll) != bAll)
        {
            while (asz(*(int*)((int)d + 20), 200, bAll) != bAll)
            {
            }
        }
    }

    internal unsafe static void RemoveAllElements(el* d)
    {
        el.CNode* node = (el.CNode*)(*(int*)((int)d + 4));
        if (node != null)
        {
            do
            {
                node = (el.CNode*)(*(int*)node);
            }
            while (node != null);
        }
        *(int*)((int)d + 12) = 0;
        *(int*)((int)d + 16) = 0;
        *(int*)((int)d + 8) = 0;
        *(int*)((int)d + 4) = 0;
        bax(*(int*)((int)d + 20));
        *(int*)((int)d + 20) = 0;
    }
}
