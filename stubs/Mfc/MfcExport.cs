// The MFC, ATL, C++ library and Win32 members under the names the EWS editor's Module1 files call them by:
// one-line forwarders to the stand-in bodies, and the bodies no other part needed: the std map's
// tree nodes, events, critical sections, threads, posted messages and the export dialogs' worker
// pools. gcroot holders (ew, ex, en) keep a GCHandle in a 4-byte slot.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CSyncObject { public int vfptr, m_hObject; }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CEvent { public int vfptr, m_hObject; }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct CCriticalSection { public int vfptr, m_hObject; public _RTL_CRITICAL_SECTION m_sect; }
/// <summary>A critical section: its first word holds the GCHandle of the lock object.</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _RTL_CRITICAL_SECTION { public int DebugInfo; }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct tagMSG { public int hwnd; public uint message, wParam; public int lParam; }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CWinThread { public int vfptr, m_bAutoDelete, m_hThread; public uint m_nThreadID, m_nExitCode; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal unsafe struct CPlex { public CPlex* pNext; }
/// <summary>A worker pool: m_nSlots slot records of m_nSlotSize bytes from m_pSlots, each in use while its first word is set.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CMultiProcess { public int m_nSlots, m_nSlotSize, m_pSlots; }

// CLists those files reach only through named fields keep their own layout with real pointers.
internal unsafe struct bd { public int vfptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; internal struct CNode { public CNode* pNext, pPrev; public ATL.w data; } }
internal unsafe struct bi { public int vfptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; internal struct CNode { public CNode* pNext, pPrev; public int data; } }
internal unsafe struct cx { public int vfptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; internal struct CNode { public CNode* pNext, pPrev; public int data; } }
internal unsafe struct cy { public int vfptr; public CNode* m_pNodeHead, m_pNodeTail; public int m_nCount; public CNode* m_pNodeFree; public CPlex* m_pBlocks; public int m_nBlockSize; internal struct CNode { public CNode* pNext, pPrev; public int data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct el { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ew { public int m_handle; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ex { public int m_handle; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct en { public int m_handle; }

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 264)] internal unsafe struct bp { public sbyte* m_pStringData; public sbyte m_achNil; }
    [StructLayout(LayoutKind.Sequential, Size = 264)] internal unsafe struct bq { public char* m_pStringData; public char m_achNil; }
}

namespace std
{
    /// <summary>A map's tree node as the 32-bit library lays it out (24 bytes): links, colour, nil flag, key CString, mapped value.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal unsafe struct cd
    {
        [FieldOffset(0)] private int left; [FieldOffset(4)] private int parent; [FieldOffset(8)] private int right;
        [FieldOffset(12)] public byte _Color; [FieldOffset(13)] public bool _Isnil; [FieldOffset(16)] public ATL.w _Myval; [FieldOffset(20)] public int _Mapped;
        public cd* _Left { get => (cd*)(nint)left; set => left = (int)(nint)value; }
        public cd* _Parent { get => (cd*)(nint)parent; set => parent = (int)(nint)value; }
        public cd* _Right { get => (cd*)(nint)right; set => right = (int)(nint)value; }
    }
    /// <summary>std::map&lt;CString, int&gt; (its tree, under the names bw, bz and cb): the head node and the size.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)] internal unsafe struct cb { [FieldOffset(0)] private int head; [FieldOffset(4)] public uint _Mysize; public cd* _Myhead { get => (cd*)(nint)head; set => head = (int)(nint)value; } }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct bz { public int _Myhead; public uint _Mysize; }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct bw { public int _Myhead; public uint _Mysize; }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct cc { }
    internal unsafe struct ce { public cd* _Freenode; public cc* _Mypair_first; }
    internal unsafe struct ck { public cd* _Freenode; }
    internal struct cl { public ck _Base; }
    internal unsafe struct bc { public byte* _Myptr; }
}

internal partial class Module1
{
    internal static unsafe CArchive* adg(CArchive* ar, byte v) => cid(ar, v);
    internal static unsafe CArchive* adg(CArchive* ar, int v) => cid(ar, v);
    internal static unsafe CArchive* adg(CArchive* ar, uint v) => cid(ar, v);
    internal static unsafe CArchive* adg(CArchive* ar, long v) => cid(ar, v);
    internal static unsafe CArchive* adg(CArchive* ar, double v) => cid(ar, v);
    internal static unsafe CArchive* adj(CArchive* ar, int* p) => cig(ar, p);
    internal static unsafe CArchive* adj(CArchive* ar, uint* p) => cig(ar, p);
    internal static unsafe CArchive* adj(CArchive* ar, long* p) => cig(ar, p);
    internal static unsafe CArchive* adj(CArchive* ar, double* p) => cig(ar, p);
    internal static unsafe CArchive* adr(CArchive* ar, ATL.w* str) => cio(ar, (ATL.x*)str);
    internal static unsafe CArchive* adr(CArchive* ar, ATL.u* str) => cio(ar, (ATL.x*)str);
    internal static unsafe CArchive* bce(CArchive* ar, ATL.COleDateTime dateSrc) => ett(ar, dateSrc);
    internal static unsafe CArchive* bcf(CArchive* ar, ATL.COleDateTime* dateSrc) => etu(ar, dateSrc);
    internal static unsafe void bbo(CArchive* ar, void* lpBuf, uint nMax) => esr(ar, lpBuf, nMax);
    internal static unsafe uint bbq(CArchive* ar, void* lpBuf, uint nMax) => est(ar, lpBuf, nMax);
    internal static unsafe int baj(ATL.ax* str) => eri(str);
    internal static unsafe char* azs(ATL.ax* str) => eqj(str);
    internal static unsafe void azq(ATL.w* d, ATL.w* src) => eqh((ATL.x*)d, (ATL.x*)src);
    internal static unsafe void azv(ATL.w* str) => eqm((ATL.x*)str);
    internal static unsafe void azu(byte* p) => eql((uint)(nint)p);
    internal static unsafe void bax(CPlex* pBlocks) => esa((int)(nint)pBlocks);
    internal static void bax(int pBlocks) => esa(pBlocks);
    internal static unsafe CRuntimeClass* bcl() => ewi();
    internal static unsafe int anu(CDialog* pThis, ushort nIDTemplate, CWnd* pParentWnd)
    {
        int r = Create(pThis, nIDTemplate, pParentWnd);
        lock (WindowThreads) WindowThreads[pThis->m_hWnd] = Thread.CurrentThread.ManagedThreadId;
        return r;
    }

