/*
 * Reads and writes fixed-layout records to an MFC CArchive by field offset: each Store writes
 * string slots with cie and numeric fields with cid, and the matching Load visits the same offsets
 * in the same order with cio and cig, so each pair must stay in step. The Serialize methods pick
 * the direction from bit 0 of the int at offset 24 of the archive. The job scheduler record is
 * handled as its own options followed by six sub-records embedded at fixed offsets. Alongside sit
 * helpers for linked lists that share a node chain, free list and count, for heap buffers that may
 * point at inline storage, for overflow-checked multiplication, and for comparing OLE dates and
 * building spans. AtlThrowImpl is the common failure path: it turns one error code into a memory
 * exception and every other code into an OLE exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ATL;
using std;

internal partial class Module1
{
    /// <summary>
    /// Writes the flag straight into the byte at offset 12 of the object; nothing else in the
    /// object changes.
    /// </summary>
    internal static unsafe void SetDisplayMessageFlag(CFileLarge* d, [MarshalAs(UnmanagedType.U1)] bool bDisplayMessage)
    {
        *(bool*)((nint)d + 12) = bDisplayMessage;
    }

    /// <summary>
    /// Passes the int at offset 32 of the window object to EnableWindow as the handle; 1 enables
    /// input, and DisableWnd below passes 0 to disable it.
    /// </summary>
    internal static unsafe void EnableWnd(CWnd* d)
    {
        EnableWindow(*(int*)((nint)d + 32), 1);
    }

    internal static unsafe void DisableWnd(CWnd* d)
    {
        EnableWindow(*(int*)((nint)d + 32), 0);
    }

    internal static unsafe void cfm(CWnd* d, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// Dump, Serialize and the other empty-bodied overloads here accept their arguments and return
    /// without touching them.
    /// </summary>
    internal static unsafe void Dump(CObject* d, CDumpContext* dc)
    {
    }

    internal static unsafe void cfo(CObject* d)
    {
    }

    internal static unsafe void Serialize(CObject* d, CArchive* ar)
    {
    }

    /// <summary>
    /// VariantClear releases whatever the variant holds and leaves it empty.
    /// </summary>
    internal static unsafe void Destruct(_variant_t* d)
    {
        VariantClear((tagVARIANT*)d);
    }

    internal static unsafe void OperatorDelete(void* p)
    {
        delete(p);
    }

    /// <summary>
    /// Single throw point for the helpers below. The code that AllocateHeap passes when malloc
    /// returns null becomes an MFC memory exception. Every other code, such as the one
    /// AtlMultiplyThrow passes on overflow, becomes an OLE exception carrying hr.
    /// </summary>
    internal static void AtlThrowImpl(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        // AfxThrowMemoryException does not return, so this line is reached only for the other
        // codes.
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// Writes the mailbox record field by field: string slots at 8 and then 4 (in that order), two
    /// ints, strings at 20 through 36, four ints and two 64-bit values at 56 and 64. Load below
    /// must visit the same offsets in the same sequence, or every later field would land in the
    /// wrong slot.
    /// </summary>
    internal static unsafe void Store(ST_O365_MAILBOX_DETAIL* d, CArchive* ar)
    {
        cie(ar, (x*)((nint)d + 8));
        cie(ar, (x*)((nint)d + 4));
        cid(ar, *(int*)((nint)d + 12));
        cid(ar, *(int*)((nint)d + 16));
        cie(ar, (x*)((nint)d + 20));
        cie(ar, (x*)((nint)d + 24));
        cie(ar, (x*)((nint)d + 28));
        cie(ar, (x*)((nint)d + 32));
        cie(ar, (x*)((nint)d + 36));
        cid(ar, *(int*)((nint)d + 40));
        cid(ar, *(int*)((nint)d + 44));
        cid(ar, *(int*)((nint)d + 48));
        cid(ar, *(int*)((nint)d + 52));
        cid(ar, *(long*)((nint)d + 56));
        cid(ar, *(long*)((nint)d + 64));
    }

    /// <summary>
    /// Mirror of the Store above, with the same offsets in the same order, using cio for the string
    /// slots and cig for the numeric ones.
    /// </summary>
    internal static unsafe void Load(ST_O365_MAILBOX_DETAIL* d, CArchive* ar)
    {
        cio(ar, (x*)((nint)d + 8));
        cio(ar, (x*)((nint)d + 4));
        cig(ar, (int*)((nint)d + 12));
        cig(ar, (int*)((nint)d + 16));
        cio(ar, (x*)((nint)d + 20));
        cio(ar, (x*)((nint)d + 24));
        cio(ar, (x*)((nint)d + 28));
        cio(ar, (x*)((nint)d + 32));
        cio(ar, (x*)((nint)d + 36));
        cig(ar, (int*)((nint)d + 40));
        cig(ar, (int*)((nint)d + 44));
        cig(ar, (int*)((nint)d + 48));
        cig(ar, (int*)((nint)d + 52));
        cig(ar, (long*)((nint)d + 56));
        cig(ar, (long*)((nint)d + 64));
    }

    /// <summary>
    /// Empties the list. It walks the node chain from the pointer at offset 4 and passes each
    /// node's offset-8 slot to eqm. It then zeroes the fields at 12, 16, 8 and 4, hands the block
    /// pointer at offset 20 to esa and clears it. FreeNode depends on this reset, since offset 12
    /// is its live count and offset 16 its free-list head.
    /// </summary>
    internal static unsafe void RemoveAllElements(cb* d)
    {
        cb.CNode* ptr = (cb.CNode*)(*(int*)((nint)d + 4));
        if (ptr != null)
        {
            do
            {
                eqm((x*)((nint)ptr + 8));
                // The next link is the first int in the node. A zero ends the walk, and an empty
                // list (head 0) skips the loop entirely.
                ptr = (cb.CNode*)(*(int*)ptr);
            }
            while (ptr != null);
        }
        *(int*)((nint)d + 12) = 0;
        *(int*)((nint)d + 16) = 0;
        *(int*)((nint)d + 8) = 0;
        *(int*)((nint)d + 4) = 0;
        esa(*(int*)((nint)d + 20));
        *(int*)((nint)d + 20) = 0;
    }

    /// <summary>
    /// Same reset as the cb overload, but the walk only steps through the links without calling
    /// anything per node. Afterwards the fields at 4, 8, 12 and 16 are zero and the block at 20 has
    /// gone through esa.
    /// </summary>
    internal static unsafe void RemoveAllElements(ca* d)
    {
        ca.CNode* ptr = (ca.CNode*)(*(int*)((nint)d + 4));
        if (ptr != null)
        {
            do
            {
                ptr = (ca.CNode*)(*(int*)ptr);
            }
            while (ptr != null);
        }
        *(int*)((nint)d + 12) = 0;
        *(int*)((nint)d + 16) = 0;
        *(int*)((nint)d + 8) = 0;
        *(int*)((nint)d + 4) = 0;
        esa(*(int*)((nint)d + 20));
        *(int*)((nint)d + 20) = 0;
    }

    /// <summary>
    /// Moves the raw bytes of an array of pointers, four bytes per element, to or from the archive;
    /// the records the pointers refer to are not visited. As in the Serialize methods, bit 0 of the
    /// int at offset 24 of the archive sets the direction: clear writes through esr, set reads
    /// through est.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ST_O365_MAILBOX_DETAIL** pElements, int nCount)
    {
        // A zero count with a null array is allowed and transfers nothing, while a nonzero count
        // with a null array throws before any transfer.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint num;
        uint num2;
        uint num3;
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            num = (uint)nCount;
            if ((uint)nCount > 0u)
            {
                ST_O365_MAILBOX_DETAIL** ptr = pElements;
                do
                {
                    int num4;
                    // Chunks are capped at 536870911 elements so that the byte count num2 * 4 (at
                    // most 2147483644) fits in uint without wrapping. For nCount = 600000000 the
                    // loop runs twice: first 536870911 elements (2147483644 bytes), then 63129089.
                    if (num >= 536870911u)
                    {
                        num4 = 536870911;
                    }
                    else
                    {
                        num4 = (int)num;
                    }
                    num2 = (uint)num4;
                    esr(ar, ptr, num2 * 4u);
                    num -= num2;
                    // Advances by the chunk size in bytes, since num2 << 2 equals num2 * 4.
                    ptr = (ST_O365_MAILBOX_DETAIL**)((num2 << 2) + (nint)ptr);
                }
                while (num > 0u);
            }
            return;
        }
        num3 = (uint)nCount;
        ST_O365_MAILBOX_DETAIL** ptr2 = pElements;
        if ((uint)nCount <= 0u)
        {
            return;
        }
        do
        {
            int num5;
            if (num3 >= 536870911u)
            {
                num5 = 536870911;
            }
            else
            {
                num5 = (int)num3;
            }
            num2 = (uint)num5;
            uint num6 = num2 * 4;
            // On the read side a short transfer means the archive ran out of data. It throws an
            // end-of-file archive exception rather than continue with the rest of the array.
            if (est(ar, ptr2, num6) != num6)
            {
                AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                return;
            }
            num3 -= num2;
            ptr2 = (ST_O365_MAILBOX_DETAIL**)((num2 << 2) + (nint)ptr2);
        }
        while (num3 > 0u);
    }

    /// <summary>
    /// Same shape as the ca overload, for the ch list type.
    /// </summary>
    internal static unsafe void RemoveAllElements(ch* d)
    {
        ch.CNode* ptr = (ch.CNode*)(*(int*)((nint)d + 4));
        if (ptr != null)
        {
            do
            {
                ptr = (ch.CNode*)(*(int*)ptr);
            }
            while (ptr != null);
        }
        *(int*)((nint)d + 12) = 0;
        *(int*)((nint)d + 16) = 0;
        *(int*)((nint)d + 8) = 0;
        *(int*)((nint)d + 4) = 0;
        esa(*(int*)((nint)d + 20));
        *(int*)((nint)d + 20) = 0;
    }

    /// <summary>
    /// Same chunked pointer-array transfer as the mailbox overload above, for project detail
    /// pointers, with the same null check, 536870911-element cap and end-of-file check.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ST_O365_PROJECT_DETAILS** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint num;
        uint num2;
        uint num3;
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            num = (uint)nCount;
            if ((uint)nCount > 0u)
            {
                ST_O365_PROJECT_DETAILS** ptr = pElements;
                do
                {
                    int num4;
                    if (num >= 536870911u)
                    {
                        num4 = 536870911;
                    }
                    else
                    {
                        num4 = (int)num;
                    }
                    num2 = (uint)num4;
                    esr(ar, ptr, num2 * 4u);
                    num -= num2;
                    ptr = (ST_O365_PROJECT_DETAILS**)((num2 << 2) + (nint)ptr);
                }
                while (num > 0u);
            }
            return;
        }
        num3 = (uint)nCount;
        ST_O365_PROJECT_DETAILS** ptr2 = pElements;
        if ((uint)nCount <= 0u)
        {
            return;
        }
        do
        {
            int num5;
            if (num3 >= 536870911u)
            {
                num5 = 536870911;
            }
            else
            {
                num5 = (int)num3;
            }
            num2 = (uint)num5;
            uint num6 = num2 * 4;
            if (est(ar, ptr2, num6) != num6)
            {
                AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                return;
            }
            num3 -= num2;
            ptr2 = (ST_O365_PROJECT_DETAILS**)((num2 << 2) + (nint)ptr2);
        }
        while (num3 > 0u);
    }

    /// <summary>
    /// Writes the list record in this order: string slots at 4 and 8, four ints, 64-bit values at
    /// 32 and 40, and doubles at 48 and 56. Load below reads the same offsets in the same order.
    /// </summary>
    internal static unsafe void Store(ST_LIST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        cie(ar, (x*)((nint)d + 4));
        cie(ar, (x*)((nint)d + 8));
        cid(ar, *(int*)((nint)d + 12));
        cid(ar, *(int*)((nint)d + 16));
        cid(ar, *(int*)((nint)d + 20));
        cid(ar, *(int*)((nint)d + 24));
        cid(ar, *(long*)((nint)d + 32));
        cid(ar, *(long*)((nint)d + 40));
        cid(ar, *(double*)((nint)d + 48));
        cid(ar, *(double*)((nint)d + 56));
    }

    internal static unsafe void Load(ST_LIST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        cio(ar, (x*)((nint)d + 4));
        cio(ar, (x*)((nint)d + 8));
        cig(ar, (int*)((nint)d + 12));
        cig(ar, (int*)((nint)d + 16));
        cig(ar, (int*)((nint)d + 20));
        cig(ar, (int*)((nint)d + 24));
        cig(ar, (long*)((nint)d + 32));
        cig(ar, (long*)((nint)d + 40));
        cig(ar, (double*)((nint)d + 48));
        cig(ar, (double*)((nint)d + 56));
    }

    internal static unsafe void chz(CObject* d)
    {
    }

    internal static unsafe void cia(CException* d)
    {
    }

    /// <summary>
    /// Writes one string slot. The count from eri goes to AfxWriteStringLength with the
    /// wide-character flag set, then eqj's data is written as eri(str) &lt;&lt; 1 bytes, two per
    /// character. A 5-character string gives the length prefix followed by 10 bytes. It returns the
    /// archive so calls can chain.
    /// </summary>
    internal static unsafe CArchive* cie(CArchive* d, x* str)
    {
        AfxWriteStringLength(d, (uint)eri((az*)str), 1);
        esr(d, (void*)eqj((az*)str), (uint)(eri((az*)str) << 1));
        return d;
    }

    /// <summary>
    /// Writes the project detail record. String slot 16 is written after 20 and 24 rather than in
    /// offset order, so any reader of this stream must take the slots in this same sequence.
    /// </summary>
    internal static unsafe void Store(ST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        cie(ar, (x*)d);
        cie(ar, (x*)((nint)d + 4));
        cie(ar, (x*)((nint)d + 8));
        cie(ar, (x*)((nint)d + 12));
        cie(ar, (x*)((nint)d + 20));
        cie(ar, (x*)((nint)d + 24));
        cie(ar, (x*)((nint)d + 16));
        cie(ar, (x*)((nint)d + 28));
        cie(ar, (x*)((nint)d + 32));
        cid(ar, *(double*)((nint)d + 40));
        cid(ar, *(double*)((nint)d + 48));
        int num;
        // Each of the bytes at 56, 57 and 58 is normalized before writing, so a stored byte of 5
        // goes out as 1 and the archive only ever holds 0 or 1 for these three.
        if (*(byte*)((nint)d + 56) == 0)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        cid(ar, (byte)num);
        int num3;
        if (*(byte*)((nint)d + 57) == 0)
        {
            num3 = 0;
        }
        else
        {
            num3 = 1;
        }
        cid(ar, (byte)num3);
        int num5;
        if (*(byte*)((nint)d + 58) == 0)
        {
            num5 = 0;
        }
        else
        {
            num5 = 1;
        }
        cid(ar, (byte)num5);
        cie(ar, (x*)((nint)d + 60));
        cie(ar, (x*)((nint)d + 64));
        cid(ar, *(int*)((nint)d + 68));
        cid(ar, *(int*)((nint)d + 72));
        cid(ar, *(int*)((nint)d + 76));
        cid(ar, *(int*)((nint)d + 80));
        cid(ar, *(long*)((nint)d + 88));
        cid(ar, *(long*)((nint)d + 96));
        cid(ar, *(double*)((nint)d + 104));
        cid(ar, *(double*)((nint)d + 112));
    }

    /// <summary>
    /// Allocates with malloc and stores the address in the first int of the object. A null result
    /// goes to AtlThrowImpl with the code it turns into a memory exception, which throws, so the
    /// pointer field is written only on success.
    /// </summary>
    internal static unsafe void AllocateHeap(cl* d, uint nBytes)
    {
        sbyte* ptr = (sbyte*)malloc(nBytes);
        if (ptr == null)
        {
            AtlThrowImpl(-2147024882);
        }
        *(int*)d = (int)ptr;
    }

    internal static unsafe void FreeHeap(cl* d)
    {
        free(*(int*)d);
    }

    /// <summary>
    /// The buffer pointer at offset 0 may point at the object's own storage starting at offset 4.
    /// free is called only when the pointer differs from d + 4, so a buffer sitting inside the
    /// object is never passed to free.
    /// </summary>
    internal static unsafe void Destruct(cl* d)
    {
        if (!(*(int*)d == (nint)d + 4))
        {
            FreeHeap(d);
        }
    }

    /// <summary>
    /// Same as the cl overload for a char buffer. Destruct for cm below applies the same
    /// inline-storage test before freeing.
    /// </summary>
    internal static unsafe void AllocateHeap(cm* d, uint nBytes)
    {
        char* ptr = (char*)malloc(nBytes);
        if (ptr == null)
        {
            AtlThrowImpl(-2147024882);
        }
        *(int*)d = (int)ptr;
    }

    /// <summary>
    /// Multiplies in 64 bits so the full product is known, and returns it only if it fits in 32
    /// bits; otherwise AtlThrowImpl throws an OLE exception. Example: 65535 * 65537 = 4294967295
    /// fits, while 65536 * 65536 = 4294967296 exceeds uint.MaxValue and throws.
    /// </summary>
    internal static uint AtlMultiplyThrow(uint tLeft, uint tRight)
    {
        ulong num = (ulong)tLeft * (ulong)tRight;
        uint result = default(uint);
        if (num <= uint.MaxValue)
        {
            result = (uint)num;
        }
        else
        {
            AtlThrowImpl(-2147024362);
        }
        return result;
    }

    internal static unsafe void FreeHeap(cm* d)
    {
        free(*(int*)d);
    }

    internal static unsafe void Destruct(cm* d)
    {
        if (!(*(int*)d == (nint)d + 4))
        {
            FreeHeap(d);
        }
    }

    /// <summary>
    /// Picks Store or Load for the project record from bit 0 of the archive's int at offset 24, and
    /// returns false either way.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Serialize(ST_O365_PROJECT_DETAILS* d, CArchive* ar)
    {
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(d, ar);
        }
        else
        {
            Load(d, ar);
        }
        return false;
    }

    /// <summary>
    /// Hands the value in the first int to eql only when it is nonzero.
    /// </summary>
    internal static unsafe void Destruct(bz* d)
    {
        uint num = (uint)(*(int*)d);
        if (num != 0)
        {
            eql(num);
        }
    }

    /// <summary>
    /// Replaces the scheduler pointer held at offset 24 of the manager, with the byte at offset 0
    /// acting as an ownership flag. Only when that byte is 1 and a pointer is present is the old
    /// scheduler destructed and deleted with size 552. That size matches the scheduler layout
    /// serialized below, whose last field is the double at offset 544. The flag is cleared in that
    /// case and not set again, so a later call frees the new pointer only if the byte is 1 again by
    /// then. When the flag is not 1 the old pointer is just overwritten.
    /// </summary>
    internal static unsafe void ReplaceScheduler(CDravilixSedulerManager* d, ST_MIGRATION_JOB_SCHEDULER* pST_MIGRATION_JOB_SCHEDULER)
    {
        if (*(byte*)d == 1)
        {
            uint value = (uint)(*(int*)((nint)d + 24));
            if (value != 0)
            {
                *(sbyte*)d = 0;
                ST_MIGRATION_JOB_SCHEDULER* ptr = (ST_MIGRATION_JOB_SCHEDULER*)value;
                Destruct(ptr);
                delete(ptr, 552u);
                *(int*)((nint)d + 24) = 0;
            }
        }
        *(int*)((nint)d + 24) = (int)pST_MIGRATION_JOB_SCHEDULER;
    }

    /// <summary>
    /// Day bits are split over two 64-bit masks: days 1 to 16 use the one at offset 16, and days 17
    /// and up use the one at offset 24. Day 1 tests bit 0 at offset 16, and day 20 tests bit 3 at
    /// offset 24. The shift is done on an int and widened before the AND.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsMonthDaySelected(ST_MIGRATION_MONTHLY_JOB_SCHEDULER* d, int iDay)
    {
        bool result = false;
        if (iDay <= 16)
        {
            if ((1 << iDay - 1 & *(long*)((nint)d + 16)) != 0)
            {
                result = true;
            }
        }
        else if ((1 << iDay - 17 & *(long*)((nint)d + 24)) != 0)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Builds the span in days as a double: 1 day, 12 hours, 30 minutes and 0 seconds give 1 + 0.5
    /// + 0.0208333 = 1.5208333. The status at offset 8 is reset to 0 and set to 1 only when the
    /// value lies beyond plus or minus 3615897.
    /// </summary>
    internal static unsafe void SetDateTimeSpan(COleDateTimeSpan* d, int lDays, int nHours, int nMins, int nSecs)
    {
        double num = nHours / 24.0 + lDays + nMins / 1440.0 + nSecs / 86400.0;
        *(double*)d = num;
        *(int*)((nint)d + 8) = 0;
        if (num < -3615897.0 || num > 3615897.0)
        {
            *(int*)((nint)d + 8) = 1;
        }
    }

    /// <summary>
    /// Compares only when both statuses at offset 8 are 0, and returns false otherwise.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DateTimeLess(COleDateTime* d, COleDateTime* date)
    {
        if (*(int*)((nint)d + 8) == 0 && 0 == *(int*)((nint)date + 8))
        {
            double num2;
            double num3 = *(double*)d;
            double result;
            double result3;
            // Negative OLE dates keep the time of day as a positive fraction after the day, so raw
            // values below zero do not order by time. Values under -5.787037037037037e-06 (0.5 /
            // 86400, half a second in days) are mirrored around their ceiling. So -1.25 becomes -1
            // - (-0.25) = -0.75 and -1.5 becomes -0.5, and 06:00 now compares below 12:00 on that
            // day, where raw -1.25 > -1.5 would not.
            if (num3 > -5.787037037037037e-06)
            {
                result = num3;
            }
            else
            {
                double num = Math.Ceiling(num3);
                result = num - (num3 - num);
            }
            double num4 = *(double*)date;
            if (num4 > -5.787037037037037e-06)
            {
                result3 = num4;
            }
            else
            {
                num2 = Math.Ceiling(num4);
                result3 = num2 - (num4 - num2);
            }
            return result < result3;
        }
        return false;
    }

    /// <summary>
    /// Equal only when both statuses match. For status 0 the raw values must lie within half a
    /// second (5.787037037037037e-06 days) of each other, with no mirroring. Two dates that both
    /// carry status 2 count as equal, and any other shared status gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DateTimeEqual(COleDateTime* d, COleDateTime* date)
    {
        int num = *(int*)((nint)d + 8);
        if (num == *(int*)((nint)date + 8))
        {
            return num switch
            {
                0 => *(double*)d + 5.787037037037037e-06 > *(double*)date && *(double*)d - 5.787037037037037e-06 < *(double*)date,
                2 => true,
                _ => false,
            };
        }
        return false;
    }

    /// <summary>
    /// Same as DateTimeLess with the final comparison reversed. Both return false when either
    /// status is nonzero, so neither is the negation of the other.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DateTimeGreater(COleDateTime* d, COleDateTime* date)
    {
        if (*(int*)((nint)d + 8) == 0 && 0 == *(int*)((nint)date + 8))
        {
            double num2;
            double num3 = *(double*)d;
            double result;
            double result3;
            if (num3 > -5.787037037037037e-06)
            {
                result = num3;
            }
            else
            {
                double num = Math.Ceiling(num3);
                result = num - (num3 - num);
            }
            double num4 = *(double*)date;
            if (num4 > -5.787037037037037e-06)
            {
                result3 = num4;
            }
            else
            {
                num2 = Math.Ceiling(num4);
                result3 = num2 - (num4 - num2);
            }
            return result > result3;
        }
        return false;
    }

    /// <summary>
    /// Writes the scheduler's own fields at offsets 0, 4, 8 and from 456 on; the six sub-records
    /// embedded between 16 and 456 are left to Serialize. The double at 456 is written last, after
    /// the fields at 464 to 544, and LoadSchedulerOptions reads it in that same position.
    /// </summary>
    internal static unsafe void StoreSchedulerOptions(ST_MIGRATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        cid(ar, *(int*)d);
        cie(ar, (x*)((nint)d + 4));
        cie(ar, (x*)((nint)d + 8));
        cie(ar, (x*)((nint)d + 464));
        cie(ar, (x*)((nint)d + 468));
        cie(ar, (x*)((nint)d + 472));
        cie(ar, (x*)((nint)d + 476));
        cid(ar, *(int*)((nint)d + 480));
        cid(ar, *(int*)((nint)d + 484));
        cid(ar, *(int*)((nint)d + 488));
        cid(ar, *(int*)((nint)d + 492));
        cid(ar, *(int*)((nint)d + 496));
        cid(ar, *(int*)((nint)d + 500));
        cid(ar, *(int*)((nint)d + 504));
        cid(ar, *(long*)((nint)d + 512));
        cid(ar, *(long*)((nint)d + 520));
        cid(ar, *(double*)((nint)d + 528));
        cid(ar, *(double*)((nint)d + 536));
        cid(ar, *(double*)((nint)d + 544));
        cid(ar, *(double*)((nint)d + 456));
    }

    internal static unsafe void LoadSchedulerOptions(ST_MIGRATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        cig(ar, (int*)d);
        cio(ar, (x*)((nint)d + 4));
        cio(ar, (x*)((nint)d + 8));
        cio(ar, (x*)((nint)d + 464));
        cio(ar, (x*)((nint)d + 468));
        cio(ar, (x*)((nint)d + 472));
        cio(ar, (x*)((nint)d + 476));
        cig(ar, (int*)((nint)d + 480));
        cig(ar, (int*)((nint)d + 484));
        cig(ar, (int*)((nint)d + 488));
        cig(ar, (int*)((nint)d + 492));
        cig(ar, (int*)((nint)d + 496));
        cig(ar, (int*)((nint)d + 500));
        cig(ar, (int*)((nint)d + 504));
        cig(ar, (long*)((nint)d + 512));
        cig(ar, (long*)((nint)d + 520));
        cig(ar, (double*)((nint)d + 528));
        cig(ar, (double*)((nint)d + 536));
        cig(ar, (double*)((nint)d + 544));
        cig(ar, (double*)((nint)d + 456));
    }

    /// <summary>
    /// In each sub-record Store and Load pair below, Load visits the offsets Store writes, in the
    /// same order. Each sub-record's size, from its last field (here 56 + 8 = 64), matches its
    /// spacing inside the scheduler: 16, 80, 144, 208, 296 and 376, ending at 456.
    /// </summary>
    internal static unsafe void Store(ST_MIGRATION_ONCE_JOB_SCHEDULER* d, CArchive* ar)
    {
        cid(ar, *(double*)d);
        cie(ar, (x*)((nint)d + 8));
        cie(ar, (x*)((nint)d + 12));
        cid(ar, *(int*)((nint)d + 16));
        cid(ar, *(int*)((nint)d + 20));
        cid(ar, *(int*)((nint)d + 24));
        cid(ar, *(int*)((nint)d + 28));
        cid(ar, *(long*)((nint)d + 32));
        cid(ar, *(long*)((nint)d + 40));
        cid(ar, *(double*)((nint)d + 48));
        cid(ar, *(double*)((nint)d + 56));
    }

    internal static unsafe void Load(ST_MIGRATION_ONCE_JOB_SCHEDULER* d, CArchive* ar)
    {
        cig(ar, (double*)d);
        cio(ar, (x*)((nint)d + 8));
        cio(ar, (x*)((nint)d + 12));
        cig(ar, (int*)((nint)d + 16));
        cig(ar, (int*)((nint)d + 20));
        cig(ar, (int*)((nint)d + 24));
        cig(ar, (int*)((nint)d + 28));
        cig(ar, (long*)((nint)d + 32));
        cig(ar, (long*)((nint)d + 40));
        cig(ar, (double*)((nint)d + 48));
        cig(ar, (double*)((nint)d + 56));
    }

    internal static unsafe void Store(ST_MIGRATION_DAILY_JOB_SCHEDULER* d, CArchive* ar)
    {
        cid(ar, *(int*)d);
        cie(ar, (x*)((nint)d + 4));
        cie(ar, (x*)((nint)d + 8));
        cid(ar, *(int*)((nint)d + 12));
        cid(ar, *(int*)((nint)d + 16));
        cid(ar, *(int*)((nint)d + 20));
        cid(ar, *(int*)((nint)d + 24));
        cid(ar, *(long*)((nint)d + 32));
        cid(ar, *(long*)((nint)d + 40));
        cid(ar, *(double*)((nint)d + 48));
        cid(ar, *(double*)((nint)d + 56));
    }

    internal static unsafe void Load(ST_MIGRATION_DAILY_JOB_SCHEDULER* d, CArchive* ar)
    {
        cig(ar, (int*)d);
        cio(ar, (x*)((nint)d + 4));
        cio(ar, (x*)((nint)d + 8));
        cig(ar, (int*)((nint)d + 12));
        cig(ar, (int*)((nint)d + 16));
        cig(ar, (int*)((nint)d + 20));
        cig(ar, (int*)((nint)d + 24));
        cig(ar, (long*)((nint)d + 32));
        cig(ar, (long*)((nint)d + 40));
        cig(ar, (double*)((nint)d + 48));
        cig(ar, (double*)((nint)d + 56));
    }

    internal static unsafe void Store(ST_MIGRATION_WEEKLY_JOB_SCHEDULER* d, CArchive* ar)
    {
        cid(ar, *(int*)d);
        cid(ar, *(int*)((nint)d + 4));
        cie(ar, (x*)((nint)d + 8));
        cie(ar, (x*)((nint)d + 12));
        cid(ar, *(int*)((nint)d + 16));
        cid(ar, *(int*)((nint)d + 20));
        cid(ar, *(int*)((nint)d + 24));
        cid(ar, *(int*)((nint)d + 28));
        cid(ar, *(long*)((nint)d + 32));
        cid(ar, *(long*)((nint)d + 40));
        cid(ar, *(double*)((nint)d + 48));
        cid(ar, *(double*)((nint)d + 56));
    }

    internal static unsafe void Load(ST_MIGRATION_WEEKLY_JOB_SCHEDULER* d, CArchive* ar)
    {
        cig(ar, (int*)d);
        cig(ar, (int*)((nint)d + 4));
        cio(ar, (x*)((nint)d + 8));
        cio(ar, (x*)((nint)d + 12));
        cig(ar, (int*)((nint)d + 16));
        cig(ar, (int*)((nint)d + 20));
        cig(ar, (int*)((nint)d + 24));
        cig(ar, (int*)((nint)d + 28));
        cig(ar, (long*)((nint)d + 32));
        cig(ar, (long*)((nint)d + 40));
        cig(ar, (double*)((nint)d + 48));
        cig(ar, (double*)((nint)d + 56));
    }

    /// <summary>
    /// Writes the mask at offset 24 before the one at 16, and only then the int at 12. These are
    /// the day bits IsMonthDaySelected tests, and Load reads them in this same order.
    /// </summary>
    internal static unsafe void Store(ST_MIGRATION_MONTHLY_JOB_SCHEDULER* d, CArchive* ar)
    {
        cid(ar, *(int*)d);
        cid(ar, *(int*)((nint)d + 4));
        cid(ar, *(int*)((nint)d + 8));
        cid(ar, *(long*)((nint)d + 24));
        cid(ar, *(long*)((nint)d + 16));
        cid(ar, *(int*)((nint)d + 12));
        cie(ar, (x*)((nint)d + 32));
        cie(ar, (x*)((nint)d + 36));
        cid(ar, *(int*)((nint)d + 40));
        cid(ar, *(int*)((nint)d + 44));
        cid(ar, *(int*)((nint)d + 48));
        cid(ar, *(int*)((nint)d + 52));
        cid(ar, *(long*)((nint)d + 56));
        cid(ar, *(long*)((nint)d + 64));
        cid(ar, *(double*)((nint)d + 72));
        cid(ar, *(double*)((nint)d + 80));
    }

    internal static unsafe void Load(ST_MIGRATION_MONTHLY_JOB_SCHEDULER* d, CArchive* ar)
    {
        cig(ar, (int*)d);
        cig(ar, (int*)((nint)d + 4));
        cig(ar, (int*)((nint)d + 8));
        cig(ar, (long*)((nint)d + 24));
        cig(ar, (long*)((nint)d + 16));
        cig(ar, (int*)((nint)d + 12));
        cio(ar, (x*)((nint)d + 32));
        cio(ar, (x*)((nint)d + 36));
        cig(ar, (int*)((nint)d + 40));
        cig(ar, (int*)((nint)d + 44));
        cig(ar, (int*)((nint)d + 48));
        cig(ar, (int*)((nint)d + 52));
        cig(ar, (long*)((nint)d + 56));
        cig(ar, (long*)((nint)d + 64));
        cig(ar, (double*)((nint)d + 72));
        cig(ar, (double*)((nint)d + 80));
    }

    internal static unsafe void Store(ST_MIGRATION_FREQUENCY_JOB_SCHEDULER* d, CArchive* ar)
    {
        cid(ar, *(int*)d);
        cid(ar, *(int*)((nint)d + 4));
        cid(ar, *(double*)((nint)d + 8));
        cid(ar, *(double*)((nint)d + 16));
        cie(ar, (x*)((nint)d + 24));
        cie(ar, (x*)((nint)d + 28));
        cid(ar, *(int*)((nint)d + 32));
        cid(ar, *(int*)((nint)d + 36));
        cid(ar, *(int*)((nint)d + 40));
        cid(ar, *(int*)((nint)d + 44));
        cid(ar, *(long*)((nint)d + 48));
        cid(ar, *(long*)((nint)d + 56));
        cid(ar, *(double*)((nint)d + 64));
        cid(ar, *(double*)((nint)d + 72));
    }

    internal static unsafe void Load(ST_MIGRATION_FREQUENCY_JOB_SCHEDULER* d, CArchive* ar)
    {
        cig(ar, (int*)d);
        cig(ar, (int*)((nint)d + 4));
        cig(ar, (double*)((nint)d + 8));
        cig(ar, (double*)((nint)d + 16));
        cio(ar, (x*)((nint)d + 24));
        cio(ar, (x*)((nint)d + 28));
        cig(ar, (int*)((nint)d + 32));
        cig(ar, (int*)((nint)d + 36));
        cig(ar, (int*)((nint)d + 40));
        cig(ar, (int*)((nint)d + 44));
        cig(ar, (long*)((nint)d + 48));
        cig(ar, (long*)((nint)d + 56));
        cig(ar, (double*)((nint)d + 64));
        cig(ar, (double*)((nint)d + 72));
    }

    internal static unsafe void Store(ST_MIGRATION_DURATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        cid(ar, *(int*)d);
        cid(ar, *(double*)((nint)d + 8));
        cid(ar, *(double*)((nint)d + 16));
        cie(ar, (x*)((nint)d + 24));
        cie(ar, (x*)((nint)d + 28));
        cid(ar, *(int*)((nint)d + 32));
        cid(ar, *(int*)((nint)d + 36));
        cid(ar, *(int*)((nint)d + 40));
        cid(ar, *(int*)((nint)d + 44));
        cid(ar, *(long*)((nint)d + 48));
        cid(ar, *(long*)((nint)d + 56));
        cid(ar, *(double*)((nint)d + 64));
        cid(ar, *(double*)((nint)d + 72));
    }

    internal static unsafe void Load(ST_MIGRATION_DURATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        cig(ar, (int*)d);
        cig(ar, (double*)((nint)d + 8));
        cig(ar, (double*)((nint)d + 16));
        cio(ar, (x*)((nint)d + 24));
        cio(ar, (x*)((nint)d + 28));
        cig(ar, (int*)((nint)d + 32));
        cig(ar, (int*)((nint)d + 36));
        cig(ar, (int*)((nint)d + 40));
        cig(ar, (int*)((nint)d + 44));
        cig(ar, (long*)((nint)d + 48));
        cig(ar, (long*)((nint)d + 56));
        cig(ar, (double*)((nint)d + 64));
        cig(ar, (double*)((nint)d + 72));
    }

    /// <summary>
    /// Serializes the whole scheduler in one direction: its own options first, then the once,
    /// daily, weekly, monthly, frequency and duration sub-records at offsets 16, 80, 144, 208, 296
    /// and 376. The direction bit is tested again before each part, and the parts always come in
    /// this order, which is the order a load expects. Returns false in both directions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Serialize(ST_MIGRATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            StoreSchedulerOptions(d, ar);
        }
        else
        {
            LoadSchedulerOptions(d, ar);
        }
        ST_MIGRATION_ONCE_JOB_SCHEDULER* ptr = (ST_MIGRATION_ONCE_JOB_SCHEDULER*)((nint)d + 16);
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(ptr, ar);
        }
        else
        {
            Load(ptr, ar);
        }
        ST_MIGRATION_DAILY_JOB_SCHEDULER* d2 = (ST_MIGRATION_DAILY_JOB_SCHEDULER*)((nint)d + 80);
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(d2, ar);
        }
        else
        {
            Load(d2, ar);
        }
        ST_MIGRATION_WEEKLY_JOB_SCHEDULER* d3 = (ST_MIGRATION_WEEKLY_JOB_SCHEDULER*)((nint)d + 144);
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(d3, ar);
        }
        else
        {
            Load(d3, ar);
        }
        ST_MIGRATION_MONTHLY_JOB_SCHEDULER* d4 = (ST_MIGRATION_MONTHLY_JOB_SCHEDULER*)((nint)d + 208);
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(d4, ar);
        }
        else
        {
            Load(d4, ar);
        }
        ST_MIGRATION_FREQUENCY_JOB_SCHEDULER* d5 = (ST_MIGRATION_FREQUENCY_JOB_SCHEDULER*)((nint)d + 296);
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(d5, ar);
        }
        else
        {
            Load(d5, ar);
        }
        ST_MIGRATION_DURATION_JOB_SCHEDULER* d6 = (ST_MIGRATION_DURATION_JOB_SCHEDULER*)((nint)d + 376);
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(d6, ar);
        }
        else
        {
            Load(d6, ar);
        }
        return false;
    }

    /// <summary>
    /// Closes the handle in the int at offset 4 only when it is nonzero.
    /// </summary>
    internal static unsafe void Destruct(CSingleInstanceApp* d)
    {
        uint num = (uint)(*(int*)((nint)d + 4));
        if (num != 0)
        {
            CloseHandle(num);
        }
    }

    /// <summary>
    /// Returns 1 when the int at offset 0 equals 183, and 0 for any other value.
    /// </summary>
    internal static unsafe int IsAnotherInstanceRunning(CSingleInstanceApp* d)
    {
        return (*(int*)d == 183) ? 1 : 0;
    }

    /// <summary>
    /// Returns a node to the list. The node's offset-8 slot goes through eqm, its first int (the
    /// next link) is pointed at the free-list head at offset 16, and the node becomes the new head.
    /// The count at offset 12 is then decremented. When it reaches 0, RemoveAllElements resets the
    /// whole list, clearing the free list and passing the block at offset 20 to esa.
    /// </summary>
    internal static unsafe void FreeNode(cb* d, cb.CNode* pNode)
    {
        eqm((x*)((nint)pNode + 8));
        *(int*)pNode = *(int*)((nint)d + 16);
        *(int*)((nint)d + 16) = (int)pNode;
        *(int*)((nint)d + 12) = *(int*)((nint)d + 12) + -1;
        if (*(int*)((nint)d + 12) == 0)
        {
            RemoveAllElements(d);
        }
    }
}
