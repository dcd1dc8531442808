// The MFC, ATL, Win32 and BCGSoft members under the names the migration dialogs and job records
// call them by: one-line forwarders to the stand-in bodies, and the bodies the other code did
// not need (dialog items, focus, combo messages, radio and date exchange, dialog ends, the
// grid's column compare).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

internal partial class Module1
{
    internal static unsafe CArchive* avc(CArchive* ar, byte v) => cid(ar, v);
    internal static unsafe CArchive* avc(CArchive* ar, int v) => cid(ar, v);
    internal static unsafe CArchive* avc(CArchive* ar, long v) => cid(ar, v);
    internal static unsafe CArchive* avc(CArchive* ar, double v) => cid(ar, v);
    internal static unsafe CArchive* avf(CArchive* ar, int* p) => cig(ar, p);
    internal static unsafe CArchive* avf(CArchive* ar, long* p) => cig(ar, p);
    internal static unsafe CArchive* avf(CArchive* ar, double* p) => cig(ar, p);
    internal static unsafe CArchive* avn(CArchive* ar, ATL.u* str) => cio(ar, (ATL.x*)str);
    internal static unsafe CArchive* ArchiveWrite(CArchive* ar, byte v) => cid(ar, v);
    internal static unsafe CArchive* ArchiveWrite(CArchive* ar, int v) => cid(ar, v);
    internal static unsafe CArchive* ArchiveWrite(CArchive* ar, long v) => cid(ar, v);
    internal static unsafe CArchive* ArchiveWrite(CArchive* ar, double v) => cid(ar, v);
    internal static unsafe CArchive* ArchiveRead(CArchive* ar, int* p) => cig(ar, p);
    internal static unsafe CArchive* ArchiveRead(CArchive* ar, long* p) => cig(ar, p);
    internal static unsafe CArchive* ArchiveRead(CArchive* ar, double* p) => cig(ar, p);
    internal static unsafe CArchive* ArchiveWriteString(CArchive* ar, ATL.CString* str) => cie(ar, (ATL.x*)str);
    internal static unsafe CArchive* ArchiveReadString(CArchive* ar, ATL.CString* str) => cio(ar, (ATL.x*)str);
    internal static unsafe CArchive* ArchiveWriteDate(CArchive* ar, ATL.COleDateTime dateSrc) => ett(ar, dateSrc);
    internal static unsafe CArchive* ArchiveReadDate(CArchive* ar, ATL.COleDateTime* dateSrc) => etu(ar, dateSrc);
    internal static unsafe void ArchiveWriteBytes(CArchive* ar, void* lpBuf, uint nMax) => esr(ar, lpBuf, nMax);
    internal static unsafe uint ArchiveReadBytes(CArchive* ar, void* lpBuf, uint nMax) => est(ar, lpBuf, nMax);
    internal static unsafe void AssignString(ATL.u* d, ATL.u* src) => eqh((ATL.x*)d, (ATL.x*)src);
    internal static unsafe void AssignString(ATL.CString* d, ATL.CString* src) => eqh((ATL.x*)d, (ATL.x*)src);
    internal static unsafe int GetLength(ATL.ap* str) => eri(str);
    internal static unsafe char* GetString(ATL.ap* str) => eqj(str);
    internal static void cct(uint p) => eql(p);
    internal static void FreeDataChain(int pBlocks) => esa(pBlocks);
    internal static unsafe void SetAtGrow(CDWordArray* pThis, int nIndex, uint newElement) => etp(pThis, nIndex, newElement);
    internal static unsafe CBCGPGridRow* GridGetRow(CBCGPGridCtrl* pThis, int nPos) => etm(pThis, nPos);
    internal static unsafe int GridGetRowCount(CBCGPGridCtrl* pThis, int bIncludeAllRows) => etn(pThis, bIncludeAllRows);
    internal static unsafe void GridSetSelection(CBCGPGridCtrl* pThis, CBCGPGridRange* range, int bSelect) => euc(pThis, range, bSelect);
    internal static unsafe CRuntimeClass* GetBcgDialogClass() => ewi();
    internal static unsafe CRuntimeClass* GetDialogClass() => RuntimeClass("CDialog", etw());
    internal static unsafe CRuntimeClass* GetPropertyPageClass() => exp();
    internal static unsafe void BaseOnOk(CBCGPDialog* pThis) => ewj(pThis);
    internal static unsafe void EnableControl(CWnd* pWnd, int bEnable) => EnableWindow(pWnd->m_hWnd, bEnable);
    internal static unsafe void DDX_Text(CDataExchange* pDX, int nIDC, ATL.CString* value) => DDX_Text(pDX, nIDC, (ATL.x*)value);
    internal static void Sleep(uint dwMilliseconds) => System.Threading.Thread.Sleep((int)dwMilliseconds);

