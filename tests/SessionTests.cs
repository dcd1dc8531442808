using System;
using System.IO;
using System.Linq;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Mapi;
using SignInStandIn;
using Xunit;

// Issue 5: the Aspose mail session over a mailbox folder, signed in at the sign-in stand-in.
[Collection("Console and sign-in setting")]
public unsafe class SessionTests : IDisposable
{
    const string Sep = "<<DravilixTagX12>>";
    static readonly Guid PsetidAddress = new Guid("00062004-0000-0000-C000-000000000046"), PsetidAppointment = new Guid("00062002-0000-0000-C000-000000000046");
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "session-" + Guid.NewGuid().ToString("N"));
    readonly string m_mbx;
    readonly SignInServer m_signIn;

    public SessionTests()
    {
        m_mbx = Path.Combine(m_dir, "mbx");
        Directory.CreateDirectory(Path.Combine(m_mbx, "Inbox"));
        File.WriteAllText(Path.Combine(m_mbx, "Inbox", "folder.json"), "{\"DisplayName\":\"Inbox\",\"FolderClass\":\"IPF.Note\",\"WellKnownName\":\"inbox\"}");
        Directory.CreateDirectory(Path.Combine(m_mbx, "Public"));
        File.WriteAllText(Path.Combine(m_mbx, "Public", "folder.json"), "{\"DisplayName\":\"Public\",\"WellKnownName\":\"publicfoldersroot\"}");
        File.WriteAllText(Path.Combine(m_dir, "creds.json"), "[{\"tenant\":\"contoso\",\"client_id\":\"app\",\"client_secret\":\"s3cret\"},{\"tenant\":\"contoso\",\"client_id\":\"short\",\"client_secret\":\"s3cret\",\"expires_in\":0},{\"tenant\":\"contoso\",\"client_id\":\"desk\",\"username\":\"ada@contoso.com\",\"password\":\"Pa55\"}]");
        m_signIn = new SignInServer(Path.Combine(m_dir, "creds.json"));
        Environment.SetEnvironmentVariable(SignIn.Setting, m_signIn.Url);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable(SignIn.Setting, null);
        m_signIn.Dispose();
        Directory.Delete(m_dir, true);
    }

    (int, string, string) Run(params string[] args)
    {
        TextWriter o = Console.Out, e = Console.Error;
        var so = new StringWriter();
        var se = new StringWriter();
        Console.SetOut(so);
        Console.SetError(se);
        try { return (SessionCommand.Run(new[] { "--server", new Uri(m_mbx).AbsoluteUri, "--tenant", "contoso", "--client-id", "app", "--mailbox", "ada@contoso.com" }.Concat(args).ToArray()), so.ToString(), se.ToString()); }
        finally { Console.SetOut(o); Console.SetError(e); }
    }

    CAsposeEmailOffice365Manager Open()
    {
        var m = new CAsposeEmailOffice365Manager();
        string err = "";
        Assert.True(m.OpenSession(new Uri(m_mbx).AbsoluteUri, "contoso", "app", "s3cret", "ada@contoso.com", ref err), err);
        return m;
    }

    [Fact]
    public void SessionJob_CreatesPathOnce_AddsContactAndCalendar_FetchesThemBack()
    {
        var contact = new MapiMessage { MessageClass = "IPM.Contact", Subject = "Ada Lovelace" };
        contact.Properties.SetNamed(PsetidAddress, 0x8083, null, PropertyDataType.String, "ada@example.com");
        contact.Save(Path.Combine(m_dir, "contact.json"));
        var meeting = new MapiMessage { MessageClass = "IPM.Appointment", Subject = "Engine review" };
        meeting.Properties.SetNamed(PsetidAppointment, 0x820D, null, PropertyDataType.Time, new DateTime(2024, 5, 2, 9, 0, 0, DateTimeKind.Utc));
        meeting.Save(Path.Combine(m_dir, "meeting.json"));
        string path = "Projects" + Sep + "People" + Sep + "Reviews", classes = "IPF.Note" + Sep + "IPF.Contact" + Sep + "IPF.Appointment";

        var (rc, output, error) = Run("--secret", "s3cret", "--folder", path, "--class", classes, "--add", Path.Combine(m_dir, "contact.json"), "--add", Path.Combine(m_dir, "meeting.json"));
        Assert.True(rc == 0, error);
        Assert.Contains("folder: Root > Projects (IPF.Note) > People (IPF.Contact) > Reviews (IPF.Appointment)", output);
        Assert.Contains("IPM.Contact \"Ada Lovelace\"", output);
        Assert.Contains("/0x8083 String = ada@example.com", output);
        Assert.Contains("/0x820D Time = 2024-05-02T09:00:00.0000000Z", output);

        (rc, output, error) = Run("--secret", "s3cret", "--folder", path, "--class", classes);
        Assert.True(rc == 0, error);
        Assert.Single(Directory.GetDirectories(m_mbx, "Projects*"));
        Assert.Single(Directory.GetDirectories(Path.Combine(m_mbx, "Projects"), "People*"));
        Assert.Equal(2, Directory.GetFiles(Path.Combine(m_mbx, "Projects", "People", "Reviews"), "*.json").Length - 1);

        (rc, output, error) = Run("--secret", "s3cret", "--public", "--folder", "Shared" + Sep + "Team", "--class", "IPM.Note" + Sep + "IPM.Contact");
        Assert.True(rc == 0, error);
        Assert.Contains("folder: Root > Public > Shared (IPF.Note) > Team (IPF.Contact)", output);

        Assert.Equal(2, Run("--secret", "s3cret", "--folder", "Loose" + Sep + "Ends", "--class", "IPF.Note" + Sep + "IPF.Note" + Sep + "IPF.Note").Item1);

        // Levels past the last class (or with none given) take that class, on both paths (the walk once never ended).
        var deeper = new string[3];
        var walk = new System.Threading.Thread(() => {
            deeper[0] = Run("--secret", "s3cret", "--folder", "Loose" + Sep + "Ends").Item2;
            deeper[1] = Run("--secret", "s3cret", "--folder", "Deep" + Sep + "Ends" + Sep + "Tail", "--class", "IPF.Note").Item2;
            deeper[2] = Run("--secret", "s3cret", "--public", "--folder", "Shared" + Sep + "Team" + Sep + "Leads", "--class", "IPM.Note" + Sep + "IPM.Contact").Item2; }) { IsBackground = true };
        walk.Start();
        Assert.True(walk.Join(30000), "a path deeper than its classes never ends");
        Assert.Contains("folder: Root > Loose () > Ends ()", deeper[0]);
        Assert.Contains("folder: Root > Deep (IPF.Note) > Ends (IPF.Note) > Tail (IPF.Note)", deeper[1]);
        Assert.Contains("folder: Root > Public > Shared (IPF.Note) > Team (IPF.Contact) > Leads (IPF.Contact)", deeper[2]);
    }

    [Fact]
    public void TokenCacheSession_OpensTheTokenUsersMailbox()
    {
        Directory.CreateDirectory(Path.Combine(m_mbx, "ada@contoso.com", "Notes"));
        File.WriteAllText(Path.Combine(m_mbx, "ada@contoso.com", "Notes", "n1.json"), "{\"ItemClass\":\"IPM.StickyNote\",\"Subject\":\"Call Bob\"}");
        string cache = Path.Combine(m_dir, "ada.cache");
        Microsoft.Identity.Client.IPublicClientApplication app = Microsoft.Identity.Client.PublicClientApplicationBuilder.Create("desk")
            .WithAuthority(MsalRedirect.RealAuthority + "/contoso").WithHttpClientFactory(new MsalRedirect()).Build();
        app.UserTokenCache.SetAfterAccess(a => File.WriteAllBytes(cache, a.TokenCache.SerializeMsalV3()));
        app.AcquireTokenByUsernamePassword(new[] { "https://outlook.office365.com/EWS.AccessAsUser.All" }, "ada@contoso.com", "Pa55").ExecuteAsync().Wait();

        var (rc, output, error) = Run("--client-id", "desk", "--token-cache", cache, "--folder", "Notes");
        Assert.True(rc == 0, error);
        Assert.Contains("message Notes/n1: IPM.StickyNote \"Call Bob\"", output);
        Assert.False(Directory.Exists(Path.Combine(m_mbx, "Notes")));
    }

    [Fact]
    public void WrongSecret_IsRefusedWithTheSignInError()
    {
        var (rc, output, error) = Run("--secret", "wrong", "--folder", "Inbox");
        Assert.Equal(1, rc);
        Assert.Contains("invalid_client: AADSTS7000215", error);
        Assert.DoesNotContain("folder:", output);
    }

    [Theory]
    [InlineData("A", "IPF.Note", "A", "IPF.Note")]
    [InlineData("A" + Sep + "B" + Sep + "C", "IPF.Note" + Sep + "IPF.Contact" + Sep + "IPF.Task", "A/B/C", "IPF.Task")]
    [InlineData("A" + Sep + "B" + Sep, "IPF.Note" + Sep + "IPF.Contact" + Sep, "A/B", "IPF.Contact")]
    [InlineData(Sep + "A", Sep + "IPF.Note", "A", "IPF.Note")]
    public void GetFolderHandele_SplitsLevelsAndClasses(string path, string classes, string dirs, string leafClass)
    {
        using (CAsposeEmailOffice365Manager m = Open())
        {
            string err = "";
            Assert.True(m.GetFolderHandele(path, classes, ref err), err);
            Assert.True(Directory.Exists(Path.Combine(m_mbx, dirs)));
            Assert.Equal(Path.GetFileName(dirs), m.m_CurrentExchangeFolderInfo.DisplayName);
            Assert.Equal(leafClass, m.m_CurrentExchangeFolderInfo.ContainerClass);
        }
    }

    [Fact]
    public void GetFolderHandele_WithoutARootFails()
    {
        string err = "";
        Assert.False(new CAsposeEmailOffice365Manager().GetFolderHandele("A", "IPF.Note", ref err));
        Assert.False(Directory.Exists(Path.Combine(m_mbx, "A")));
    }

    [Fact]
    public void Fetch_FallsBackFromItemsToMapiMessagesToMailMessages()
    {
        string inbox = Path.Combine(m_mbx, "Inbox");
        File.WriteAllText(Path.Combine(inbox, "c.json"), "{\"ItemClass\":\"IPM.Contact\",\"Subject\":\"Contact\"}");
        File.WriteAllText(Path.Combine(inbox, "m.json"), "{\"ItemClass\":\"IPM.Note\",\"Subject\":\"Mail\",\"Properties\":[{\"Tag\":\"0x3A06\",\"Type\":\"String\",\"Value\":\"kept\"}]}");
        File.WriteAllText(Path.Combine(inbox, "d.json"), "{\"ItemClass\":\"IPM.Note\",\"Subject\":\"Damaged\",\"Properties\":[{\"Tag\":\"0x1000\",\"Type\":\"String\",\"Value\":\"body\"},{\"Tag\":\"0x3009\",\"Type\":\"Binary\",\"Value\":\"*\"}]}");
        var err = (ATL.CString*)LowHeap.Alloc(4);
        using (CAsposeEmailOffice365Manager m = Open())
        {
            string e = "";
            Assert.True(m.GetFolderHandele("Inbox", "IPF.Note", ref e));
            ExchangeMessageInfo Info(string id) => m.m_pIEWSClient.ListMessages(m.m_CurrentExchangeFolderInfo.Uri).Single(i => i.UniqueUri == id);

            Assert.Equal("Contact", m.GetMapiMessageUsingFetchItems(Info("Inbox/c"), err).Subject);

            Assert.Null(m.GetMapiMessageUsingFetchItems(Info("Inbox/m"), err));
            Assert.Equal("kept", m.GetMAPIMailMessageFromExchangeMessageInfo(Info("Inbox/m"), err).Properties.Find(0x3A06).GetString());

            Assert.Null(m.GetMapiMessageUsingFetchMapiMessages(Info("Inbox/d"), err));
            Assert.NotEqual("", CStr.Get(err));
            Assert.Null(m.GetNoneMailMessageFromExchangeMessageInfo(Info("Inbox/d"), err));
            MapiMessage d = m.GetMAPIMailMessageFromExchangeMessageInfo(Info("Inbox/d"), err);
            Assert.Equal("body", d.Body);
            Assert.Null(d.Properties.Find(0x3009));
        }
        CStr.Free(err);
        LowHeap.Free(err);
    }

    [Fact]
    public void RopcProvider_KeepsItsTokenUntilAskedOrExpired()
    {
        var p = new AzureROPCTokenProvider("outlook.office365.com", "contoso", "app", "s3cret");
        Aspose.Email.Clients.OAuthToken first = p.GetAccessToken();
        Assert.Same(first, p.GetAccessToken());
        Assert.Equal(1, m_signIn.Requests);
        Assert.NotSame(first, p.GetAccessToken(true));
        Assert.Equal(2, m_signIn.Requests);

        var expiring = new AzureROPCTokenProvider("outlook.office365.com", "contoso", "short", "s3cret");
        Assert.NotSame(expiring.GetAccessToken(), expiring.GetAccessToken());
        Assert.Equal(4, m_signIn.Requests);
    }
}
