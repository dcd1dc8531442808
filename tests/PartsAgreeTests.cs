using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

/// <summary>The same record written by 001's and by 002's writer: the same bytes, read back by either reader.</summary>
public unsafe class PartsAgreeTests
{
    internal static T* Filled<T>(int seed) where T : unmanaged
    {
        T* d = (T*)LowHeap.Alloc((uint)sizeof(T));
        foreach (var g in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).GroupBy(f => f.GetCustomAttribute<FieldOffsetAttribute>()?.Value ?? 0))
        {
            byte* p = (byte*)d + g.Key;
            Type t = g.First().FieldType;
            if (g.First().Name == "vfptr") continue;
            if (t == typeof(int)) *(int*)p = seed * 1000 + g.Key;
            else if (t == typeof(long)) *(long*)p = (seed * 1000L + g.Key) << 33;
            else if (t == typeof(double)) *(double*)p = seed + g.Key / 7.0;
            else if (t == typeof(bool)) *p = (byte)((g.Key + seed) % 2);
            else if (t.Namespace == "ATL" && Marshal.SizeOf(t) == 4) CStr.Set(p, "text" + seed + "@" + g.Key);
        }
        return d;
    }

    internal static byte[] Bytes<T>(T* d, delegate*<T*, CArchive*, void> write) where T : unmanaged
    {
        string file = Run.TempFile();
        CArchive* ar = CArchive.Open(file, false);
        write(d, ar);
        CArchive.Close(ar);
        byte[] bytes = File.ReadAllBytes(file);
        File.Delete(file);
        return bytes;
    }

    internal static T* Read<T>(byte[] bytes, delegate*<T*, CArchive*, void> read) where T : unmanaged
    {
        string file = Run.TempFile();
        File.WriteAllBytes(file, bytes);
        T* d = (T*)LowHeap.Alloc((uint)sizeof(T));
        CArchive* ar = CArchive.Open(file, true);
        read(d, ar);
        Assert.Equal(-1, CArchive.StreamOf(ar).ReadByte());
        CArchive.Close(ar);
        File.Delete(file);
        return d;
    }

    private static void Agree<T>(delegate*<T*, CArchive*, void> write1, delegate*<T*, CArchive*, void> write2, delegate*<T*, CArchive*, void> read1, delegate*<T*, CArchive*, void> read2) where T : unmanaged
    {
        T* d = Filled<T>(3);
        byte[] bytes = Bytes(d, write1);
        Assert.Equal(bytes, Bytes(d, write2));
        if (read1 == null) return;
        Assert.Equal(bytes, Bytes(Read(bytes, read2), write1));
        Assert.Equal(bytes, Bytes(Read(bytes, read1), write2));
    }



    [Fact]
    public void StoreLoadPairsOf001And002Agree()
    {
        Agree<ST_O365_PROJECT_DETAILS>(&Module1.Store, &Module1.StoreProjectDetails, &Module1.Load, &Module1.LoadProjectDetails);
        Agree<ST_O365_MAILBOX_DETAIL>(&Module1.Store, &Module1.StoreMailboxDetail, &Module1.Load, &Module1.LoadMailboxDetail);
        Agree<ST_LIST_O365_PROJECT_DETAILS>(&Module1.Store, &Module1.StoreProjectListDetail, &Module1.Load, &Module1.LoadProjectListDetail);
        Agree<ST_JOB_NAME>(&Module1.Store, &Module1.StoreJobName, &Module1.Load, &Module1.LoadJobName);
        Agree<ST_LIST_JOB_NAME>(&Module1.Store, &Module1.StoreListJobName, &Module1.Load, &Module1.LoadListJobName);
        Agree<ST_MIGRATION_JOB_THREAD_COUNT>(&Module1.Store, &Module1.StoreThreadCount, &Module1.Load, &Module1.LoadThreadCount);
        Agree<ST_O365_TO_O365_MIGRATION_JOB>(&Module1.Store, &Module1.StoreO365MigrationJob, null, null);
        Agree<ST_O365_TO_O365_FILTER>(&Module1.Store, &Module1.StoreO365Filter, null, null);
        Agree<ST_ONE_DRIVE_MIGRATION_FILTER>(&Module1.Store, &Module1.StoreOneDriveFilter, null, null);
    }

    [Fact]
    public void SerializersOf001And002Agree()
    {
        ST_MIGRATION_JOB_SCHEDULER* job = Filled<ST_MIGRATION_JOB_SCHEDULER>(5);
        byte[] bytes = Bytes(job, &StoreScheduler001);
        Assert.Equal(bytes, Bytes(job, &StoreScheduler002));
        Assert.Equal(bytes, Bytes(Read<ST_MIGRATION_JOB_SCHEDULER>(bytes, &StoreScheduler002), &StoreScheduler001));

        ST_FILTER_DATE_RANGE* range = (ST_FILTER_DATE_RANGE*)LowHeap.Alloc((uint)sizeof(ST_FILTER_DATE_RANGE));
        range->FromDate.m_dt = -1.25;
        range->ToDate.m_status = ATL.COleDateTime.DateTimeStatus.@null;
        bytes = Bytes(range, &StoreRange001);
        Assert.Equal(bytes, Bytes(range, &StoreRange002));
        ST_FILTER_DATE_RANGE* back = Read<ST_FILTER_DATE_RANGE>(bytes, &StoreRange002);
        Assert.Equal(-1.25, back->FromDate.m_dt);
        Assert.Equal(ATL.COleDateTime.DateTimeStatus.@null, back->ToDate.m_status);

        ST_O365_TO_O365_MB_NAME* name = Filled<ST_O365_TO_O365_MB_NAME>(7);
        name->pSourceMailBox = (int)(nint)Module1.ConstructMailboxDetail(Filled<ST_O365_MAILBOX_DETAIL>(1));
        name->pTargetMailBox = (int)(nint)Module1.ConstructMailboxDetail(Filled<ST_O365_MAILBOX_DETAIL>(2));
        bytes = Bytes(name, &StoreName001);
        Assert.Equal(bytes, Bytes(name, &StoreName002));
        Assert.Equal(Bytes((ST_O365_MAILBOX_DETAIL*)(nint)name->pTargetMailBox, &Module1.Store), bytes.Skip(bytes.Length - Bytes((ST_O365_MAILBOX_DETAIL*)(nint)name->pTargetMailBox, &Module1.Store).Length).ToArray());
    }

    private static void StoreScheduler001(ST_MIGRATION_JOB_SCHEDULER* d, CArchive* ar) => Module1.Serialize(d, ar);
    private static void StoreScheduler002(ST_MIGRATION_JOB_SCHEDULER* d, CArchive* ar) => Module1.SerializeJobScheduler(d, ar);
    private static void StoreRange001(ST_FILTER_DATE_RANGE* d, CArchive* ar) => Module1.Serialize(d, ar);
    private static void StoreRange002(ST_FILTER_DATE_RANGE* d, CArchive* ar) => Module1.SerializeDateRange(d, ar);
    private static void StoreName001(ST_O365_TO_O365_MB_NAME* d, CArchive* ar) => Module1.Serialize(d, ar);
    private static void StoreName002(ST_O365_TO_O365_MB_NAME* d, CArchive* ar) => Module1.SerializeO365MailboxName(d, ar);

    [Fact]
    public void MonthlyDayHalvesAndDateCompares()
    {
        var monthly = (ST_MIGRATION_MONTHLY_JOB_SCHEDULER*)LowHeap.Alloc((uint)sizeof(ST_MIGRATION_MONTHLY_JOB_SCHEDULER));
        monthly->up = 1 << 15;
        monthly->down = 1 << 14;
        Assert.True(Module1.awy(monthly, 16));
        Assert.True(Module1.awy(monthly, 31));
        Assert.False(Module1.awy(monthly, 15));
        Assert.False(Module1.awy(monthly, 17));

        var a = (ATL.COleDateTime*)LowHeap.Alloc(12);
        var b = (ATL.COleDateTime*)LowHeap.Alloc(12);
        a->m_dt = -1.25;
        b->m_dt = -1.5;
        Assert.True(Module1.DateLessThan(a, b));
        Assert.True(Module1.DateGreaterThan(b, a));
        b->m_status = ATL.COleDateTime.DateTimeStatus.invalid;
        Assert.False(Module1.DateLessThan(a, b) || Module1.DateGreaterThan(a, b) || Module1.DateEquals(a, b));
        a->m_status = b->m_status = ATL.COleDateTime.DateTimeStatus.@null;
        Assert.True(Module1.DateEquals(a, b));
        Assert.False(Module1.DateLessThan(a, b));
    }
}
