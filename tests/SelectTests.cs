using Xunit;

public unsafe class SelectTests
{
    [Fact]
    public void TickedRowsSortFirstAndOutOfRangeIsRefused()
    {
        var (rc, output, _) = Run.Program("select", "d@x.com=Dan", "b@x.com=Bob", "c@x.com=Cat", "a@x.com=Ann", "tick", "2", "tick", "4", "sort", "0", "checked");
        Assert.Equal(0, rc);
        Assert.StartsWith("[x] a@x.com  Ann\n[x] b@x.com  Bob\n[ ] c@x.com  Cat\n[ ] d@x.com  Dan\nchecked count: 2\nsome checked", output.Replace("\r", ""));
        Assert.Contains("none checked", Run.Program("select", "a@x.com=Ann").output);
        Assert.Contains("checked count: 2\nsome", Run.Program("select", "a@x.com=Ann", "b@x.com=Bob", "all").output.Replace("\r", ""));
        Assert.Contains("checked count: 0\nnone", Run.Program("select", "a@x.com=Ann", "b@x.com=Bob", "tick", "1", "none").output.Replace("\r", ""));
        Assert.NotEqual(0, Run.Program("select", "a@x.com=Ann", "tick", "2").rc);
    }

    [Fact]
    public void CompareAndToggleRules()
    {
        var grid = (CCheckBoxBCGPGridCtrl*)LowHeap.Alloc((uint)sizeof(CCheckBoxBCGPGridCtrl));
        CBCGPGridRow* a = GridRows.AddRow(grid, "a"), b = GridRows.AddRow(grid, "b");
        Module1.eug(a, 0);
        Module1.eug(b, 1);
        Assert.Equal(-1, Module1.OnCompareItems(grid, a, b, 0));
        grid->m_bSortCheckedFirst = 1;
        Assert.Equal(1, Module1.OnCompareItems(grid, a, b, 0));
        Assert.Equal(-1, Module1.OnCompareItems(grid, b, a, 0));
        Module1.eug(a, 1);
        Assert.Equal(-1, Module1.OnCompareItems(grid, a, b, 0));
        Module1.eug(a, 2);
        Assert.Equal(-1, Module1.OnCompareItems(grid, a, b, 0));
        Module1.ToggleRowCheck(grid, a);
        Assert.Equal(0, Module1.euh(a));
        Assert.Equal(1, grid->m_iCheckedCount);
        Module1.ToggleRowCheck(grid, a);
        Assert.Equal(1, Module1.euh(a));
        Assert.Equal(2, grid->m_iCheckedCount);
    }
}
