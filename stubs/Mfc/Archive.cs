// Stand-in for MFC's CArchive over a file: numbers little-endian at their own width, strings in
// MFC's AfxWriteStringLength format followed by UTF-16, dates as status then value. The archive
// record lives in the low heap; m_nMode is at offset 24 with bit 0 set when loading.
using System;
using System.IO;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 32)]
internal unsafe struct CArchive
{
    internal enum Mode { store = 0, load = 1, bNoFlushOnDelete = 2, bNoByteSwap = 4 }
    [FieldOffset(0)] public int m_hFile;
    [FieldOffset(24)] public uint m_nMode;

    /// <summary>Opens FILE for loading or storing; the stream is held through a GCHandle in a 4-byte slot.</summary>
    internal static CArchive* Open(string path, bool load)
    {
        Stream s = load ? (Stream)File.OpenRead(path) : File.Create(path);
        CArchive* ar = (CArchive*)LowHeap.Alloc((uint)sizeof(CArchive));
        ar->m_hFile = (int)(nint)GCHandle.ToIntPtr(GCHandle.Alloc(s));
        ar->m_nMode = load ? (uint)Mode.load : (uint)Mode.store;
        return ar;
    }

    internal static Stream StreamOf(CArchive* ar) => (Stream)GCHandle.FromIntPtr((IntPtr)ar->m_hFile).Target;

    internal static void Close(CArchive* ar)
    {
        GCHandle h = GCHandle.FromIntPtr((IntPtr)ar->m_hFile);
        ((Stream)h.Target).Dispose();
        h.Free();
        LowHeap.Free(ar);
    }
}

/// <summary>MFC's CArchiveException, thrown by the archive stand-in; m_cause says why.</summary>
internal class CArchiveException : Exception
{
    internal const int none = 0, generic = 1, readOnly = 2, endOfFile = 3, writeOnly = 4, badIndex = 5, badClass = 6, badSchema = 7;
    internal readonly int m_cause;
    internal CArchiveException(int cause) : base("archive error " + cause + (cause == endOfFile ? " (end of file)" : "")) { m_cause = cause; }
}

internal partial class Module1
{
    internal static void AfxThrowArchiveException(int cause, int lpszArchiveName) => throw new CArchiveException(cause);
    internal static unsafe void AfxThrowArchiveException(int cause, char* lpszArchiveName) => throw new CArchiveException(cause);
    internal static void AfxThrowInvalidArgException() => throw new ArgumentException("invalid argument");
    internal static void AfxThrowMemoryException() => throw new OutOfMemoryException();
    internal static void AfxThrowOleException(int hr) => throw new COMException("OLE error", hr);

    /// <summary>CArchive::Write.</summary>
    internal static unsafe void esr(CArchive* ar, void* lpBuf, uint nMax)
    {
        Stream s = CArchive.StreamOf(ar);
        for (uint i = 0; i < nMax; i++) s.WriteByte(((byte*)lpBuf)[i]);
    }

    /// <summary>CArchive::Read: the number of bytes read, short at the end of the file.</summary>
    internal static unsafe uint est(CArchive* ar, void* lpBuf, uint nMax)
    {
        Stream s = CArchive.StreamOf(ar);
        uint i = 0;
        for (int b; i < nMax && (b = s.ReadByte()) >= 0; i++) ((byte*)lpBuf)[i] = (byte)b;
        return i;
    }

    private static unsafe void ReadExactly(CArchive* ar, void* p, uint n)
    {
        if (est(ar, p, n) != n) AfxThrowArchiveException(CArchiveException.endOfFile, 0);
    }

