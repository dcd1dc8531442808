// Stand-in for the MFC window, dialog and data-exchange classes, the Win32 calls the program makes
// (named mutex, handles, EnableWindow) and the BCGSoft grid. A window is a record with its id,
// enabled state, text, check state and combo selection; a native object's virtual calls go
// through the vtable whose address its slot 0 holds (a low-heap block of 8-byte function slots).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CObject { public int vfptr; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CException { public int vfptr; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CDumpContext { public int m_pFile; }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CRuntimeClass { public int m_lpszClassName, m_nObjectSize, m_wSchema, m_pfnCreateObject, m_pBaseClass, m_pNextClass; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct AFX_MSGMAP { public int pfnGetBaseMap, lpEntries; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDataExchange { public int m_bSaveAndValidate, m_pDlgWnd; }
[StructLayout(LayoutKind.Explicit, Size = 64)] internal struct CWnd { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 64)] internal struct CBCGPDialog { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Explicit, Size = 64)] internal struct CDialog { [FieldOffset(0)] public int vfptr; [FieldOffset(32)] public int m_hWnd; }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CDWordArray { public int vfptr, m_pData, m_nSize, m_nMaxSize, m_nGrowBy; }

/// <summary>The exception CDataExchange::Fail throws once the user has been told; UpdateData catches it.</summary>
internal sealed class CUserException : Exception { }

/// <summary>Native vtables: slot 0 of a CObject-derived record holds the address of one of these.</summary>
internal static unsafe class VTable
{
    internal const int GetRuntimeClass = 0, Destructor = 1, Serialize = 2, DoDataExchange = 3, GetMessageMap = 4, OnInitDialog = 5, OnOK = 6, OnCancel = 7, OnKillActive = 8;

    internal static int Make(params IntPtr[] slots)
    {
        long* table = (long*)LowHeap.Alloc((uint)(8 * Math.Max(slots.Length, 8)));
        for (int i = 0; i < slots.Length; i++) table[i] = (long)slots[i];
        return (int)(nint)table;
    }

    internal static IntPtr Slot(void* obj, int slot)
    {
        int table = *(int*)obj;
        return table == 0 ? IntPtr.Zero : (IntPtr)((long*)(nint)table)[slot];
    }
}

/// <summary>A window of the stand-in: id, enabled state, text, check state, combo selection and children by id.</summary>
internal sealed class Window
{
    internal static readonly List<Window> Handles = new List<Window> { null };
    internal readonly int Handle, Id;
    internal bool Enabled = true, Visible = true;
    internal string Text = "";
    internal int Check, ComboSel = -1;
    internal readonly SortedDictionary<int, Window> Children = new SortedDictionary<int, Window>();

    private Window(int id) { Id = id; lock (Handles) { Handle = Handles.Count; Handles.Add(this); } }

    internal static Window Create(int id) => new Window(id);
    internal static Window Of(int hWnd) => hWnd > 0 && hWnd < Handles.Count ? Handles[hWnd] : null;

    internal Window Child(int id)
    {
        if (!Children.TryGetValue(id, out Window w)) Children[id] = w = new Window(id);
        return w;
    }
}

internal partial class Module1
{
    internal const int CB_SETCURSEL = 334, CB_GETCURSEL = 327, BM_GETCHECK = 240, BM_SETCHECK = 241, WM_SETTEXT = 12;

    internal static int EnableWindow(int hWnd, int bEnable)
    {
        Window w = Window.Of(hWnd);
        if (w == null) return 0;
        bool wasDisabled = !w.Enabled;
        w.Enabled = bEnable != 0;
        return wasDisabled ? 1 : 0;
    }

    /// <summary>Subclasses the dialog's control nIDC into the CWnd member: the member's m_hWnd names the control.</summary>
    internal static unsafe void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
    {
        if (rControl->m_hWnd == 0) rControl->m_hWnd = DialogWindow(pDX).Child(nIDC).Handle;
    }

