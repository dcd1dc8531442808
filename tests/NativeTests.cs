using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public unsafe class NativeTests
{
    private static T* New<T>() where T : unmanaged => (T*)LowHeap.Alloc((uint)sizeof(T));

    private static void RoundTrip<T>(T* written, T* read, delegate*<T*, CArchive*, bool> serialize) where T : unmanaged
    {
        string file = Run.TempFile();
        CArchive* ar = CArchive.Open(file, false);
        serialize(written, ar);
        CArchive.Close(ar);
        ar = CArchive.Open(file, true);
        serialize(read, ar);
        Assert.Equal(-1, CArchive.StreamOf(ar).ReadByte());
        CArchive.Close(ar);
        File.Delete(file);
    }

    [Fact]
    public void StartRefusesASecondInstanceAndPrintsCommandsOtherwise()
    {
        string lockFile = Path.Combine(Path.GetTempPath(), Program.MutexName + ".mutex");
        using (Process holder = Process.Start(new ProcessStartInfo("flock", "\"" + lockFile + "\" sleep 3") { UseShellExecute = false }))
        {
            System.Threading.Thread.Sleep(700);
            var (rc, _, error) = Run.Program();
            Assert.NotEqual(0, rc);
            Assert.Contains("already running", error);
            holder.WaitForExit();
        }
        var second = Run.Program();
        Assert.Equal(0, second.rc);
        Assert.Contains("Commands:", second.output);
    }

    [Fact]
    public void ProjectStoresAndLoadsThroughCifAndCip()
    {
        ST_O365_PROJECT_DETAILS* a = New<ST_O365_PROJECT_DETAILS>(), b = New<ST_O365_PROJECT_DETAILS>();
        CStr.Set(&a->strProjectName, "Contoso");
        CStr.Set(&a->strTenant, "contoso.onmicrosoft.com");
        CStr.Set(&a->strNativePassword, new string('p', 300));
        a->bIsReadysample = true;
        a->iPort = 443;
        a->lArchiveCount = 1L << 40;
        a->dAverageSpeed = 2.5;
        RoundTrip(a, b, &Module1.Serialize);
        Assert.Equal("Contoso", CStr.Get(&b->strProjectName));
        Assert.Equal("contoso.onmicrosoft.com", CStr.Get(&b->strTenant));
        Assert.Equal(300, CStr.Get(&b->strNativePassword).Length);
        Assert.True(b->bIsReadysample);
        Assert.False(b->bExportAll);
        Assert.Equal(443, b->iPort);
        Assert.Equal(1L << 40, b->lArchiveCount);
        Assert.Equal(2.5, b->dAverageSpeed);
    }

    [Fact]
    public void SchedulerStoresEverySchedule()
    {
        ST_MIGRATION_JOB_SCHEDULER* a = New<ST_MIGRATION_JOB_SCHEDULER>(), b = New<ST_MIGRATION_JOB_SCHEDULER>();
        a->iSchedulerType = 4;
        CStr.Set(&a->strJobName, "nightly");
        a->dExecutionTime = 1.5;
        var monthly = (ST_MIGRATION_MONTHLY_JOB_SCHEDULER*)((byte*)a + 208);
        monthly->up = 1 | (1 << 15);
        monthly->down = 1 << 3;
        CStr.Set(&monthly->strStratTime, "02:00");
        ((ST_MIGRATION_DURATION_JOB_SCHEDULER*)((byte*)a + 376))->iMins = 30;
        RoundTrip(a, b, &Module1.Serialize);
        Assert.Equal("nightly", CStr.Get(&b->strJobName));
        Assert.Equal(1.5, b->dExecutionTime);
        var loaded = (ST_MIGRATION_MONTHLY_JOB_SCHEDULER*)((byte*)b + 208);
        Assert.Equal("02:00", CStr.Get(&loaded->strStratTime));
        Assert.True(Module1.IsMonthDaySelected(loaded, 1));
        Assert.True(Module1.IsMonthDaySelected(loaded, 16));
        Assert.True(Module1.IsMonthDaySelected(loaded, 20));
        Assert.False(Module1.IsMonthDaySelected(loaded, 2));
        Assert.False(Module1.IsMonthDaySelected(loaded, 17));
        Assert.Equal(30, ((ST_MIGRATION_DURATION_JOB_SCHEDULER*)((byte*)b + 376))->iMins);
        Module1.Destruct(b);
        Assert.Equal("", CStr.Get(&b->strJobName));
    }

    [Fact]
    public void ThreadCountsAreClampedOnStoreAndLoad()
    {
        ST_MIGRATION_JOB_THREAD_COUNT* a = New<ST_MIGRATION_JOB_THREAD_COUNT>();
        a->iThread1Count = 0;
        a->iThread2Count = 12;
        Module1.ValidateThreadCounts(a);
        Assert.Equal(5, a->iThread1Count);
        Assert.Equal(5, a->iThread2Count);
        a->iThread1Count = 10;
        a->iThread2Count = 1;
        Module1.ValidateThreadCounts(a);
        Assert.Equal(10, a->iThread1Count);
        Assert.Equal(1, a->iThread2Count);
        a->iThread1Count = -3;
        a->iThread2Count = 11;
        Module1.ValidateThreadCounts(a);
        Assert.Equal(5, a->iThread1Count);
        Assert.Equal(5, a->iThread2Count);
    }

    [Fact]
    public void JobMailboxesReportKeepsItsChildren()
    {
        ST_JOB_MAILBOXES_REPORT_DETAIL* a = New<ST_JOB_MAILBOXES_REPORT_DETAIL>(), b = New<ST_JOB_MAILBOXES_REPORT_DETAIL>();
        CStr.Set(&a->strJobName, "job");
        for (int i = 0; i < 2; i++)
        {
            ST_MAILBOX_REPORT_DETAIL* child = New<ST_MAILBOX_REPORT_DETAIL>();
            CStr.Set((byte*)child + 24, "mb" + i);
            *(double*)((byte*)child + 48) = i + 0.5;
            Module1.ListAddTail(&a->lstMailboxReport, (int)(nint)child);
        }
        RoundTrip(a, b, &Module1.Serialize);
        Assert.Equal("job", CStr.Get(&b->strJobName));
        Assert.Equal(2, b->lstMailboxReport.m_nCount);
        var second = (CPtrList.CNode*)(nint)((CPtrList.CNode*)(nint)b->lstMailboxReport.m_pNodeHead)->pNext;
        Assert.Equal("mb1", CStr.Get((byte*)(nint)second->data + 24));
        Assert.Equal(1.5, *(double*)((byte*)(nint)second->data + 48));
    }

    [Fact]
    public void ShortArchiveThrowsEndOfFile()
    {
        string file = Run.TempFile();
        File.WriteAllBytes(file, new byte[] { 1, 0 });
        CArchive* ar = CArchive.Open(file, true);
        var e = Assert.Throws<CArchiveException>(() => { int v; Module1.cig(ar, &v); });
        Assert.Equal(CArchiveException.endOfFile, e.m_cause);
        CArchive.Close(ar);
        File.Delete(file);
    }

    [Fact]
    public void DateComparesStraightenNegativeDatesAndRespectStatus()
    {
        ATL.COleDateTime* a = New<ATL.COleDateTime>(), b = New<ATL.COleDateTime>();
        a->m_dt = -1.25; // 1899-12-29 06:00
        b->m_dt = -1.5;  // 1899-12-29 12:00
        Assert.True(Module1.DateTimeLess(a, b));
        Assert.False(Module1.DateTimeGreater(a, b));
        Assert.True(Module1.DateTimeGreater(b, a));
        b->m_dt = -1.25 + 4e-6;
        Assert.True(Module1.DateTimeEqual(a, b));
        b->m_status = ATL.COleDateTime.DateTimeStatus.invalid;
        Assert.False(Module1.DateTimeLess(a, b));
        Assert.False(Module1.DateTimeGreater(b, a));
        Assert.False(Module1.DateTimeEqual(a, b));
        a->m_status = b->m_status = ATL.COleDateTime.DateTimeStatus.@null;
        Assert.True(Module1.DateTimeEqual(a, b));
    }

    [Fact]
    public void SpanIsInvalidPastItsBounds()
    {
        ATL.COleDateTimeSpan* span = New<ATL.COleDateTimeSpan>();
        Module1.SetDateTimeSpan(span, 1, 6, 30, 0);
        Assert.Equal(1 + 0.25 + 30 / 1440.0, span->m_dSpan, 10);
        Assert.Equal(ATL.COleDateTimeSpan.DateTimeSpanStatus.valid, span->m_status);
        Module1.SetDateTimeSpan(span, 3615897, 1, 0, 0);
        Assert.Equal(ATL.COleDateTimeSpan.DateTimeSpanStatus.invalid, span->m_status);
        Module1.SetDateTimeSpan(span, -3615897, 0, 0, 0);
        Assert.Equal(ATL.COleDateTimeSpan.DateTimeSpanStatus.valid, span->m_status);
    }
}