    /// <summary>CString::Compare with a C string: ordinal, as wcscmp.</summary>
    internal static unsafe int baa(ATL.w* str, char* psz) => Math.Sign(string.CompareOrdinal(CStr.Get(str), new string(psz)));

    internal static void agc() => throw new OverflowException("bad array new length");
    internal static void _invalid_parameter_noinfo_noreturn() => throw new ArgumentException("invalid parameter");

    /// <summary>The map's _Freenode: the key is released and the node freed.</summary>
    internal static unsafe void afg(std.cc* al, std.cd* node)
    {
        azv(&node->_Myval);
        delete(node, 24u);
    }

    /// <summary>The temporary node's release: as afg.</summary>
    internal static unsafe void aey(std.cd* node, std.cc* al) => afg(al, node);

    /// <summary>The map's _Erase_head: every node, then the head, is freed.</summary>
    internal static unsafe void aey(std.cb* d, std.cc* al)
    {
        std.cd* head = d->_Myhead;
        if (head == null) return;
        EraseTree(d, al, head->_Parent);
        delete(head, 24u);
        d->_Myhead = null;
        d->_Mysize = 0;
    }

    // Win32 kernel objects (events, threads): a table of managed objects from 0x10000 on.
    private static readonly Dictionary<int, object> KernelObjects = new Dictionary<int, object>();
    private static int _nextKernelHandle = 0x10000;

    private static int AddKernelObject(object o) { lock (KernelObjects) { KernelObjects[++_nextKernelHandle] = o; return _nextKernelHandle; } }
    private static T KernelObject<T>(long h) where T : class { lock (KernelObjects) return KernelObjects.TryGetValue((int)h, out object o) ? o as T : null; }

    internal static int SetEvent(int hEvent) { EventWaitHandle e = KernelObject<EventWaitHandle>(hEvent); return e != null && e.Set() ? 1 : 0; }
    internal static int ResetEvent(int hEvent) { EventWaitHandle e = KernelObject<EventWaitHandle>(hEvent); return e != null && e.Reset() ? 1 : 0; }

    /// <summary>WaitForSingleObject on an event or a thread: 0 when signalled, 258 (WAIT_TIMEOUT) otherwise.</summary>
    internal static int WaitForSingleObject(int hHandle, uint dwMilliseconds)
    {
        int ms = dwMilliseconds == uint.MaxValue ? Timeout.Infinite : (int)dwMilliseconds;
        object o = KernelObject<object>(hHandle);
        bool done = o is Thread t ? t.Join(ms) : o is WaitHandle w && w.WaitOne(ms);
        return done ? 0 : 258;
    }

    internal static unsafe int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* cs, uint dwSpinCount)
    {
        cs->DebugInfo = (int)(nint)GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
        return 1;
    }

    internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* cs) => Monitor.Enter(GCHandle.FromIntPtr((IntPtr)cs->DebugInfo).Target);
    internal static unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* cs) => Monitor.Exit(GCHandle.FromIntPtr((IntPtr)cs->DebugInfo).Target);

    // Threads: AfxBeginThread runs the procedure on a new thread; AfxEndThread keeps the exit code
    // of the calling thread's CWinThread, and the thread ends as its procedure returns.
    [ThreadStatic] private static IntPtr _currentWinThread;

    internal static unsafe CWinThread* AfxBeginThread(delegate*<void*, uint> pfnThreadProc, void* pParam)
    {
        CWinThread* t = (CWinThread*)LowHeap.Alloc((uint)sizeof(CWinThread));
        IntPtr self = (IntPtr)t, proc = (IntPtr)pfnThreadProc, param = (IntPtr)pParam;
        Thread thread = new Thread(() =>
        {
            _currentWinThread = self;
            uint code = ((delegate*<void*, uint>)proc)((void*)param);
            if (((CWinThread*)self)->m_nThreadID != 0) ((CWinThread*)self)->m_nExitCode = code;
        }) { IsBackground = true };
        t->m_hThread = AddKernelObject(thread);
        t->m_nThreadID = (uint)thread.ManagedThreadId;
        thread.Start();
        return t;
    }

    internal static unsafe void AfxEndThread(uint nExitCode, int bDelete)
    {
        CWinThread* t = (CWinThread*)_currentWinThread;
        if (t == null) return;
        t->m_nExitCode = nExitCode;
        t->m_nThreadID = 0;
    }

    // Posted messages: a queue per window, taken by the thread that created the window.
    private static readonly Dictionary<int, int> WindowThreads = new Dictionary<int, int>();
    private static readonly List<tagMSG> PostedMessages = new List<tagMSG>();
    internal static readonly Dictionary<int, Action<tagMSG>> WindowProcs = new Dictionary<int, Action<tagMSG>>();

    internal static int PostMessageW(int hWnd, uint Msg, uint wParam, int lParam)
    {
        if (Window.Of(hWnd) == null) return 0;
        lock (PostedMessages) PostedMessages.Add(new tagMSG { hwnd = hWnd, message = Msg, wParam = wParam, lParam = lParam });
        return 1;
    }

    /// <summary>PeekMessage: the first message posted to a window of the calling thread (hWnd 0) or to hWnd; PM_REMOVE (1) takes it.</summary>
    internal static unsafe int PeekMessageW(tagMSG* lpMsg, int hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg)
    {
        int me = Thread.CurrentThread.ManagedThreadId;
        lock (PostedMessages)
            for (int i = 0; i < PostedMessages.Count; i++)
            {
                tagMSG m = PostedMessages[i];
                int owner;
                lock (WindowThreads) if (!WindowThreads.TryGetValue(m.hwnd, out owner)) owner = -1;
                if ((hWnd == 0 ? owner == me : m.hwnd == hWnd) && (wMsgFilterMax == 0 || m.message >= wMsgFilterMin && m.message <= wMsgFilterMax))
                {
                    *lpMsg = m;
                    if ((wRemoveMsg & 1) != 0) PostedMessages.RemoveAt(i);
                    return 1;
                }
            }
        return 0;
    }

    /// <summary>DispatchMessage: the window procedure the window's owner set receives the message.</summary>
    internal static unsafe int DispatchMessageW(tagMSG* lpMsg)
    {
        Action<tagMSG> proc;
        lock (WindowProcs) WindowProcs.TryGetValue(lpMsg->hwnd, out proc);
        proc?.Invoke(*lpMsg);
        return 0;
    }

    // Worker pools (CMultiProcess): a free slot is taken, or all slots are waited for, within the timeout.
    private static unsafe int* PoolSlot(CMultiProcess* p, int i) => (int*)(nint)(p->m_pSlots + i * p->m_nSlotSize);

    /// <summary>A free slot of the pool, marked in use; null when none frees up within dwTimeout ms.</summary>
    internal static unsafe ST_MULTI_PROCESS* avs(long pPool, int dwTimeout)
    {
        CMultiProcess* p = (CMultiProcess*)(nint)pPool;
        for (int waited = 0; p != null; waited += 10, Thread.Sleep(10))
        {
            for (int i = 0; i < p->m_nSlots; i++)
                if (Interlocked.CompareExchange(ref *PoolSlot(p, i), 1, 0) == 0) return (ST_MULTI_PROCESS*)PoolSlot(p, i);
            if (waited >= dwTimeout) break;
        }
        return null;
    }

    /// <summary>True once no slot (bAll) or not every slot (!bAll) of the pool is in use, within dwTimeout ms.</summary>
    internal static unsafe bool avq(long pPool, int dwTimeout, bool bAll)
    {
        CMultiProcess* p = (CMultiProcess*)(nint)pPool;
        for (int waited = 0; ; waited += 10, Thread.Sleep(10))
        {
            int busy = 0;
            for (int i = 0; p != null && i < p->m_nSlots; i++) busy += Volatile.Read(ref *PoolSlot(p, i)) != 0 ? 1 : 0;
            if (bAll ? busy == 0 : p == null || busy < p->m_nSlots) return true;
            if (waited >= dwTimeout) return false;
        }
    }

    internal static unsafe ST_DUPLICATE_ITEM_MULTI_PROCESS* atb(long pPool, int dwTimeout) => (ST_DUPLICATE_ITEM_MULTI_PROCESS*)avs(pPool, dwTimeout);
    internal static bool asz(long pPool, int dwTimeout, bool bAll) => avq(pPool, dwTimeout, bAll);

    /// <summary>Signals (or clears) the event that tells the pool's workers there is work.</summary>
    internal static int awa(uint hEvent, bool bSignal) => bSignal ? SetEvent((int)hEvent) : ResetEvent((int)hEvent);
}
