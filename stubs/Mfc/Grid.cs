// Stand-in for the BCGSoft grid (CBCGPGridCtrl, CBCGPGridRow, CBCGPGridRange): the grid holds its
// rows, each a native record with a check state and column texts, and its selected rows; sorting
// goes through the control's own compare function.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CBCGPGridCtrl { public int vfptr, m_hWnd; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CBCGPGridRow { public int vfptr, m_nCheckState, m_hTexts, m_nIdRow; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CBCGPGridItem { public int m_pGridRow, m_iColumn; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CBCGPGridRange { public int m_nTopRow, m_nLeftColumn, m_nBottomRow, m_nRightColumn; }

internal static unsafe class GridRows
{
    internal sealed class State { internal readonly List<IntPtr> Rows = new List<IntPtr>(); internal readonly HashSet<IntPtr> Selected = new HashSet<IntPtr>(); }
    private static readonly Dictionary<IntPtr, State> Grids = new Dictionary<IntPtr, State>();

    internal static State Of(void* grid)
    {
        lock (Grids)
        {
            if (!Grids.TryGetValue((IntPtr)grid, out State s)) Grids[(IntPtr)grid] = s = new State();
            return s;
        }
    }

    /// <summary>CBCGPGridCtrl::AddRow with the given column texts; the new row is unchecked.</summary>
    internal static CBCGPGridRow* AddRow(void* grid, params string[] texts)
    {
        State s = Of(grid);
        CBCGPGridRow* row = (CBCGPGridRow*)LowHeap.Alloc((uint)sizeof(CBCGPGridRow));
        row->m_hTexts = (int)(nint)GCHandle.ToIntPtr(GCHandle.Alloc(texts));
        row->m_nIdRow = s.Rows.Count;
        s.Rows.Add((IntPtr)row);
        return row;
    }

    internal static string Text(CBCGPGridRow* row, int column)
    {
        string[] texts = (string[])GCHandle.FromIntPtr((IntPtr)row->m_hTexts).Target;
        return column >= 0 && column < texts.Length ? texts[column] : "";
    }

    /// <summary>Sorts the rows with a compare of the control, as the grid's Sort does.</summary>
    internal static void Sort(void* grid, Func<IntPtr, IntPtr, int> compare)
    {
        State s = Of(grid);
        List<IntPtr> sorted = new List<IntPtr>(s.Rows);
        // A stable merge sort, so rows the compare calls equal keep their order.
        for (int width = 1; width < sorted.Count; width *= 2)
            for (int lo = 0; lo < sorted.Count - width; lo += 2 * width)
            {
                List<IntPtr> merged = new List<IntPtr>();
                int i = lo, mid = lo + width, j = mid, hi = Math.Min(lo + 2 * width, sorted.Count);
                while (i < mid || j < hi) merged.Add(j >= hi || (i < mid && compare(sorted[i], sorted[j]) <= 0) ? sorted[i++] : sorted[j++]);
                for (int k = 0; k < merged.Count; k++) sorted[lo + k] = merged[k];
            }
        s.Rows.Clear();
        s.Rows.AddRange(sorted);
    }
}

internal partial class Module1
{
    /// <summary>CBCGPGridCtrl::GetRow.</summary>
    internal static unsafe CBCGPGridRow* etm(CBCGPGridCtrl* pThis, int nPos)
    {
        var rows = GridRows.Of(pThis).Rows;
        return nPos >= 0 && nPos < rows.Count ? (CBCGPGridRow*)rows[nPos] : null;
    }

    /// <summary>CBCGPGridCtrl::GetRowCount.</summary>
    internal static unsafe int etn(CBCGPGridCtrl* pThis, int bIncludeAllRows) => GridRows.Of(pThis).Rows.Count;

    /// <summary>CBCGPGridCtrl::SetCurSel: selects (or clears) the rows of the range.</summary>
    internal static unsafe void euc(CBCGPGridCtrl* pThis, CBCGPGridRange* range, int bSelect)
    {
        var s = GridRows.Of(pThis);
        for (int i = Math.Max(range->m_nTopRow, 0); i <= range->m_nBottomRow && i < s.Rows.Count; i++)
            if (bSelect != 0) s.Selected.Add(s.Rows[i]); else s.Selected.Remove(s.Rows[i]);
    }

    /// <summary>The check-box row's SetCheck.</summary>
    internal static unsafe void eug(CBCGPGridRow* pThis, int nCheck) => pThis->m_nCheckState = nCheck;

    /// <summary>The check-box row's GetCheck.</summary>
    internal static unsafe int euh(CBCGPGridRow* pThis) => pThis->m_nCheckState;
}
