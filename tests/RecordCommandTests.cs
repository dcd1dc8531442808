using System.IO;
using Xunit;

public class RecordCommandTests
{
    [Fact]
    public void StoreWritesThroughTheRecordsSerializerAndRefusesUnknownFields()
    {
        string file = Run.TempFile();
        Assert.Equal(0, Run.Program("store", "ST_MIGRATION_JOB_THREAD_COUNT", file, "iThread1Count=0", "iThread2Count=12", "str16=x").rc);
        Assert.True(new FileInfo(file).Length > 16);
        var bad = Run.Program("store", "ST_MIGRATION_JOB_THREAD_COUNT", file + "b", "iThread3Count=1");
        Assert.NotEqual(0, bad.rc);
        Assert.Contains("iThread3Count", bad.error);
        Assert.False(File.Exists(file + "b") || File.Exists(file + "b.tmp"));
        Assert.NotEqual(0, Run.Program("store", "ST_MIGRATION_JOB_THREAD_COUNT", file + "b", "iThread1Count=x").rc);
        Directory.CreateDirectory(file + "d");
        Assert.NotEqual(0, Run.Program("store", "ST_MIGRATION_JOB_THREAD_COUNT", file + "d", "iThread1Count=1").rc);
        Assert.Empty(Directory.GetFileSystemEntries(file + "d"));
    }

    [Fact]
    public void ShowPrintsWhatStoreWroteWithChildren()
    {
        string file = Run.TempFile();
        Assert.Equal(0, Run.Program("store", "ST_JOB_MAILBOXES_REPORT_DETAIL", file, "strJobName=job1", "+", "str24=a@x.com", "+", "str24=b@x.com", "d48=1.5").rc);
        var (rc, output, _) = Run.Program("show", "ST_JOB_MAILBOXES_REPORT_DETAIL", file);
        Assert.Equal(0, rc);
        Assert.Contains("strJobName = job1", output);
        Assert.Contains("+ 2 ST_MAILBOX_REPORT_DETAIL", output);
        Assert.Contains("  str24 = b@x.com", output);
        Assert.Contains("  d48 = 1.5", output);
        Assert.Equal(0, Run.Program("store", "ST_O365_TO_O365_MB_NAME", file, "strMailBoxName=alice", "source.strMailBox=a@src.com", "target.strDisplayName=AliceT", "target.strMailBox=a@dst.com", "target.strArchiveDisplayName=5", "target.archiveSize=7").rc);
        output = Run.Program("show", "ST_O365_TO_O365_MB_NAME", file).output;
        foreach (string line in new[] { "strMailBoxName = alice", "source.strMailBox = a@src.com", "target.strDisplayName = AliceT", "target.strMailBox = a@dst.com", "target.strArchiveDisplayName = 5", "target.archiveSize = 7" }) Assert.Contains(line, output);
        Assert.Equal(0, Run.Program("store", "ST_SEND_MAILBOX_DETAIL", file, "szMailbox=a@x.com", "+", "szFolderPath=Inbox", "nExported=2", "++", "szSubject=a", "++", "szSubject=b", "nItemSize=9", "+", "szFolderPath=Sent").rc);
        output = Run.Program("show", "ST_SEND_MAILBOX_DETAIL", file).output.Replace("\r", "");
        Assert.Contains("+ 1 ST_SEND_FOLDER_DETAIL\n  szFolderPath = Inbox\n  nExported = 2\n", output);
        Assert.Contains("  + 2 ST_SEND_FOLDER_ITEM_DETAIL\n    szSubject = b\n", output);
        Assert.Contains("    nItemSize = 9\n+ 2 ST_SEND_FOLDER_DETAIL\n  szFolderPath = Sent", output);
        Assert.Equal(0, Run.Program("store", "ST_FOLDER_DUP_MAP", file, "unMissingParentFolderCount=3").rc);
        Assert.Contains("unMissingParentFolderCount = 3", Run.Program("show", "ST_FOLDER_DUP_MAP", file).output);
        File.WriteAllBytes(file, new byte[] { 4, 106 });
        var shortRun = Run.Program("show", "ST_JOB_MAILBOXES_REPORT_DETAIL", file);
        Assert.NotEqual(0, shortRun.rc);
        Assert.Contains("too short", shortRun.error);
    }
}
