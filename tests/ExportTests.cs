using System;
using System.IO;
using System.Threading;
using SignInStandIn;
using Xunit;
using static PartsAgreeTests;

[Collection("SignIn")]
public unsafe class ExportTests : IDisposable
{
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        Module1.g_dwJobRunningStatus = 0;
        Environment.SetEnvironmentVariable(SignIn.Setting, null);
        if (Directory.Exists(m_dir)) Directory.Delete(m_dir, true);
    }

    void Item(string folder, string id, string cls, string subject)
    {
        Directory.CreateDirectory(Path.Combine(m_dir, "mb", "alice@contoso.com", folder));
        File.WriteAllText(Path.Combine(m_dir, "mb", "alice@contoso.com", folder, id + ".json"), "{\"ItemClass\":\"" + cls + "\",\"Subject\":\"" + subject + "\",\"Properties\":[{\"Tag\":\"0x1000\",\"Type\":\"String\",\"Value\":\"body of " + id + "\"}]}");
    }

    (int rc, string output, string error) Export(string mailbox)
    {
        Item("Inbox", "1", "IPM.Note", "In one");
        Item("Inbox", "l1", "IPM.Note", new string('L', 300));
        Item("Inbox", "m1", "IPM.Note", "Hello");
        Item("Inbox", "r1", "IPM.Recall.Request", "Recall: Hello");
        Item("Inbox/Projects", "t1", "IPM.Task", "Plan");
        Item("Notes", "p1", "IPM.Post", "News");
        Item("Notes", "1", "IPM.Post", "Notes one");
        File.WriteAllText(Path.Combine(m_dir, "creds.json"), "[{\"tenant\":\"contoso\",\"client_id\":\"app-1\",\"client_secret\":\"s3cret\"}]");
        Environment.SetEnvironmentVariable(SignIn.Setting, new SignInServer(Path.Combine(m_dir, "creds.json")).Url);
        return Run.Program("export", "--server", new Uri(Path.Combine(m_dir, "mb")).AbsoluteUri, "--tenant", "contoso", "--client-id", "app-1",
            "--secret", "s3cret", "--mailbox", mailbox, "--out", Path.Combine(m_dir, "out"));
    }

    [Fact]
    public void ExportWritesEveryItemButTheSkippedClass()
    {
        var (rc, output, error) = Export("alice@contoso.com");
        Assert.True(rc == 1, error);
        Assert.Contains("Inbox: 2 exported, 1 skipped\n  failed: " + new string('L', 300) + " (", output.Replace("\r", ""));
        Assert.Contains("\n  skipped: Recall: Hello (IPM.Recall.Request)", output.Replace("\r", ""));
        Assert.Contains("Inbox/Projects: 1 exported, 0 skipped", output);
        Assert.Contains("Notes: 2 exported, 0 skipped", output);
        string pst = Path.Combine(m_dir, "out", "alice@contoso.com");
        Assert.Equal(5, Directory.GetFiles(pst, "*.msg", SearchOption.AllDirectories).Length);
        Assert.Equal("body of t1", Aspose.Email.Mapi.MapiMessage.Load(Path.Combine(pst, "Inbox", "Projects", "Plan.msg")).Body);
        Assert.True(File.Exists(Path.Combine(pst, "Inbox", "In one.msg")) && File.Exists(Path.Combine(pst, "Notes", "Notes one.msg")));
    }

    [Fact]
    public void ExportOfAnUnknownMailboxIsAnError()
    {
        var (rc, _, error) = Export("nobody@contoso.com");
        Assert.NotEqual(0, rc);
        Assert.Contains("nobody@contoso.com", error);
    }

    private static void Same<T>(delegate*<T*, CArchive*, void> write003, delegate*<T*, CArchive*, void> write001, delegate*<T*, CArchive*, void> write002, delegate*<T*, CArchive*, void> read003 = null) where T : unmanaged
    {
        T* d = Filled<T>(4);
        byte[] bytes = Bytes(d, write003);
        Assert.Equal(bytes, Bytes(d, write001));
        Assert.Equal(bytes, Bytes(d, write002));
        if (read003 != null) Assert.Equal(bytes, Bytes(Read(bytes, read003), write001));
    }

    private static void RoundTrip<T>(T* d, delegate*<T*, CArchive*, void> write, delegate*<T*, CArchive*, void> read) where T : unmanaged
    {
        byte[] bytes = Bytes(d, write);
        Assert.Equal(bytes, Bytes(Read(bytes, read), write));
    }

    private static void Range003(ST_FILTER_DATE_RANGE* d, CArchive* ar) => Module1.SerializeFilterDateRange(d, ar);
    private static void Range001(ST_FILTER_DATE_RANGE* d, CArchive* ar) => Module1.Serialize(d, ar);
    private static void Range002(ST_FILTER_DATE_RANGE* d, CArchive* ar) => Module1.SerializeDateRange(d, ar);
    private static void Pointers003(int* d, CArchive* ar) => Module1.acl(ar, (ST_O365_PROJECT_DETAILS**)d, 2);
    private static void Pointers001(int* d, CArchive* ar) => Module1.SerializeElements(ar, (ST_O365_PROJECT_DETAILS**)d, 2);
    private static void SendMailbox(ST_SEND_MAILBOX_DETAIL* d, CArchive* ar) => Module1.Serialize(d, ar);
    private static void SendFolder(ST_SEND_FOLDER_DETAIL* d, CArchive* ar) => Module1.Serialize(d, ar);
    private static void SendItem(ST_SEND_FOLDER_ITEM_DETAIL* d, CArchive* ar) => Module1.Serialize(d, ar);

    [Fact]
    public void WritersOf003GiveTheBytesOf001And002()
    {
        Same<ST_O365_PROJECT_DETAILS>(&Module1.WriteProjectDetails, &Module1.Store, &Module1.StoreProjectDetails);
        Same<ST_O365_MAILBOX_DETAIL>(&Module1.WriteMailboxDetail, &Module1.Store, &Module1.StoreMailboxDetail, &Module1.ReadMailboxDetail);
        Same<ST_LIST_O365_PROJECT_DETAILS>(&Module1.WriteProjectListDetail, &Module1.Store, &Module1.StoreProjectListDetail, &Module1.ReadProjectListDetail);
        Same<ST_O365_TO_O365_MIGRATION_JOB>(&Module1.WriteO365MigrationJob, &Module1.Store, &Module1.StoreO365MigrationJob);
        Same<ST_O365_TO_O365_FILTER>(&Module1.WriteO365Filter, &Module1.Store, &Module1.StoreO365Filter);
        Same<ST_MIGRATION_JOB_THREAD_COUNT>(&Module1.WriteThreadCount, &Module1.Store, &Module1.StoreThreadCount, &Module1.ReadThreadCount);
        Same<ST_ONE_DRIVE_MIGRATION_FILTER>(&Module1.WriteOneDriveFilter, &Module1.Store, &Module1.StoreOneDriveFilter);
        ST_FILTER_DATE_RANGE* range = Filled<ST_FILTER_DATE_RANGE>(0);
        range->FromDate.m_dt = -2.75;
        range->ToDate.m_status = ATL.COleDateTime.DateTimeStatus.invalid;
        Same<ST_FILTER_DATE_RANGE>(&Range003, &Range001, &Range002, &Range003);
        int* slots = (int*)LowHeap.Alloc(8);
        slots[0] = 0x10203040;
        slots[1] = 0x50607080;
        Assert.Equal(Bytes(slots, &Pointers001), Bytes(slots, &Pointers003));
        Assert.Equal(8, Bytes(slots, &Pointers003).Length);
    }

    [Fact]
    public void RecordsOnly003HoldsRoundTrip()
    {
        RoundTrip(Filled<ST_FOLDER_DUP_MAP>(1), &Module1.Store, &Module1.Load);
        RoundTrip(Filled<ST_FOLDER_DUP_MAP_LIST>(2), &Module1.Store, &Module1.Load);
        RoundTrip(Filled<ST_SEND_FOLDER_ITEM_DETAIL>(3), &SendItem, &SendItem);
        RoundTrip(Filled<ST_SEND_FOLDER_DETAIL>(4), &SendFolder, &SendFolder);

        ST_SEND_MAILBOX_DETAIL* mailbox = Filled<ST_SEND_MAILBOX_DETAIL>(5);
        for (int f = 0; f < 2; f++)
        {
            ST_SEND_FOLDER_DETAIL* folder = Filled<ST_SEND_FOLDER_DETAIL>(10 + f);
            for (int i = 0; i < f + 1; i++) Module1.ListAddTail(&folder->lstItems, (int)(nint)Filled<ST_SEND_FOLDER_ITEM_DETAIL>(20 + i));
            Module1.ListAddTail(&mailbox->lstFolders, (int)(nint)folder);
        }
        byte[] bytes = Bytes(mailbox, &SendMailbox);
        ST_SEND_MAILBOX_DETAIL* back = Read<ST_SEND_MAILBOX_DETAIL>(bytes, &SendMailbox);
        Assert.Equal(bytes, Bytes(back, &SendMailbox));
        var second = (ST_SEND_FOLDER_DETAIL*)(nint)((CPtrList.CNode*)(nint)back->lstFolders.m_pNodeTail)->data;
        Assert.Equal(2, second->lstItems.m_nCount);
        Assert.Equal(11 * 1000 + 32, second->nExported);
        Assert.Equal("text21@20", CStr.Get(&((ST_SEND_FOLDER_ITEM_DETAIL*)(nint)((CPtrList.CNode*)(nint)second->lstItems.m_pNodeTail)->data)->szHash));
        Module1.Release(back);
        Assert.Equal(0, back->lstFolders.m_nCount);
        Assert.Equal("", CStr.Get(&back->szMailbox));
    }

    [Fact]
    public void DateComparesOf003BeforeTheEpoch()
    {
        var a = (ATL.COleDateTime*)LowHeap.Alloc(12);
        var b = (ATL.COleDateTime*)LowHeap.Alloc(12);
        a->m_dt = -1.25; // 1899-12-29 06:00
        b->m_dt = -1.5;  // 1899-12-29 12:00
        Assert.True(Module1.adz(a, b));
        Assert.False(Module1.aeb(a, b));
        Assert.True(Module1.aeb(b, a));
        b->m_dt = -1.25 - 4e-6;
        Assert.True(Module1.aea(a, b));
        b->m_status = ATL.COleDateTime.DateTimeStatus.invalid;
        Assert.False(Module1.adz(a, b) || Module1.aeb(b, a) || Module1.aea(a, b));
        a->m_status = b->m_status = ATL.COleDateTime.DateTimeStatus.@null;
        Assert.True(Module1.aea(a, b));
    }

    [Fact]
    public void ExportSkipsTheRefusedItemClasses()
    {
        foreach (string refused in new[] { "IPM.AbchPerson", "ipm.calendarsharing", "IPM.ControlFlowMessage", "IPM.File", "IPM.GroupMailbox.JoinRequest", "IPM.Recall.Request", "IPM.TaskRequest.Accept", "REPORT.IPM.Schedule.Meeting.Request.NDR" })
            Assert.False(Module1.IsItemClassExport(null, refused), refused);
        foreach (string taken in new[] { null, "IPM.Note", "IPM.Task", "IPM.Schedule.Meeting.Request", "REPORT.IPM.Note.NDR" })
            Assert.True(Module1.IsItemClassExport(null, taken), taken);
    }

    [Fact]
    public void PauseAndStopAreHonouredFromAnotherThread()
    {
        var dlg = (CDlgThreadExportMailboxInO365*)LowHeap.Alloc((uint)sizeof(CDlgThreadExportMailboxInO365));
        void Later(uint status) => new Thread(() => { Thread.Sleep(300); Module1.g_dwJobRunningStatus = status; }).Start();
        var watch = System.Diagnostics.Stopwatch.StartNew();
        Module1.g_dwJobRunningStatus = 3;
        Later(0);
        Assert.Equal(0, Module1.IsExportStopped(dlg));
        Assert.InRange(watch.ElapsedMilliseconds, 250, 5000);
        Later(1);
        Module1.g_dwJobRunningStatus = 3;
        Assert.Equal(1, Module1.IsExportStopped(dlg));
        Module1.StopExport(dlg);
        Assert.False(Module1.WaitBusyBackOff(dlg, 1000));
        Assert.True(Module1.WaitBusyBackOff(dlg, 0));
        Module1.g_dwJobRunningStatus = 0;
        Later(1);
        watch.Restart();
        Assert.False(Module1.WaitBusyBackOff(dlg, 30000));
        Assert.InRange(watch.ElapsedMilliseconds, 250, 3000);
    }
}