    /// <summary>CBCGPGridCtrl::OnCompareItems: the rows' texts in the column, case-insensitive.</summary>
    internal static unsafe int GridCompareItems(CBCGPGridCtrl* pThis, CBCGPGridRow* pRow1, CBCGPGridRow* pRow2, int iColumn) =>
        Math.Sign(string.Compare(GridRows.Text(pRow1, iColumn), GridRows.Text(pRow2, iColumn), StringComparison.OrdinalIgnoreCase));

    internal static unsafe int GridCompareItems(CBCGPGridCtrl* pThis, CBCGPGridItem* pItem1, CBCGPGridItem* pItem2) =>
        Math.Sign(string.Compare(GridRows.Text((CBCGPGridRow*)(nint)pItem1->m_pGridRow, pItem1->m_iColumn), GridRows.Text((CBCGPGridRow*)(nint)pItem2->m_pGridRow, pItem2->m_iColumn), StringComparison.OrdinalIgnoreCase));

    internal static unsafe int BaseCompareItems(CBCGPGridCtrl* pThis, CBCGPGridRow* pRow1, CBCGPGridRow* pRow2, int iColumn) => GridCompareItems(pThis, pRow1, pRow2, iColumn);
    internal static unsafe int BaseCompareItems(CBCGPGridCtrl* pThis, CBCGPGridRow* pRow1, CBCGPGridRow* pRow2) => GridCompareItems(pThis, pRow1, pRow2, 0);

    private static readonly Dictionary<(int, int), IntPtr> DialogItems = new Dictionary<(int, int), IntPtr>();

    /// <summary>CWnd::GetDlgItem: a CWnd for the dialog's child window nID.</summary>
    internal static unsafe CWnd* GetDialogItem(CWnd* pThis, int nID)
    {
        if (pThis->m_hWnd == 0) pThis->m_hWnd = Window.Create(0).Handle;
        lock (DialogItems)
        {
            if (!DialogItems.TryGetValue((pThis->m_hWnd, nID), out IntPtr p))
            {
                CWnd* item = (CWnd*)LowHeap.Alloc((uint)sizeof(CWnd));
                item->m_hWnd = Window.Of(pThis->m_hWnd).Child(nID).Handle;
                DialogItems[(pThis->m_hWnd, nID)] = p = (IntPtr)item;
            }
            return (CWnd*)p;
        }
    }

    internal static int FocusedWindow;

    /// <summary>CWnd::SetFocus.</summary>
    internal static unsafe void FocusControl(CWnd* pWnd) => FocusedWindow = pWnd->m_hWnd;

    /// <summary>SendMessage: CB_SETCURSEL and CB_GETCURSEL, BM_SETCHECK and BM_GETCHECK act on the window record.</summary>
    internal static int SendMessageW(int hWnd, uint Msg, uint wParam, int lParam)
    {
        Window w = Window.Of(hWnd);
        if (w == null) return 0;
        switch (Msg)
        {
            case CB_SETCURSEL: w.ComboSel = (int)wParam; return (int)wParam;
            case CB_GETCURSEL: return w.ComboSel;
            case BM_SETCHECK: w.Check = (int)wParam; return 0;
            case BM_GETCHECK: return w.Check;
            default: return 0;
        }
    }

