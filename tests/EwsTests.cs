using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;
using SignInStandIn;
using Xunit;

// Tests that start the sign-in stand-in and point MIGRATOR_SIGNIN_URL at it share this collection.
[Collection("SignIn")]
public unsafe class EwsTests : IDisposable
{
    const string Address = "00062004-0000-0000-C000-000000000046", Task = "00062003-0000-0000-C000-000000000046", Appointment = "00062002-0000-0000-C000-000000000046";
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "ews-" + Guid.NewGuid().ToString("N"));
    readonly string m_mailbox;

    public EwsTests()
    {
        m_mailbox = Path.Combine(m_dir, "mailbox");
        Folder("Inbox", "IPF.Note");
        Folder("Contacts", "IPF.Contact");
        Folder("Tasks", "IPF.Task");
        Folder("Calendar", "IPF.Appointment");
        Item("Inbox", "mail1", "IPM.Note", "Quarterly report", "{\"Tag\":\"0x1000\",\"Type\":\"String\",\"Value\":\"See attached.\"}," +
            "{\"Tag\":\"0x0039\",\"Type\":\"SystemTime\",\"Value\":\"2024-03-01T09:30:00Z\"}", ",\"Attachments\":[{\"Name\":\"r.txt\",\"Content\":\"UTE=\"}]");
        Item("Inbox", "html1", "IPM.Note", "Launch", "{\"Tag\":\"0x1013\",\"Type\":\"String\",\"Value\":\"<p>On <b>Monday</b></p>\"},{\"Tag\":\"0x0017\",\"Type\":\"Integer\",\"Value\":2}");
        Item("Calendar", "appt1", "IPM.Appointment", "Design review", "{\"Set\":\"" + Appointment + "\",\"Id\":\"0x8208\",\"Type\":\"String\",\"Value\":\"Room 4\"}");
        Item("Inbox", "post1", "IPM.Post", "Team news", "{\"Tag\":\"0x1000\",\"Type\":\"String\",\"Value\":\"Posted.\"}");
        Item("Inbox", "note1", "IPM.StickyNote", "Call Bob", "{\"Set\":\"0006200E-0000-0000-C000-000000000046\",\"Id\":\"0x8B00\",\"Type\":\"Integer\",\"Value\":3}");
        Item("Inbox", "journal1", "IPM.Activity", "Phone call", "{\"Set\":\"0006200A-0000-0000-C000-000000000046\",\"Id\":\"0x8707\",\"Type\":\"Integer\",\"Value\":25}");
        Item("Contacts", "contact1", "IPM.Contact", "Bob Jones", "{\"Tag\":\"0x3A06\",\"Type\":\"String\",\"Value\":\"Bob\"},{\"Tag\":\"0x3A1B\",\"Type\":\"String\",\"Value\":\"555 0101\"},{\"Tag\":\"0x3A2F\",\"Type\":\"String\",\"Value\":\"555 0201\"},{\"Set\":\"" + Address + "\",\"Id\":\"0x8083\",\"Type\":\"String\",\"Value\":\"bob@example.com\"}");
        Item("Contacts", "dl1", "IPM.DistList", "Team", "{\"Set\":\"" + Address + "\",\"Id\":\"0x8053\",\"Type\":\"String\",\"Value\":\"Team\"}");
        Item("Contacts", "task1", "IPM.Task", "Send the report", "{\"Set\":\"" + Task + "\",\"Id\":\"0x8102\",\"Type\":\"Double\",\"Value\":0.5}," +
            "{\"Set\":\"" + Task + "\",\"Id\":\"0x8105\",\"Type\":\"SystemTime\",\"Value\":\"2024-03-08T17:00:00Z\"}");
    }

    public void Dispose()
    {
        EvviNor.CDravilixEWSManager.g_dwJobRunningStatus = 0;
        Environment.SetEnvironmentVariable(SignIn.Setting, null);
        Directory.Delete(m_dir, true);
    }

    void Folder(string name, string cls)
    {
        Directory.CreateDirectory(Path.Combine(m_mailbox, name));
        File.WriteAllText(Path.Combine(m_mailbox, name, "folder.json"), "{\"DisplayName\":\"" + name + "\",\"FolderClass\":\"" + cls + "\"}");
    }

    void Item(string folder, string id, string cls, string subject, string props, string more = "") =>
        File.WriteAllText(Path.Combine(m_mailbox, folder, id + ".json"), "{\"ItemClass\":\"" + cls + "\",\"Subject\":\"" + subject + "\",\"Properties\":[" + props + "]" + more + "}");

    SignInServer SignInFor(int expiresIn)
    {
        string creds = Path.Combine(m_dir, "creds.json");
        File.WriteAllText(creds, "[{\"tenant\":\"contoso\",\"client_id\":\"app-1\",\"client_secret\":\"s3cret\",\"expires_in\":" + expiresIn + "}]");
        var server = new SignInServer(creds);
        Environment.SetEnvironmentVariable(SignIn.Setting, server.Url);
        return server;
    }

    static (int, string, string) Run(params string[] args)
    {
        TextWriter o = Console.Out, e = Console.Error;
        StringWriter so = new StringWriter(), se = new StringWriter();
        Console.SetOut(so); Console.SetError(se);
        try { return (EwsCommand.Run(args), so.ToString(), se.ToString()); }
        finally { Console.SetOut(o); Console.SetError(e); }
    }

    [Fact]
    public void EwsCommand_ListsReadsCopiesAndRefusesAWrongSecret()
    {
        using (SignInFor(3600))
        {
            string url = new Uri(m_mailbox).AbsoluteUri;
            var (rc, tree, _) = Run(url, "contoso", "app-1", "s3cret", "user@contoso.com");
            Assert.Equal(0, rc);
            Assert.Contains("Token expires", tree);
            Assert.Contains("Contacts [IPF.Contact] (Contacts)", tree);
            foreach (string line in new[] { "Inbox/mail1  IPM.Note  Quarterly report", "Inbox/post1  IPM.Post", "Inbox/note1  IPM.StickyNote", "Inbox/journal1  IPM.Activity", "Contacts/contact1  IPM.Contact", "Contacts/dl1  IPM.DistList", "Contacts/task1  IPM.Task" })
                Assert.Contains(line, tree);

            var (rcMail, mail, _) = Run(url, "contoso", "app-1", "s3cret", "user@contoso.com", "Inbox/mail1");
            Assert.Equal(0, rcMail);
            Assert.Contains("0x0037 String = Quarterly report", mail);
            Assert.Contains("0x1000 String = See attached.", mail);
            Assert.Contains("attachment r.txt (2 bytes)", mail);
            string contact = Run(url, "contoso", "app-1", "s3cret", "user@contoso.com", "Contacts/contact1").Item2;
            foreach (string line in new[] { "/0x8083 String = bob@example.com", "0x3A1B String = 555 0101", "0x3A2F String = 555 0201" })
                Assert.Contains(line, contact);
            Assert.Contains("/0x8707 Integer32 = 25", Run(url, "contoso", "app-1", "s3cret", "user@contoso.com", "Inbox/journal1").Item2);
            Assert.Contains("/0x8208 String = Room 4", Run(url, "contoso", "app-1", "s3cret", "user@contoso.com", "Calendar/appt1").Item2);
            string html = Run(url, "contoso", "app-1", "s3cret", "user@contoso.com", "Inbox/html1", "--save", Path.Combine(m_dir, "h.msg")).Item2;
            foreach (string line in new[] { "0x0017 Integer32 = 2", "0x1000 String = On Monday", "0x1013 String = <p>On <b>Monday</b></p>" })
                Assert.Contains(line, html);
            Assert.DoesNotMatch("Number|\"Id\": null", File.ReadAllText(Path.Combine(m_dir, "h.msg")));

            var (rcCopy, copy, err) = Run(url, "contoso", "app-1", "s3cret", "user@contoso.com", "Contacts/task1", "Tasks");
            Assert.True(rcCopy == 0, err);
            string newId = copy.Split('\n').First(l => l.StartsWith("Written as ")).Split(' ')[2];
            Assert.True(File.Exists(Path.Combine(m_mailbox, "Tasks", newId + ".json")));
            Assert.Equal(2, copy.Split('\n').Count(l => l.Contains("{" + Task.ToLowerInvariant() + "}/0x8102 Floating64 = 0.5")));

            var (rcBad, bad, badErr) = Run(url, "contoso", "app-1", "wrong", "user@contoso.com");
            Assert.Equal(1, rcBad);
            Assert.Contains("invalid_client: AADSTS7000215", badErr);
            Assert.DoesNotContain("Token expires", bad);
        }
    }

    [Fact]
    public void ExpiredToken_IsRenewedBeforeTheNextRequest()
    {
        using (SignInServer server = SignInFor(2))
        using (var manager = new CDravilixEWSManager())
        {
            manager.SetLoginDetails(new Uri(m_mailbox).AbsoluteUri, "contoso", "app-1", "s3cret", "u", "", 0);
            Assert.True(manager.InitializeExchangeCredentials((ATL.w*)null));
            long expire;
            string first = manager.GetAccessToken(&expire);
            Thread.Sleep(2100);
            Assert.Throws<ServiceRequestException>(() => Microsoft.Exchange.WebServices.Data.Folder.Bind(manager.m_pExchaneService, WellKnownFolderName.Root));
            Assert.True(manager.OpenRootFolder((ATL.w*)null));
            Assert.NotEqual(first, manager.GetAccessToken(&expire));
            Assert.Equal(2, server.Requests);
            Thread.Sleep(2100);
            Assert.NotNull(manager.GetMapiMessageByNotes("Inbox/note1", (ATL.w*)null));
            int backOff;
            Assert.NotNull(manager.GetEmailMessage("Inbox/mail1", &backOff, (ATL.w*)null));
            Assert.Equal(4, server.Requests);
        }
    }

    [Theory]
    [InlineData(0x0037, 0, true)]
    [InlineData(0x0000, 0, false)]
    [InlineData(0x0C1A, 0, false)]
    [InlineData(0x0E04, 0, false)]
    [InlineData(0x0E07, 0, true)]
    [InlineData(0x0E08, 0, false)]
    [InlineData(0x3007, 0, false)]
    [InlineData(0x0E28, 0, false)]
    [InlineData(0x6001, 0, false)]
    [InlineData(0x67F0, 0, true)]
    [InlineData(0x7C00, 0, false)]
    [InlineData(0x8001, 0, false)]
    [InlineData(0x8005, 1, false)]
    [InlineData(0x8501, 1, false)]
    [InlineData(0x8503, 1, true)]
    [InlineData(0xFFFE, 1, true)]
    [InlineData(0x10000, 1, false)]
    public void IsItemPropertiesProcess_SkipsServerKeptRanges(long id, int named, bool process)
    {
        using (var manager = new CDravilixEWSManager())
            Assert.Equal(process, manager.IsItemPropertiesProcess("IPM.Task", id, named));
    }

    [Fact]
    public void TypeMappings_GoBothWays()
    {
        using (var manager = new CDravilixEWSManager())
        {
            foreach (PropertyDataType t in Enum.GetValues(typeof(PropertyDataType)).Cast<PropertyDataType>()
                .Where(t => t != PropertyDataType.Unspecified && t != PropertyDataType.String8 && t != PropertyDataType.MultipleString8))
                Assert.Equal(t, manager.GetMapiPropertyDataType(manager.GetEWsPropertyDataType((int)t)));
            Assert.Equal(MapiPropertyType.String, manager.GetEWsPropertyDataType(0x1E));
            Assert.Equal(MapiPropertyType.StringArray, manager.GetEWsPropertyDataType(0x101E));
            Assert.Equal(PropertyDataType.Unspecified, manager.GetMapiPropertyDataType(MapiPropertyType.ObjectArray));
        }
    }

    [Theory]
    [InlineData(-2, FileAsMapping.None)]
    [InlineData(0, FileAsMapping.Empty)]
    [InlineData(0x8017, FileAsMapping.LastCommaFirst)]
    [InlineData(0x8020, FileAsMapping.None)]
    [InlineData(0x8037, FileAsMapping.FirstSpaceLast)]
    [InlineData(0x8038, FileAsMapping.LastFirstMiddleSuffix)]
    public void GetFileAsMappingValue_MapsOutlooksFileAsIds(int mapi, FileAsMapping ews)
    {
        using (var manager = new CDravilixEWSManager())
            Assert.Equal(ews, manager.GetFileAsMappingValue(mapi));
    }

    [Theory]
    [InlineData(1, PhysicalAddressIndex.Home)]
    [InlineData(2, PhysicalAddressIndex.Business)]
    [InlineData(3, PhysicalAddressIndex.Other)]
    public void GetPhysicalAddressIndex_FollowsPostalAddressId(int mapi, PhysicalAddressIndex ews)
    {
        using (var manager = new CDravilixEWSManager())
            Assert.Equal(ews, manager.GetPhysicalAddressIndex(mapi));
    }

    [Fact]
    public void GetMultiValueArray_ReadsIntegerStringAndBinaryArrays()
    {
        using (var manager = new CDravilixEWSManager())
        {
            Assert.Equal(new[] { 1, -2, 0x01020304 }, (int[])manager.GetMultiValueArray(new MapiProperty(0x80011003, new[] { 1, -2, 0x01020304 })));
            Assert.Equal(new[] { "a", "bc" }, (string[])manager.GetMultiValueArray(new MapiProperty(0x8002101F, new[] { "a", "bc" })));
            var bytes = (byte[][])manager.GetMultiValueArray(new MapiProperty(0x80031102, new[] { new byte[] { 1, 2 }, new byte[] { 3 } }));
            Assert.Equal(new byte[] { 3 }, bytes[1]);
            Assert.Null(manager.GetMultiValueArray(new MapiProperty(0x0037001F, "single")));
        }
    }

    [Fact]
    public void BackOffAndRetry_StopWhenTheJobStops()
    {
        using (var manager = new CDravilixEWSManager())
        {
            manager.m_iServerSleepTime = 30000;
            EvviNor.CDravilixEWSManager.g_dwJobRunningStatus = 1;
            Assert.False(manager.RetrySleepTime());
            Assert.False(manager.EWSBusyBackOfMiliSecond(30000));

            EvviNor.CDravilixEWSManager.g_dwJobRunningStatus = 0;
            new Thread(() => { Thread.Sleep(700); EvviNor.CDravilixEWSManager.g_dwJobRunningStatus = 1; }).Start();
            Stopwatch watch = Stopwatch.StartNew();
            Assert.False(manager.RetrySleepTime());
            Assert.True(watch.ElapsedMilliseconds < 5000);

            EvviNor.CDravilixEWSManager.g_dwJobRunningStatus = 0;
            int iSeenBackOf = 0; // what the other threads' WaitBusyBackOfMiliSecond sees during the back-off
            new Thread(() => { Thread.Sleep(700); iSeenBackOf = manager.m_iBackOfMiliSecond; EvviNor.CDravilixEWSManager.g_dwJobRunningStatus = 1; }).Start();
            watch.Restart();
            Assert.False(manager.EWSBusyBackOfMiliSecond(30000));
            Assert.True(watch.ElapsedMilliseconds < 5000);
            Assert.Equal(30000, iSeenBackOf);
            Assert.Equal(0, manager.m_iBackOfMiliSecond);
        }
    }
}