    /// <summary>Moves a CString between the dialog field and the text of control nIDC.</summary>
    internal static unsafe void DDX_Text(CDataExchange* pDX, int nIDC, ATL.x* value)
    {
        Window w = DialogWindow(pDX).Child(nIDC);
        if (pDX->m_bSaveAndValidate != 0) CStr.Set(value, w.Text);
        else w.Text = CStr.Get(value);
    }

    internal static unsafe Window DialogWindow(CDataExchange* pDX)
    {
        CWnd* dlg = (CWnd*)(nint)pDX->m_pDlgWnd;
        if (dlg->m_hWnd == 0) dlg->m_hWnd = Window.Create(0).Handle;
        return Window.Of(dlg->m_hWnd);
    }

    /// <summary>CWnd::UpdateData: runs the dialog's DoDataExchange through its vtable; 0 when the exchange failed.</summary>
    internal static unsafe int UpdateData(CWnd* pThis, int bSaveAndValidate)
    {
        CDataExchange* pDX = (CDataExchange*)LowHeap.Alloc((uint)sizeof(CDataExchange));
        pDX->m_bSaveAndValidate = bSaveAndValidate;
        pDX->m_pDlgWnd = (int)(nint)pThis;
        IntPtr fn = VTable.Slot(pThis, VTable.DoDataExchange);
        try
        {
            if (fn != IntPtr.Zero) ((delegate*<void*, CDataExchange*, void>)fn)(pThis, pDX);
            return 1;
        }
        catch (CUserException)
        {
            return 0;
        }
        finally
        {
            LowHeap.Free(pDX);
        }
    }

    /// <summary>CBCGPDialog::OnInitDialog: fills the controls from the fields.</summary>
    internal static unsafe int ewa(CBCGPDialog* pThis) => UpdateData((CWnd*)pThis, 0);

    /// <summary>CBCGPDialog::OnOK: takes the fields back from the controls and, when they are valid, ends the dialog with IDOK.</summary>
    internal static unsafe void ewj(CBCGPDialog* pThis)
    {
        if (UpdateData((CWnd*)pThis, 1) != 0) EndDialog((CWnd*)pThis, 1);
    }

    internal static readonly Dictionary<int, int> DialogResults = new Dictionary<int, int>();

    internal static unsafe void EndDialog(CWnd* pThis, int nResult)
    {
        lock (DialogResults) DialogResults[(int)(nint)pThis] = nResult;
        Window w = Window.Of(pThis->m_hWnd);
        if (w != null) w.Visible = false;
    }

    /// <summary>CWnd destructor: the window record is released.</summary>
    internal static unsafe void etx(CWnd* pThis)
    {
        Window w = Window.Of(pThis->m_hWnd);
        if (w != null) lock (Window.Handles) Window.Handles[w.Handle] = null;
        pThis->m_hWnd = 0;
    }

    private static readonly Dictionary<string, IntPtr> RuntimeClasses = new Dictionary<string, IntPtr>();

    /// <summary>The CRuntimeClass record of an MFC class, made once, with its name and base.</summary>
    internal static unsafe CRuntimeClass* RuntimeClass(string name, CRuntimeClass* pBase)
    {
        lock (RuntimeClasses)
        {
            if (!RuntimeClasses.TryGetValue(name, out IntPtr p))
            {
                CRuntimeClass* c = (CRuntimeClass*)LowHeap.Alloc((uint)sizeof(CRuntimeClass));
                ATL.x* s = (ATL.x*)LowHeap.Alloc(4);
                CStr.Set(s, name);
                c->m_lpszClassName = s->m_pszData;
                c->m_pBaseClass = (int)(nint)pBase;
                RuntimeClasses[name] = p = (IntPtr)c;
            }
            return (CRuntimeClass*)p;
        }
    }

    internal static unsafe CRuntimeClass* etw() => RuntimeClass("CWnd", null);
    internal static unsafe CRuntimeClass* ewi() => RuntimeClass("CBCGPDialog", RuntimeClass("CDialog", etw()));
    internal static unsafe CRuntimeClass* exp() => RuntimeClass("CBCGPPropertyPage", RuntimeClass("CPropertyPage", ewi()));

