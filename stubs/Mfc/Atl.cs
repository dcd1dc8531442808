// Stand-in for ATL/MFC's CString and COleDateTime. A CString is a 4-byte slot holding the address
// of its UTF-16 characters; as in MFC, the header before them holds the string manager, the
// length, the allocated length and the reference count. The decompiler's names for the string
// (x, u, w, az, ap, ax, CString, ...) are each that 4-byte slot.
using System;
using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CString { public int m_pszData; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct x { public int m_pszData; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct u { public int m_pszData; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct w { public int m_pszData; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct az { public int m_pszData; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ap { public int m_pszData; }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ax { public int m_pszData; }
    /// <summary>CTempBuffer: the buffer's address, then an inline buffer.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 260)] internal struct bn { public int m_p; }
    [StructLayout(LayoutKind.Sequential, Size = 260)] internal struct bo { public int m_p; }

    [StructLayout(LayoutKind.Sequential, Pack = 4, Size = 12)]
    internal struct COleDateTime
    {
        internal enum DateTimeStatus { valid = 0, invalid = 1, @null = 2 }
        public double m_dt;
        public DateTimeStatus m_status;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4, Size = 12)]
    internal struct COleDateTimeSpan
    {
        internal enum DateTimeSpanStatus { valid = 0, invalid = 1, @null = 2 }
        public double m_dSpan;
        public DateTimeSpanStatus m_status;
    }
}

/// <summary>Managed access to the CString slots and OLE dates of native records.</summary>
internal static unsafe class CStr
{
    internal static string Get(void* slot)
    {
        int chars = *(int*)slot;
        return chars == 0 ? "" : new string((char*)(nint)chars, 0, *(int*)(nint)(chars - 12));
    }

    internal static void Set(void* slot, string value)
    {
        Free(slot);
        if (string.IsNullOrEmpty(value)) return;
        byte* block = (byte*)LowHeap.Alloc((uint)(16 + 2 * value.Length + 2));
        *(int*)(block + 4) = value.Length;
        *(int*)(block + 8) = value.Length;
        *(int*)(block + 12) = 1;
        char* chars = (char*)(block + 16);
        for (int i = 0; i < value.Length; i++) chars[i] = value[i];
        *(int*)slot = (int)(nint)chars;
    }

    internal static void Free(void* slot)
    {
        int chars = *(int*)slot;
        if (chars != 0) LowHeap.Free((void*)(nint)(chars - 16));
        *(int*)slot = 0;
    }

    /// <summary>An OLE automation date (days since 1899-12-30, time as the fraction's absolute value).</summary>
    internal static DateTime FromOle(double dt) => DateTime.FromOADate(dt);
    internal static double ToOle(DateTime t) => t.ToOADate();
}

internal partial class Module1
{
    /// <summary>CString assignment.</summary>
    internal static unsafe void eqh(ATL.x* d, ATL.x* src)
    {
        if (d != src) CStr.Set(d, CStr.Get(src));
    }

    /// <summary>CString::GetLength.</summary>
    internal static unsafe int eri(void* str) => *(int*)str == 0 ? 0 : *(int*)(nint)(*(int*)str - 12);

    /// <summary>CString::GetString: the characters, or an empty string for an empty slot.</summary>
    internal static unsafe char* eqj(void* str) => *(int*)str == 0 ? (char*)EmptyChars : (char*)(nint)(*(int*)str);

    /// <summary>CString destructor.</summary>
    internal static unsafe void eqm(ATL.x* str) => CStr.Free(str);

    private static readonly unsafe void* EmptyChars = LowHeap.Alloc(4);
}