    /// <summary>CWnd::Default: the default window procedure; the stand-in's windows need nothing of it.</summary>
    internal static unsafe int CallDefault(CWnd* pThis) => 0;

    /// <summary>DDX_DateTimeCtrl: the date moves between the field and the control's text.</summary>
    internal static unsafe void DDX_DateTimeCtrl(CDataExchange* pDX, int nIDC, ATL.COleDateTime* value)
    {
        Window w = DialogWindow(pDX).Child(nIDC);
        if (pDX->m_bSaveAndValidate == 0)
            w.Text = value->m_status == ATL.COleDateTime.DateTimeStatus.valid ? CStr.FromOle(value->m_dt).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : "";
        else if (DateTime.TryParse(w.Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime t))
        { value->m_dt = CStr.ToOle(t); value->m_status = ATL.COleDateTime.DateTimeStatus.valid; }
        else value->m_status = w.Text.Length == 0 ? ATL.COleDateTime.DateTimeStatus.@null : ATL.COleDateTime.DateTimeStatus.invalid;
    }

    /// <summary>DDX_Text for a number.</summary>
    internal static unsafe void DDX_Text(CDataExchange* pDX, int nIDC, int* value)
    {
        Window w = DialogWindow(pDX).Child(nIDC);
        if (pDX->m_bSaveAndValidate == 0) w.Text = (*value).ToString(CultureInfo.InvariantCulture);
        else if (int.TryParse(w.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v)) *value = v;
        else Fail("control " + nIDC + ": please enter an integer");
    }

    /// <summary>A failed exchange, as MFC's: the message box shows the message, then CDataExchange::Fail ends the exchange.</summary>
    internal static void Fail(string message)
    {
        Console.WriteLine("message box: " + message);
        throw new CUserException();
    }

    /// <summary>DDX_Radio: the group is the consecutive controls from nIDC; the value is the index of the checked one, or -1.</summary>
    internal static unsafe void DDX_Radio(CDataExchange* pDX, int nIDC, int* value)
    {
        Window dlg = DialogWindow(pDX);
        if (pDX->m_bSaveAndValidate != 0) *value = -1;
        for (int i = 0; i == 0 || dlg.Children.ContainsKey(nIDC + i); i++)
        {
            Window radio = dlg.Child(nIDC + i);
            if (pDX->m_bSaveAndValidate == 0) radio.Check = i == *value ? 1 : 0;
            else if (radio.Check == 1) *value = i;
        }
    }

    internal static unsafe void BaseOnCancel(CBCGPDialog* pThis) => EndDialog((CWnd*)pThis, 2);
    internal static unsafe void BaseOnClose(CBCGPDialog* pThis) => EndDialog((CWnd*)pThis, 2);
    internal static unsafe void CloseDialog(CDialog* pThis) => EndDialog((CWnd*)pThis, 2);

    /// <summary>CPropertyPage::OnKillActive: the page's fields are taken from its controls.</summary>
    internal static unsafe int BaseOnKillActive(CPropertyPage* pThis) => UpdateData((CWnd*)pThis, 1);

    /// <summary>CDialog::Create (modeless): the dialog gets its window and is initialised through its vtable.</summary>
    internal static unsafe int Create(CDialog* pThis, ushort nIDTemplate, CWnd* pParentWnd)
    {
        if (pThis->m_hWnd == 0) pThis->m_hWnd = Window.Create(nIDTemplate).Handle;
        IntPtr onInit = VTable.Slot(pThis, VTable.OnInitDialog);
        return onInit != IntPtr.Zero ? ((delegate*<void*, int>)onInit)(pThis) | 1 : UpdateData((CWnd*)pThis, 0);
    }

    internal static unsafe int CopyFileW(char* lpExistingFileName, char* lpNewFileName, int bFailIfExists)
    {
        try
        {
            File.Copy(new string(lpExistingFileName), new string(lpNewFileName), bFailIfExists == 0);
            return 1;
        }
        catch (IOException)
        {
            _lastError = 80;
            return 0;
        }
    }
}
