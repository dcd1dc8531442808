// The `select` command: the check-box grid where a user ticks the mailboxes to migrate, filled
// with one row per mailbox and driven through the control's own handlers.
using System;
using System.Collections.Generic;
using System.Globalization;

internal static unsafe class SelectCommand
{
    /// <summary>select ADDRESS=NAME ... [tick N | all | none | sort COLUMN [checked]] ...</summary>
    internal static int Run(string[] args)
    {
        CCheckBoxBCGPGridCtrl* grid = (CCheckBoxBCGPGridCtrl*)Module1.@new((uint)sizeof(CCheckBoxBCGPGridCtrl));
        int i = 0;
        for (; i < args.Length && args[i].Contains("="); i++)
        {
            string[] mailbox = args[i].Split(new[] { '=' }, 2);
            GridRows.AddRow(grid, mailbox[0], mailbox[1]);
        }
        int rows = Module1.etn((CBCGPGridCtrl*)grid, 0);
        while (i < args.Length)
        {
            switch (args[i++])
            {
                case "tick":
                    int n = i < args.Length && int.TryParse(args[i++], NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
                    if (n < 1 || n > rows) throw new ArgumentException("no row " + args[i - 1] + " in a grid of " + rows + " rows");
                    Module1.ToggleRowCheck(grid, Module1.etm((CBCGPGridCtrl*)grid, n - 1));
                    break;
                case "all":
                    Module1.SetAllRowsCheck(grid, 1);
                    break;
                case "none":
                    Module1.SetAllRowsCheck(grid, 0);
                    break;
                case "sort":
                    if (i >= args.Length || !int.TryParse(args[i++], NumberStyles.Integer, CultureInfo.InvariantCulture, out int column) || column < 0 || column > 1)
                        throw new ArgumentException("sort takes a column, 0 (address) or 1 (name)");
                    grid->m_bSortCheckedFirst = (byte)(i < args.Length && args[i] == "checked" ? 1 : 0);
                    if (grid->m_bSortCheckedFirst != 0) i++;
                    GridRows.Sort(grid, (a, b) => Module1.OnCompareItems(grid, (CBCGPGridRow*)a, (CBCGPGridRow*)b, column));
                    break;
                default:
                    throw new ArgumentException("unknown action '" + args[i - 1] + "': tick N, all, none, sort COLUMN [checked]");
            }
        }
        for (int r = 0; r < rows; r++)
        {
            CBCGPGridRow* row = Module1.etm((CBCGPGridCtrl*)grid, r);
            Console.WriteLine((Module1.euh(row) == 1 ? "[x] " : "[ ] ") + GridRows.Text(row, 0) + "  " + GridRows.Text(row, 1));
        }
        Console.WriteLine("checked count: " + Module1.CountCheckedRows(grid));
        Console.WriteLine(Module1.HasCheckedItem(grid) ? "some checked" : "none checked");
        return 0;
    }
}
