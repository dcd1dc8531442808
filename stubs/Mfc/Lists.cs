// Stand-in layouts of the MFC collection templates the decompiler named by letters: CList
// (vtable 0, m_pNodeHead 4, m_pNodeTail 8, m_nCount 12, m_pNodeFree 16, m_pBlocks 20, m_nBlockSize
// 24; node pNext 0, pPrev 4, data 8) and the ATL buffers and COM holders.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal unsafe struct CPtrList
{
    public int vfptr, m_pNodeHead, m_pNodeTail, m_nCount, m_pNodeFree, m_pBlocks, m_nBlockSize;
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; }
}
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct ca { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct cb { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct ch { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct dd { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct df { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct di { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct dj { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct ds { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct ec { [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CNode { public int pNext, pPrev, data; } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct eo { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bz { public int m_pData; }
[StructLayout(LayoutKind.Sequential, Size = 264)] internal struct cl { public int m_p; }
[StructLayout(LayoutKind.Sequential, Size = 264)] internal struct cm { public int m_p; }

namespace std
{
    /// <summary>A holder of one heap block, released when non-zero.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ax { public int m_pData; }
}

/// <summary>CList templates the dialog code names ay, az and bg; RemoveAll frees the node blocks and empties the list.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] internal unsafe struct ay { public CPtrList list; public void RemoveAll() { fixed (CPtrList* l = &list) Module1.ListRemoveAll(l); } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal unsafe struct az { public CPtrList list; public void RemoveAll() { fixed (CPtrList* l = &list) Module1.ListRemoveAll(l); } }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal unsafe struct bg { public CPtrList list; public void RemoveAll() { fixed (CPtrList* l = &list) Module1.ListRemoveAll(l); } }

internal partial class Module1
{
    /// <summary>CList::AddTail for a list of 4-byte elements: a new node from the low heap, linked at the tail.</summary>
    internal static unsafe void ListAddTail(void* list, int value)
    {
        CPtrList* l = (CPtrList*)list;
        // Each node comes in a block of its own, chained into m_pBlocks as CPlex blocks are.
        int* block = (int*)LowHeap.Alloc((uint)(4 + sizeof(CPtrList.CNode)));
        *block = l->m_pBlocks;
        l->m_pBlocks = (int)(nint)block;
        CPtrList.CNode* node = (CPtrList.CNode*)(block + 1);
        node->data = value;
        node->pPrev = l->m_pNodeTail;
        if (l->m_pNodeTail != 0) ((CPtrList.CNode*)(nint)l->m_pNodeTail)->pNext = (int)(nint)node;
        else l->m_pNodeHead = (int)(nint)node;
        l->m_pNodeTail = (int)(nint)node;
        l->m_nCount++;
    }

    /// <summary>CList::RemoveAll: the counts and links are cleared and the node blocks freed.</summary>
    internal static unsafe void ListRemoveAll(CPtrList* l)
    {
        l->m_nCount = l->m_pNodeHead = l->m_pNodeTail = l->m_pNodeFree = 0;
        esa(l->m_pBlocks);
        l->m_pBlocks = 0;
    }

    /// <summary>CArchive::WriteCount: a word, or 0xFFFF and a dword.</summary>
    internal static unsafe void WriteCount(CArchive* ar, int n)
    {
        if (n < 0xFFFF) cid(ar, (ushort)n);
        else { cid(ar, (ushort)0xFFFF); cid(ar, n); }
    }

    /// <summary>CArchive::ReadCount.</summary>
    internal static unsafe int ReadCount(CArchive* ar)
    {
        ushort w;
        cig(ar, (byte*)&w); cig(ar, (byte*)&w + 1);
        if (w != 0xFFFF) return w;
        int n;
        cig(ar, &n);
        return n;
    }
}
