// Stand-in for the COM automation types the program uses (VARIANT, BSTR, _bstr_t, _variant_t,
// COleVariant). A BSTR is a low-heap block with its byte length in the 4 bytes before the characters.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 16)] internal struct tagVARIANT { [FieldOffset(0)] public ushort vt; [FieldOffset(8)] public int bstrVal; [FieldOffset(8)] public long llVal; }
[StructLayout(LayoutKind.Explicit, Size = 16)] internal struct _variant_t { [FieldOffset(0)] public ushort vt; }
[StructLayout(LayoutKind.Explicit, Size = 16)] internal struct COleVariant { [FieldOffset(0)] public ushort vt; }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct _bstr_t
{
    public int m_Data;
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct Data_t { public int m_wstr, m_str, m_RefCount; }
}

internal partial class Module1
{
    internal const ushort VT_EMPTY = 0, VT_BSTR = 8;

    internal static unsafe uint SysAllocString(char* psz)
    {
        int n = 0;
        while (psz[n] != 0) n++;
        byte* block = (byte*)LowHeap.Alloc((uint)(4 + 2 * n + 2));
        *(int*)block = 2 * n;
        for (int i = 0; i < n; i++) ((char*)(block + 4))[i] = psz[i];
        return (uint)(nint)(block + 4);
    }

    internal static unsafe void SysFreeString(uint bstr)
    {
        if (bstr != 0) LowHeap.Free((void*)(nint)(bstr - 4));
    }

    /// <summary>VariantClear: releases a BSTR value and leaves the variant VT_EMPTY.</summary>
    internal static unsafe int VariantClear(tagVARIANT* pvarg)
    {
        if (pvarg->vt == VT_BSTR) SysFreeString((uint)pvarg->bstrVal);
        pvarg->vt = VT_EMPTY;
        pvarg->llVal = 0;
        return 0;
    }

    /// <summary>COleVariant = LPCTSTR: the variant becomes a BSTR copy of the string.</summary>
    internal static unsafe void etg(COleVariant* pThis, char* lpszSrc)
    {
        VariantClear((tagVARIANT*)pThis);
        ((tagVARIANT*)pThis)->vt = VT_BSTR;
        ((tagVARIANT*)pThis)->bstrVal = (int)SysAllocString(lpszSrc);
    }

    /// <summary>_bstr_t::Data_t::Release: the last reference frees the strings and the holder.</summary>
    internal static unsafe void dai(uint pData)
    {
        _bstr_t.Data_t* d = (_bstr_t.Data_t*)(nint)pData;
        if (--d->m_RefCount == 0)
        {
            Free(d);
            LowHeap.Free(d);
        }
    }
}
