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
        File.WriteAllBytes(file, new byte[] { 4, 106 });
        var shortRun = Run.Program("show", "ST_JOB_MAILBOXES_REPORT_DETAIL", file);
        Assert.NotEqual(0, shortRun.rc);
        Assert.Contains("too short", shortRun.error);
    }
}
