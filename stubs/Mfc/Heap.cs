// Stand-in for the C runtime heap of the 32-bit MFC program (malloc, free, operator new and
// delete). Native records keep pointers in 4-byte fields, so every block comes from one region
// mapped below 2 GiB (libc mmap with an address hint), on x86-64 and on Arm alike.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe class LowHeap
{
    [DllImport("libc", SetLastError = true)]
    private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    [DllImport("libc")]
    private static extern int munmap(IntPtr addr, UIntPtr length);

    private const long RegionSize = 512L << 20;
    private static readonly object Gate = new object();
    private static readonly Dictionary<uint, Stack<int>> FreeBlocks = new Dictionary<uint, Stack<int>>();
    private static long _next, _end;

    private static void Map()
    {
        for (long hint = 0x10000000; hint + RegionSize < 0x7FFFFFFF; hint += 0x08000000)
        {
            IntPtr p = mmap(new IntPtr(hint), new UIntPtr((ulong)RegionSize), 3, 0x22, -1, IntPtr.Zero);
            if (p == new IntPtr(-1)) continue;
            if ((long)p > 0 && (long)p + RegionSize <= 0x7FFFFFFF)
            {
                _next = (long)p;
                _end = (long)p + RegionSize;
                return;
            }
            munmap(p, new UIntPtr((ulong)RegionSize));
        }
        throw new OutOfMemoryException("no memory region below 2 GiB could be mapped");
    }

    /// <summary>A zeroed block of n bytes below 2 GiB; its size is kept in the 8 bytes before it.</summary>
    internal static void* Alloc(uint n)
    {
        uint size = (Math.Max(n, 1u) + 15u) & ~15u;
        lock (Gate)
        {
            int block;
            if (FreeBlocks.TryGetValue(size, out Stack<int> stack) && stack.Count > 0)
            {
                block = stack.Pop();
            }
            else
            {
                if (_end == 0) Map();
                if (_next + size + 16 > _end) return null;
                block = (int)(_next + 16);
                _next += size + 16;
                *(uint*)(block - 8) = size;
            }
            for (long* q = (long*)(nint)block, e = (long*)(nint)(block + size); q < e; q++) *q = 0;
            return (void*)(nint)block;
        }
    }

    internal static void Free(void* p)
    {
        if (p == null) return;
        lock (Gate)
        {
            uint size = *(uint*)((byte*)p - 8);
            if (!FreeBlocks.TryGetValue(size, out Stack<int> stack)) FreeBlocks[size] = stack = new Stack<int>();
            stack.Push((int)(nint)p);
        }
    }
}

internal partial class Module1
{
    internal static unsafe void* malloc(uint nBytes) => LowHeap.Alloc(nBytes);
    internal static unsafe void free(void* p) => LowHeap.Free(p);
    internal static unsafe void free(int p) => LowHeap.Free((void*)(nint)p);
    internal static unsafe void* @new(uint nBytes) => LowHeap.Alloc(nBytes);
    internal static unsafe void delete(void* p) => LowHeap.Free(p);
    internal static unsafe void delete(void* p, uint nBytes) => LowHeap.Free(p);
    /// <summary>operator delete[] of the C runtime.</summary>
    internal static unsafe void eql(uint p) => LowHeap.Free((void*)(nint)p);

    /// <summary>CPlex::FreeDataChain: each block of a list's chain holds the next one in its first word.</summary>
    internal static unsafe void esa(int pBlocks)
    {
        while (pBlocks != 0)
        {
            int next = *(int*)(nint)pBlocks;
            LowHeap.Free((void*)(nint)pBlocks);
            pBlocks = next;
        }
    }

    /// <summary>The unwinder's call of a deleting destructor on a half-built object.</summary>
    internal static unsafe void ___CxxCallUnwindDelDtor(delegate*<void*, void> pfn, void* pObj) => pfn(pObj);
}