    /// <summary>A message map: its base map and its entries, each a handler's name and function.</summary>
    internal static unsafe AFX_MSGMAP* MessageMap(AFX_MSGMAP* pBase, params (string name, IntPtr pfn)[] entries)
    {
        AFX_MSGMAP* map = (AFX_MSGMAP*)LowHeap.Alloc((uint)sizeof(AFX_MSGMAP));
        map->pfnGetBaseMap = (int)(nint)pBase;
        map->lpEntries = (int)(nint)GCHandle.ToIntPtr(GCHandle.Alloc(entries));
        return map;
    }

    private static unsafe AFX_MSGMAP* _bcgDialogMessageMap;

    /// <summary>CBCGPDialog's message map (its CDialog part): IDOK to OnOK, IDCANCEL to OnCancel; made once.</summary>
    internal static unsafe AFX_MSGMAP* GetBcgDialogMessageMap()
    {
        if (_bcgDialogMessageMap == null)
        {
            _bcgDialogMessageMap = MessageMap(null, ("OnOK", (IntPtr)(delegate*<CBCGPDialog*, void>)&ewj), ("OnCancel", (IntPtr)(delegate*<CBCGPDialog*, void>)&BaseOnCancel));
        }
        return _bcgDialogMessageMap;
    }

    /// <summary>The handler a message map (or one of its bases) lists under name, or zero.</summary>
    internal static unsafe IntPtr FindHandler(AFX_MSGMAP* map, string name)
    {
        for (; map != null; map = (AFX_MSGMAP*)(nint)map->pfnGetBaseMap)
            foreach (var e in ((string name, IntPtr pfn)[])GCHandle.FromIntPtr((IntPtr)map->lpEntries).Target)
                if (e.name == name) return e.pfn;
        return IntPtr.Zero;
    }

    /// <summary>CDWordArray::SetAtGrow: grows the array to hold nIndex, then stores newElement there.</summary>
    internal static unsafe void etp(CDWordArray* pThis, int nIndex, uint newElement)
    {
        if (nIndex >= pThis->m_nSize)
        {
            if (nIndex >= pThis->m_nMaxSize)
            {
                int max = Math.Max(nIndex + 1, pThis->m_nMaxSize * 2);
                uint* data = (uint*)LowHeap.Alloc((uint)(4 * max));
                for (int i = 0; i < pThis->m_nSize; i++) data[i] = ((uint*)(nint)pThis->m_pData)[i];
                LowHeap.Free((void*)(nint)pThis->m_pData);
                pThis->m_pData = (int)(nint)data;
                pThis->m_nMaxSize = max;
            }
            pThis->m_nSize = nIndex + 1;
        }
        ((uint*)(nint)pThis->m_pData)[nIndex] = newElement;
    }

    // Win32 kernel objects. A named mutex is an exclusive lock on a file named after it in the
    // temp folder, so it is seen across processes; the last error tells whether it already existed.
    [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags, int mode);
    [DllImport("libc")] private static extern int flock(int fd, int operation);
    [DllImport("libc")] private static extern int close(int fd);

    [ThreadStatic] private static int _lastError;
    private static readonly Dictionary<uint, int> MutexFiles = new Dictionary<uint, int>();
    private static uint _nextHandle = 0x100;

    internal static int GetLastError() => _lastError;

    internal static unsafe uint CreateMutexW(void* lpMutexAttributes, int bInitialOwner, string lpName)
    {
        int fd = open(Path.Combine(Path.GetTempPath(), lpName + ".mutex"), 0x42 /* O_RDWR|O_CREAT */, 0x1B6);
        if (fd < 0) { _lastError = 5; return 0; }
        _lastError = flock(fd, 6 /* LOCK_EX|LOCK_NB */) == 0 ? 0 : 183;
        lock (MutexFiles) { MutexFiles[++_nextHandle] = fd; return _nextHandle; }
    }

    internal static int CloseHandle(uint hObject)
    {
        lock (MutexFiles)
        {
            if (!MutexFiles.TryGetValue(hObject, out int fd)) return 0;
            MutexFiles.Remove(hObject);
            close(fd);
            return 1;
        }
    }
}