    /// <summary>MFC's string length prefix: 0xFF 0xFFFE marks Unicode, then a byte, or 0xFF and a word, or 0xFFFF and a dword.</summary>
    internal static unsafe void AfxWriteStringLength(CArchive* ar, uint nLength, int bUnicode)
    {
        if (bUnicode != 0) { cid(ar, (byte)0xFF); cid(ar, (ushort)0xFFFE); }
        if (nLength < 255) { cid(ar, (byte)nLength); return; }
        cid(ar, (byte)0xFF);
        if (nLength < 0xFFFE) { cid(ar, (ushort)nLength); return; }
        cid(ar, (ushort)0xFFFF);
        cid(ar, nLength);
    }

    /// <summary>Reads the prefix written by AfxWriteStringLength; the length, with nCharSize 2 for Unicode.</summary>
    internal static unsafe uint AfxReadStringLength(CArchive* ar, out int nCharSize)
    {
        nCharSize = 1;
        byte b; ushort w; uint n;
        ReadExactly(ar, &b, 1);
        if (b < 0xFF) return b;
        ReadExactly(ar, &w, 2);
        if (w == 0xFFFE)
        {
            nCharSize = 2;
            ReadExactly(ar, &b, 1);
            if (b < 0xFF) return b;
            ReadExactly(ar, &w, 2);
        }
        if (w < 0xFFFF) return w;
        ReadExactly(ar, &n, 4);
        return n;
    }

    internal static unsafe CArchive* cid(CArchive* ar, byte v) { esr(ar, &v, 1); return ar; }
    internal static unsafe CArchive* cid(CArchive* ar, ushort v) { esr(ar, &v, 2); return ar; }
    internal static unsafe CArchive* cid(CArchive* ar, int v) { esr(ar, &v, 4); return ar; }
    internal static unsafe CArchive* cid(CArchive* ar, uint v) { esr(ar, &v, 4); return ar; }
    internal static unsafe CArchive* cid(CArchive* ar, long v) { esr(ar, &v, 8); return ar; }
    internal static unsafe CArchive* cid(CArchive* ar, double v) { esr(ar, &v, 8); return ar; }
    internal static unsafe CArchive* cid(CArchive* ar, bool v) => cid(ar, (byte)(v ? 1 : 0));

    internal static unsafe CArchive* cig(CArchive* ar, byte* p) { ReadExactly(ar, p, 1); return ar; }
    internal static unsafe CArchive* cig(CArchive* ar, bool* p) { ReadExactly(ar, p, 1); return ar; }
    internal static unsafe CArchive* cig(CArchive* ar, int* p) { ReadExactly(ar, p, 4); return ar; }
    internal static unsafe CArchive* cig(CArchive* ar, uint* p) { ReadExactly(ar, p, 4); return ar; }
    internal static unsafe CArchive* cig(CArchive* ar, long* p) { ReadExactly(ar, p, 8); return ar; }
    internal static unsafe CArchive* cig(CArchive* ar, double* p) { ReadExactly(ar, p, 8); return ar; }

    /// <summary>CArchive &gt;&gt; CString.</summary>
    internal static unsafe CArchive* cio(CArchive* ar, ATL.x* str)
    {
        uint n = AfxReadStringLength(ar, out int size);
        byte[] bytes = new byte[n * size];
        fixed (byte* p = bytes) if (n > 0) ReadExactly(ar, p, n * (uint)size);
        CStr.Set(str, size == 2 ? System.Text.Encoding.Unicode.GetString(bytes) : System.Text.Encoding.Default.GetString(bytes));
        return ar;
    }

    /// <summary>CArchive &lt;&lt; COleDateTime: the status as a long, then the value.</summary>
    internal static unsafe CArchive* ett(CArchive* ar, ATL.COleDateTime dateSrc)
    {
        cid(ar, (int)dateSrc.m_status);
        return cid(ar, dateSrc.m_dt);
    }

    /// <summary>CArchive &gt;&gt; COleDateTime.</summary>
    internal static unsafe CArchive* etu(CArchive* ar, ATL.COleDateTime* dateSrc)
    {
        cig(ar, (int*)&dateSrc->m_status);
        return cig(ar, &dateSrc->m_dt);
    }
}
