using System.Linq;
using Xunit;

public class DialogTests
{
    private static string Dialog(params string[] args)
    {
        var (rc, output, error) = Run.Program(new[] { "dialog" }.Concat(args).ToArray());
        Assert.True(rc == 0, error);
        return output;
    }

    [Fact]
    public void ControlValuesReachTheFieldsThroughTheDataExchangeOnOk()
    {
        Assert.Contains("field m_strMailbox \"user@contoso.com\"", Dialog("CDlgAddMailboxManualy", "1091=user@contoso.com", "OnBnClickedOk"));
        Assert.Contains("field m_strMailbox \"\"", Dialog("CDlgAddMailboxManualy", "OnBnClickedOk"));
        string selection = Dialog("CDefultMailboxSelection", "1098.check=0", "1099.check=1", "ShowControlBarCBPCGtrl");
        Assert.Contains("field m_iMailboxSelection 1", selection);
        Assert.Contains("ended 1", selection);
        string cancelled = Dialog("CDlgDravilixExchangeMigratorJobEditSettings", "2007=changed", "ShowControlBarTab");
        Assert.Contains("field m_strText2007 \"\"", cancelled);
        Assert.Contains("ended 2", cancelled);
        string badNumber = Dialog("CDlgDravilixExchangeMigratorJobEditSettings", "1103=", "OnAutoDelay");
        Assert.Contains("message box: control 1103: please enter an integer", badNumber);
        Assert.Contains("field m_bModified 1", badNumber);
        string filter = Dialog("CDlgDravilixExchangeMigratorEditFilter", "1020=2024-01-02 00:00:00", "1021=2024-03-04 10:30:00", "OnOK");
        Assert.Contains("field m_dtFrom 2024-01-02 00:00:00", filter);
        Assert.Contains("field m_dtTo 2024-03-04 10:30:00", filter);
        Assert.Contains("ended 1", filter);
    }

    [Theory]
    [InlineData("CDlgDravilixExchangeMigratorEditFilter", "OnSenderNameCheck", "1020 1021 1022 1014 1023")]
    [InlineData("CDlgDravilixExchangeMigratorEditFilter", "OnSubjectCheck", "1026 1015 1027 1024 1030")]
    [InlineData("CDlgDravilixEditOneDriveFilter", "OnSenderNameCheck", "1020 1021 1022 1014 1023 1084")]
    [InlineData("CDlgDravilixEditOneDriveFilter", "OnFilterSenderMail", "1027 1030")]
    [InlineData("CDlgDravilixEditOneDriveFilter", "OnSubjectCheck", "1031 1033")]
    [InlineData("CDlgDravilixEditOneDriveFilter", "OnMultiDataCheck", "1111 1104")]
    public void ACheckDisablesItsControlsOnTheSecondClickAndEnablesThemOnTheThird(string dialog, string handler, string ids)
    {
        string twice = Dialog(dialog, handler, handler), thrice = Dialog(dialog, handler, handler, handler);
        foreach (string id in ids.Split(' '))
        {
            Assert.Contains("control " + id + " disabled", twice);
            Assert.Contains("control " + id + " enabled", thrice);
        }
    }

    [Theory]
    [InlineData("CDlgDravilixExchangeMigratorJobEditSettings")]
    [InlineData("CDlgDravilixEditOneDriveSetting")]
    public void AutomaticDelayEnablesTheDelayControlAndManualDisablesIt(string dialog)
    {
        string auto = Dialog(dialog, "OnManualDelay", "OnAutoDelay");
        Assert.Contains("control 1049 enabled", auto);
        Assert.Contains("field m_bModified 1", auto);
        Assert.Contains("control 1049 disabled", Dialog(dialog, "OnAutoDelay", "OnManualDelay"));
    }

    [Theory]
    [InlineData("CDlgDravilixExchangeMigratorEditFilter", "OnDeleteCheck", 1023, 0)]
    [InlineData("CDlgDravilixExchangeMigratorEditFilter", "OnFolderCheck", 1030, 0)]
    [InlineData("CDlgDravilixEditOneDriveFilter", "OnDeleteCheck", 1023, 0)]
    [InlineData("CDlgDravilixEditOneDriveFilter", "OnMultiDataCheck", 1084, 1)]
    public void AFlagCheckSelectsItsComboEntry(string dialog, string member, int combo, int selectionWhenSet)
    {
        Assert.Contains("control " + combo + " enabled sel " + selectionWhenSet, Dialog(dialog, member + ":1"));
        Assert.Contains("control " + combo + " enabled sel " + (1 - selectionWhenSet), Dialog(dialog, member + ":0"));
    }

    [Theory]
    [InlineData("CDlgOpenCreateEditO365Project")]
    [InlineData("CDlgOpenJobScheduler")]
    public void WindowPosChangedClearsTheShowWindowBit(string dialog) =>
        Assert.Contains("OnWindowPosChanged flags 3", Dialog(dialog, "OnWindowPosChanged:67"));

    [Fact]
    public void AnUnknownClassOrHandlerIsAnError()
    {
        foreach (string[] args in new[] { new[] { "dialog", "CNoSuchDialog" }, new[] { "dialog", "CAboutDlg", "OnNoSuchHandler" } })
        {
            var (rc, _, error) = Run.Program(args);
            Assert.NotEqual(0, rc);
            Assert.NotEmpty(error);
        }
    }
}
