/*
 * Raw-offset helpers over 32-bit record layouts: resets for several linked containers, chunked
 * copying of pointer arrays through a CArchive, paired Store/Load routines for report records, and
 * small CSV-column and COleVariant helpers. Every direction choice reads bit 0 of the int at
 * offset 24 of the archive. When that bit is clear, the writing path runs, which is the branch
 * that Serialize pairs with Store. When it is set, the reading path runs. Each record's Load must
 * issue the same calls, in the same order and at the same widths, as its Store, because the stream
 * carries no field tags. In every record, string-like slots are 4 bytes wide and go through
 * cie/cio, while numbers go through cid/cig at their own width.
 */
using ATL;
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Resets the container at self: the head pointer sits at offset 4, and the ints at 4, 8, 12,
    /// 16 and 20 are zeroed. Nothing is read or changed per node while the chain is walked.
    /// </summary>
    internal static unsafe void RemoveAllElements(dd* self)
    {
        dd.CNode* node = *(dd.CNode**)((nint)self + 4);
        if (node != null)
        {
            // Follows the chain through each node's first field until it reaches null. This reads
            // the nodes but writes nothing to them.
            do
            {
                node = *(dd.CNode**)node;
            }
            while (node != null);
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        // esa receives the value at offset 20 while it is still set, and only then is that slot
        // cleared. Reversing the two steps would pass 0. A second call on an already reset
        // container skips the walk and passes esa a 0.
        esa(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Moves nCount elements of 4 bytes each from or into the array at pElements, treating the
    /// whole array as raw bytes. Each element's own 4 bytes are transferred, not the structure that
    /// element points to. The direction comes from bit 0 at ar+24, and a count of 0 does nothing in
    /// either direction.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ST_JOB_NAME** pElements, int nCount)
    {
        // A null array is rejected only when there is something to move. The pair (0, null) falls
        // through, and both loops are then skipped.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint remaining, chunk;
        ST_JOB_NAME** cursor;
        // When this bit is clear, the bytes go out through esr with no length check. When it is
        // set, the bytes come in through est, and every chunk's returned length is checked.
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            remaining = (uint)nCount;
            cursor = pElements;
            // The cast makes any nonzero nCount enter the loop. A negative nCount is taken as its
            // unsigned value, so -1 counts as 4294967295 elements.
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    // 536870911 is the largest element count whose byte size still fits in a
                    // positive int: 536870911 * 4 = 2147483644. For nCount = 600000000, the first
                    // pass moves 536870911 elements (2147483644 bytes) and leaves 63129089
                    // elements. The second pass moves those 63129089 elements (252516356 bytes)
                    // and ends the loop.
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    // esr receives a byte count, not an element count, so the factor 4 here must
                    // match the element width used in the cursor step.
                    esr(ar, (void*)cursor, chunk * 4);
                    remaining = remaining - chunk;
                    // The cursor moves by bytes through an integer address. chunk * 4 bytes is
                    // exactly chunk elements, and the cap above keeps the (int) cast from turning
                    // negative.
                    cursor = (ST_JOB_NAME**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
        else
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    uint byteCount = chunk * 4;
                    // est reports how many bytes it actually delivered, and any shortfall raises
                    // an endOfFile archive exception. Chunks read before the short one stay
                    // filled, and later slots of the array are left untouched.
                    if (est(ar, (void*)cursor, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                        return;
                    }
                    remaining = remaining - chunk;
                    cursor = (ST_JOB_NAME**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
    }

    /// <summary>
    /// Same reset as the dd overload: the chain from offset 4 is walked, the ints at 4 to 16 are
    /// zeroed, and the value at 20 goes to esa before it is cleared.
    /// </summary>
    internal static unsafe void RemoveAllElements(df* self)
    {
        df.CNode* node = *(df.CNode**)((nint)self + 4);
        if (node != null)
        {
            do
            {
                node = *(df.CNode**)node;
            }
            while (node != null);
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        esa(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Same chunked raw transfer as the ST_JOB_NAME overload; only the element pointer type
    /// differs. Each element still counts as 4 bytes, and the endOfFile check applies when reading.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ST_MAILBOX_REPORT_DETAIL** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint remaining, chunk;
        ST_MAILBOX_REPORT_DETAIL** cursor;
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    // With the same cap of 536870911 elements per pass, an array of 1000 elements
                    // moves in a single pass of 4000 bytes.
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    esr(ar, (void*)cursor, chunk * 4);
                    remaining = remaining - chunk;
                    cursor = (ST_MAILBOX_REPORT_DETAIL**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
        else
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    uint byteCount = chunk * 4;
                    // A short read here stops the transfer partway. The caller sees the archive
                    // exception rather than a partially filled array reported as complete.
                    if (est(ar, (void*)cursor, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                        return;
                    }
                    remaining = remaining - chunk;
                    cursor = (ST_MAILBOX_REPORT_DETAIL**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
    }

    /// <summary>
    /// Same chunked raw transfer as the ST_JOB_NAME overload, for ST_FILTER_DATE_RANGE element
    /// pointers.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ST_FILTER_DATE_RANGE** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint remaining, chunk;
        ST_FILTER_DATE_RANGE** cursor;
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    esr(ar, (void*)cursor, chunk * 4);
                    remaining = remaining - chunk;
                    // Same byte-wise cursor advance as in the other overloads, scaled by the
                    // 4-byte element width.
                    cursor = (ST_FILTER_DATE_RANGE**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
        else
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    uint byteCount = chunk * 4;
                    if (est(ar, (void*)cursor, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                        return;
                    }
                    remaining = remaining - chunk;
                    cursor = (ST_FILTER_DATE_RANGE**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
    }

    /// <summary>
    /// Same reset pattern as the dd overload, applied at the same offsets 4 through 20.
    /// </summary>
    internal static unsafe void RemoveAllElements(dj* self)
    {
        dj.CNode* node = *(dj.CNode**)((nint)self + 4);
        if (node != null)
        {
            do
            {
                node = *(dj.CNode**)node;
            }
            while (node != null);
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        esa(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Same reset pattern as the dd overload. The chain is followed to null before any field is
    /// cleared.
    /// </summary>
    internal static unsafe void RemoveAllElements(di* self)
    {
        di.CNode* node = *(di.CNode**)((nint)self + 4);
        if (node != null)
        {
            do
            {
                node = *(di.CNode**)node;
            }
            while (node != null);
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        esa(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Same chunked raw transfer for ST_O365_TO_O365_MB_NAME element pointers. The writing branch
    /// ignores esr's result, and the reading branch checks est's length.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ST_O365_TO_O365_MB_NAME** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint remaining, chunk;
        ST_O365_TO_O365_MB_NAME** cursor;
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    esr(ar, (void*)cursor, chunk * 4);
                    remaining = remaining - chunk;
                    cursor = (ST_O365_TO_O365_MB_NAME**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
        else
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    uint byteCount = chunk * 4;
                    if (est(ar, (void*)cursor, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                        return;
                    }
                    remaining = remaining - chunk;
                    cursor = (ST_O365_TO_O365_MB_NAME**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
    }

    /// <summary>
    /// Releases nothing: the record's fields are left exactly as they were.
    /// </summary>
    internal static unsafe void Destruct(ST_JOB_START_STOP_PASH* self)
    {
    }

    /// <summary>
    /// Like the ST_JOB_START_STOP_PASH overload, this writes and releases nothing.
    /// </summary>
    internal static unsafe void Destruct(ST_ONE_DRIVE_TO_ONE_DRIVE_JOB_START_STOP_PASH* self)
    {
    }

    /// <summary>
    /// Writes no field, so the object keeps whatever bytes the memory already held. The same
    /// pointer comes back, so calls can be chained.
    /// </summary>
    internal static unsafe CKillProcess* Construct(CKillProcess* self)
    {
        return self;
    }

    /// <summary>
    /// Has no effect; it is paired with the Construct above, which also sets nothing.
    /// </summary>
    internal static unsafe void Destruct(CKillProcess* self)
    {
    }

    /// <summary>
    /// Hands iCoulem to etp together with the CDWordArray embedded at offset 56.
    /// </summary>
    internal static unsafe void AddColumn(CDravilixCSVFileReadWrite* self, int iCoulem)
    {
        // The position argument is read from inside that array, at 56 + 8. In MFC's 32-bit
        // CDWordArray layout, that int is the element count, which puts the value after the
        // current last entry.
        etp((CDWordArray*)((nint)self + 56), *(int*)((nint)self + 56 + 8), (uint)iCoulem);
    }

    /// <summary>
    /// Stores the pair as given, with no range check: the list column goes to offset 44 and the CSV
    /// column to offset 48. Calling again overwrites the previous mapping.
    /// </summary>
    internal static unsafe void SetColumnMapping(CDravilixCSVFileReadWrite* self, int iListCoulemNo, int iCSVCoulemNo)
    {
        *(int*)((nint)self + 44) = iListCoulemNo;
        *(int*)((nint)self + 48) = iCSVCoulemNo;
    }

    internal static unsafe void Destruct(COleVariant* self)
    {
        // VariantClear frees what the variant holds and leaves it typed VT_EMPTY, so the
        // COleVariant memory can be reused or discarded.
        VariantClear((tagVARIANT*)self);
    }

    internal static unsafe COleVariant* Construct(COleVariant* self, char* lpszSrc)
    {
        *(short*)self = 0;
        // The first short of a variant is its type field, and it was set to VT_EMPTY (0) just
        // above. etg therefore starts from an empty variant rather than from whatever type the raw
        // memory held.
        etg(self, lpszSrc);
        return self;
    }

    /// <summary>
    /// Same reset pattern as the dd overload, over the container at self.
    /// </summary>
    internal static unsafe void RemoveAllElements(ds* self)
    {
        ds.CNode* node = *(ds.CNode**)((nint)self + 4);
        if (node != null)
        {
            do
            {
                node = *(ds.CNode**)node;
            }
            while (node != null);
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        esa(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Same chunked raw transfer for ST_CSV_FILE_LINE_DATA element pointers, with a null array
    /// accepted only when nCount is 0.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ST_CSV_FILE_LINE_DATA** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint remaining, chunk;
        ST_CSV_FILE_LINE_DATA** cursor;
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    // In the writing branch, esr's return value is not looked at, so a failed
                    // write is not detected here.
                    esr(ar, (void*)cursor, chunk * 4);
                    remaining = remaining - chunk;
                    cursor = (ST_CSV_FILE_LINE_DATA**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
        else
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    uint byteCount = chunk * 4;
                    if (est(ar, (void*)cursor, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                        return;
                    }
                    remaining = remaining - chunk;
                    cursor = (ST_CSV_FILE_LINE_DATA**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
    }

    /// <summary>
    /// Same reset pattern as the dd overload. After it returns, the head at offset 4 is null and
    /// every call on an empty container passes esa a 0.
    /// </summary>
    internal static unsafe void RemoveAllElements(ec* self)
    {
        ec.CNode* node = *(ec.CNode**)((nint)self + 4);
        if (node != null)
        {
            do
            {
                node = *(ec.CNode**)node;
            }
            while (node != null);
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 8) = 0;
        *(int*)((nint)self + 4) = 0;
        esa(*(int*)((nint)self + 20));
        *(int*)((nint)self + 20) = 0;
    }

    /// <summary>
    /// Same chunked raw transfer for ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL element
    /// pointers. The records themselves go through the Store/Load pair further down.
    /// </summary>
    internal static unsafe void SerializeElements(CArchive* ar, ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        uint remaining, chunk;
        ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL** cursor;
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    esr(ar, (void*)cursor, chunk * 4);
                    remaining = remaining - chunk;
                    cursor = (ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
        else
        {
            remaining = (uint)nCount;
            cursor = pElements;
            if ((uint)nCount > 0)
            {
                do
                {
                    int limit;
                    if (remaining >= 536870911)
                    {
                        limit = 536870911;
                    }
                    else
                    {
                        limit = (int)remaining;
                    }
                    chunk = (uint)limit;
                    uint byteCount = chunk * 4;
                    // Reading compares est's delivered length against byteCount, so only complete
                    // chunks advance the cursor.
                    if (est(ar, (void*)cursor, byteCount) != byteCount)
                    {
                        AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                        return;
                    }
                    remaining = remaining - chunk;
                    cursor = (ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL**)((int)(chunk * 4) + (nint)cursor);
                } while (remaining > 0);
            }
        }
    }

    /// <summary>
    /// Fills the three leading slots of the report detail from a mailbox-name record, and sets the
    /// int at offset 40 only in one case. These are the same slots that Store writes first, in the
    /// order 8, 4, 0.
    /// </summary>
    internal static unsafe void InitFromMailboxName(ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL* self, ST_O365_TO_O365_MB_NAME* pST_O365_TO_O365_MB_NAME)
    {
        // The source's first field is read as an address, and the slot 4 bytes into the object it
        // points at is paired with self's offset 0.
        eqh((ATL.x*)self, (ATL.x*)(*(int*)pST_O365_TO_O365_MB_NAME + 4));
        // Same indirection through the source's second field: the slot 4 bytes past the address
        // stored at source+4 is paired with self+4.
        eqh((ATL.x*)((nint)self + 4), (ATL.x*)(*(int*)((nint)pST_O365_TO_O365_MB_NAME + 4) + 4));
        // Unlike the two lines above, self+8 is paired directly with source+8, with no pointer
        // followed.
        eqh((ATL.x*)((nint)self + 8), (ATL.x*)((nint)pST_O365_TO_O365_MB_NAME + 8));
        // The int at offset 40 is written only when the source's int at 12 is zero. Otherwise
        // offset 40 keeps its earlier value, which Store later emits as an int.
        if (*(int*)((nint)pST_O365_TO_O365_MB_NAME + 12) == 0)
        {
            *(int*)((nint)self + 40) = 11;
        }
    }

    /// <summary>
    /// Writes 30 fields: 8 string slots, 9 ints, 6 longs and 7 doubles. The order is not memory
    /// order: the string at 12 and the double at 16 come after the longs at 24 and 40. Load must
    /// match this sequence exactly.
    /// </summary>
    internal static unsafe void Store(ST_CURRENT_FILE_MIGRATION_REPORT* self, CArchive* ar)
    {
        cie(ar, (ATL.x*)self);
        cie(ar, (ATL.x*)((nint)self + 4));
        cie(ar, (ATL.x*)((nint)self + 8));
        // Offsets 24 and 40 are 8-byte longs, and 32 is a 4-byte int. Offset 36 holds no
        // serialized field, which keeps the long at 40 on an 8-byte boundary.
        cid(ar, *(long*)((nint)self + 24));
        cid(ar, *(int*)((nint)self + 32));
        cid(ar, *(long*)((nint)self + 40));
        // The string at offset 12 is written after the long at 40, not in its memory position. A
        // reader that followed the layout instead would read the wrong bytes as a string.
        cie(ar, (ATL.x*)((nint)self + 12));
        cid(ar, *(double*)((nint)self + 16));
        cid(ar, *(double*)((nint)self + 48));
        cid(ar, *(double*)((nint)self + 56));
        cie(ar, (ATL.x*)((nint)self + 64));
        cie(ar, (ATL.x*)((nint)self + 68));
        cie(ar, (ATL.x*)((nint)self + 72));
        cie(ar, (ATL.x*)((nint)self + 76));
        cid(ar, *(int*)((nint)self + 80));
        cid(ar, *(int*)((nint)self + 84));
        cid(ar, *(int*)((nint)self + 88));
        cid(ar, *(int*)((nint)self + 92));
        cid(ar, *(int*)((nint)self + 96));
        cid(ar, *(int*)((nint)self + 100));
        cid(ar, *(int*)((nint)self + 104));
        cid(ar, *(int*)((nint)self + 108));
        cid(ar, *(long*)((nint)self + 112));
        cid(ar, *(long*)((nint)self + 120));
        cid(ar, *(long*)((nint)self + 128));
        cid(ar, *(long*)((nint)self + 136));
        cid(ar, *(double*)((nint)self + 144));
        cid(ar, *(double*)((nint)self + 152));
        cid(ar, *(double*)((nint)self + 160));
        cid(ar, *(double*)((nint)self + 168));
    }

    /// <summary>
    /// Reads back exactly the sequence that Store wrote, field for field. Adding a field to only
    /// one of the two breaks every field after it.
    /// </summary>
    internal static unsafe void Load(ST_CURRENT_FILE_MIGRATION_REPORT* self, CArchive* ar)
    {
        cio(ar, (ATL.x*)self);
        cio(ar, (ATL.x*)((nint)self + 4));
        cio(ar, (ATL.x*)((nint)self + 8));
        // cig receives the address at the same width Store used, so the long at 24 consumes 8
        // bytes of the stream here as well.
        cig(ar, (long*)((nint)self + 24));
        cig(ar, (int*)((nint)self + 32));
        cig(ar, (long*)((nint)self + 40));
        cio(ar, (ATL.x*)((nint)self + 12));
        cig(ar, (double*)((nint)self + 16));
        cig(ar, (double*)((nint)self + 48));
        cig(ar, (double*)((nint)self + 56));
        cio(ar, (ATL.x*)((nint)self + 64));
        cio(ar, (ATL.x*)((nint)self + 68));
        cio(ar, (ATL.x*)((nint)self + 72));
        cio(ar, (ATL.x*)((nint)self + 76));
        cig(ar, (int*)((nint)self + 80));
        cig(ar, (int*)((nint)self + 84));
        cig(ar, (int*)((nint)self + 88));
        cig(ar, (int*)((nint)self + 92));
        cig(ar, (int*)((nint)self + 96));
        cig(ar, (int*)((nint)self + 100));
        cig(ar, (int*)((nint)self + 104));
        cig(ar, (int*)((nint)self + 108));
        cig(ar, (long*)((nint)self + 112));
        cig(ar, (long*)((nint)self + 120));
        cig(ar, (long*)((nint)self + 128));
        cig(ar, (long*)((nint)self + 136));
        cig(ar, (double*)((nint)self + 144));
        cig(ar, (double*)((nint)self + 152));
        cig(ar, (double*)((nint)self + 160));
        cig(ar, (double*)((nint)self + 168));
    }

    /// <summary>
    /// Writes the three leading string slots in reverse memory order (8, 4, 0), followed by ints,
    /// longs, doubles and more strings. The sequence is 40 calls in total, and Load repeats it.
    /// </summary>
    internal static unsafe void Store(ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL* self, CArchive* ar)
    {
        // Starts at offset 8, not 0. An archive written by this routine cannot be read with a
        // loader that begins at offset 0.
        cie(ar, (ATL.x*)((nint)self + 8));
        cie(ar, (ATL.x*)((nint)self + 4));
        cie(ar, (ATL.x*)self);
        cie(ar, (ATL.x*)((nint)self + 12));
        cid(ar, *(double*)((nint)self + 24));
        cid(ar, *(double*)((nint)self + 32));
        // This int at offset 40 is the one that InitFromMailboxName sets to 11 when the source's
        // flag at offset 12 is zero.
        cid(ar, *(int*)((nint)self + 40));
        cid(ar, *(int*)((nint)self + 44));
        cid(ar, *(int*)((nint)self + 48));
        cid(ar, *(int*)((nint)self + 52));
        cid(ar, *(int*)((nint)self + 56));
        cid(ar, *(int*)((nint)self + 60));
        cid(ar, *(int*)((nint)self + 64));
        cid(ar, *(int*)((nint)self + 68));
        cid(ar, *(int*)((nint)self + 72));
        cid(ar, *(int*)((nint)self + 76));
        // The string at offset 16 is written between the int runs, after offset 76, rather than in
        // memory order.
        cie(ar, (ATL.x*)((nint)self + 16));
        cid(ar, *(int*)((nint)self + 80));
        cid(ar, *(int*)((nint)self + 84));
        cid(ar, *(int*)((nint)self + 88));
        cie(ar, (ATL.x*)((nint)self + 92));
        cie(ar, (ATL.x*)((nint)self + 96));
        cie(ar, (ATL.x*)((nint)self + 100));
        cie(ar, (ATL.x*)((nint)self + 104));
        cid(ar, *(int*)((nint)self + 108));
        cid(ar, *(int*)((nint)self + 112));
        cid(ar, *(int*)((nint)self + 116));
        cid(ar, *(int*)((nint)self + 120));
        cid(ar, *(int*)((nint)self + 124));
        cid(ar, *(int*)((nint)self + 128));
        cid(ar, *(int*)((nint)self + 132));
        cid(ar, *(int*)((nint)self + 136));
        // The longs start at 144, so offset 140 holds no serialized field and the 8-byte values
        // stay aligned. Offset 20 is skipped in the same way before the double at 24.
        cid(ar, *(long*)((nint)self + 144));
        cid(ar, *(long*)((nint)self + 152));
        cid(ar, *(long*)((nint)self + 160));
        cid(ar, *(long*)((nint)self + 168));
        cid(ar, *(double*)((nint)self + 176));
        cid(ar, *(double*)((nint)self + 184));
        cid(ar, *(double*)((nint)self + 192));
        cid(ar, *(double*)((nint)self + 200));
    }

    /// <summary>
    /// Mirrors Store call for call, starting with offset 8, then 4, then 0, and ending with the
    /// four doubles at 176 to 200.
    /// </summary>
    internal static unsafe void Load(ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL* self, CArchive* ar)
    {
        cio(ar, (ATL.x*)((nint)self + 8));
        cio(ar, (ATL.x*)((nint)self + 4));
        cio(ar, (ATL.x*)self);
        cio(ar, (ATL.x*)((nint)self + 12));
        cig(ar, (double*)((nint)self + 24));
        cig(ar, (double*)((nint)self + 32));
        cig(ar, (int*)((nint)self + 40));
        cig(ar, (int*)((nint)self + 44));
        cig(ar, (int*)((nint)self + 48));
        cig(ar, (int*)((nint)self + 52));
        cig(ar, (int*)((nint)self + 56));
        cig(ar, (int*)((nint)self + 60));
        cig(ar, (int*)((nint)self + 64));
        cig(ar, (int*)((nint)self + 68));
        cig(ar, (int*)((nint)self + 72));
        cig(ar, (int*)((nint)self + 76));
        cio(ar, (ATL.x*)((nint)self + 16));
        cig(ar, (int*)((nint)self + 80));
        cig(ar, (int*)((nint)self + 84));
        cig(ar, (int*)((nint)self + 88));
        cio(ar, (ATL.x*)((nint)self + 92));
        cio(ar, (ATL.x*)((nint)self + 96));
        cio(ar, (ATL.x*)((nint)self + 100));
        cio(ar, (ATL.x*)((nint)self + 104));
        cig(ar, (int*)((nint)self + 108));
        cig(ar, (int*)((nint)self + 112));
        cig(ar, (int*)((nint)self + 116));
        cig(ar, (int*)((nint)self + 120));
        cig(ar, (int*)((nint)self + 124));
        cig(ar, (int*)((nint)self + 128));
        cig(ar, (int*)((nint)self + 132));
        cig(ar, (int*)((nint)self + 136));
        cig(ar, (long*)((nint)self + 144));
        cig(ar, (long*)((nint)self + 152));
        cig(ar, (long*)((nint)self + 160));
        cig(ar, (long*)((nint)self + 168));
        cig(ar, (double*)((nint)self + 176));
        cig(ar, (double*)((nint)self + 184));
        cig(ar, (double*)((nint)self + 192));
        cig(ar, (double*)((nint)self + 200));
    }

    /// <summary>
    /// Writes 29 fields with the same offsets and order as ST_CURRENT_FILE_MIGRATION_REPORT, except
    /// that the string at offset 12 is not part of this stream. The two record types therefore do
    /// not read each other's archives.
    /// </summary>
    internal static unsafe void Store(ST_FILE_REPORT_DETAIL* self, CArchive* ar)
    {
        cie(ar, (ATL.x*)self);
        cie(ar, (ATL.x*)((nint)self + 4));
        cie(ar, (ATL.x*)((nint)self + 8));
        cid(ar, *(long*)((nint)self + 24));
        cid(ar, *(int*)((nint)self + 32));
        cid(ar, *(long*)((nint)self + 40));
        // The double at 16 follows the long at 40 directly here, while in the migration-report
        // stream the string at 12 sits between them.
        cid(ar, *(double*)((nint)self + 16));
        cid(ar, *(double*)((nint)self + 48));
        cid(ar, *(double*)((nint)self + 56));
        cie(ar, (ATL.x*)((nint)self + 64));
        cie(ar, (ATL.x*)((nint)self + 68));
        cie(ar, (ATL.x*)((nint)self + 72));
        cie(ar, (ATL.x*)((nint)self + 76));
        cid(ar, *(int*)((nint)self + 80));
        cid(ar, *(int*)((nint)self + 84));
        cid(ar, *(int*)((nint)self + 88));
        cid(ar, *(int*)((nint)self + 92));
        cid(ar, *(int*)((nint)self + 96));
        cid(ar, *(int*)((nint)self + 100));
        cid(ar, *(int*)((nint)self + 104));
        cid(ar, *(int*)((nint)self + 108));
        cid(ar, *(long*)((nint)self + 112));
        cid(ar, *(long*)((nint)self + 120));
        cid(ar, *(long*)((nint)self + 128));
        cid(ar, *(long*)((nint)self + 136));
        cid(ar, *(double*)((nint)self + 144));
        cid(ar, *(double*)((nint)self + 152));
        cid(ar, *(double*)((nint)self + 160));
        cid(ar, *(double*)((nint)self + 168));
    }

    /// <summary>
    /// Reads the 29-field sequence of the Store above in the same order. Offset 12 is neither read
    /// nor changed.
    /// </summary>
    internal static unsafe void Load(ST_FILE_REPORT_DETAIL* self, CArchive* ar)
    {
        cio(ar, (ATL.x*)self);
        cio(ar, (ATL.x*)((nint)self + 4));
        cio(ar, (ATL.x*)((nint)self + 8));
        cig(ar, (long*)((nint)self + 24));
        cig(ar, (int*)((nint)self + 32));
        cig(ar, (long*)((nint)self + 40));
        cig(ar, (double*)((nint)self + 16));
        cig(ar, (double*)((nint)self + 48));
        cig(ar, (double*)((nint)self + 56));
        cio(ar, (ATL.x*)((nint)self + 64));
        cio(ar, (ATL.x*)((nint)self + 68));
        cio(ar, (ATL.x*)((nint)self + 72));
        cio(ar, (ATL.x*)((nint)self + 76));
        cig(ar, (int*)((nint)self + 80));
        cig(ar, (int*)((nint)self + 84));
        cig(ar, (int*)((nint)self + 88));
        cig(ar, (int*)((nint)self + 92));
        cig(ar, (int*)((nint)self + 96));
        cig(ar, (int*)((nint)self + 100));
        cig(ar, (int*)((nint)self + 104));
        cig(ar, (int*)((nint)self + 108));
        cig(ar, (long*)((nint)self + 112));
        cig(ar, (long*)((nint)self + 120));
        cig(ar, (long*)((nint)self + 128));
        cig(ar, (long*)((nint)self + 136));
        cig(ar, (double*)((nint)self + 144));
        cig(ar, (double*)((nint)self + 152));
        cig(ar, (double*)((nint)self + 160));
        cig(ar, (double*)((nint)self + 168));
    }

    /// <summary>
    /// Writes the ten fields in memory order: 4 string slots, 2 ints at 16 and 20, 2 longs at 24
    /// and 32, and 2 ints at 40 and 44.
    /// </summary>
    internal static unsafe void Store(ST_FAILED_ITEMS_PATH_DETAIL* self, CArchive* ar)
    {
        cie(ar, (ATL.x*)self);
        cie(ar, (ATL.x*)((nint)self + 4));
        cie(ar, (ATL.x*)((nint)self + 8));
        cie(ar, (ATL.x*)((nint)self + 12));
        cid(ar, *(int*)((nint)self + 16));
        cid(ar, *(int*)((nint)self + 20));
        cid(ar, *(long*)((nint)self + 24));
        cid(ar, *(long*)((nint)self + 32));
        cid(ar, *(int*)((nint)self + 40));
        cid(ar, *(int*)((nint)self + 44));
    }

    /// <summary>
    /// Reads the same ten fields in the same order as the Store above, with the longs at 24 and 32
    /// taking 8 bytes each.
    /// </summary>
    internal static unsafe void Load(ST_FAILED_ITEMS_PATH_DETAIL* self, CArchive* ar)
    {
        cio(ar, (ATL.x*)self);
        cio(ar, (ATL.x*)((nint)self + 4));
        cio(ar, (ATL.x*)((nint)self + 8));
        cio(ar, (ATL.x*)((nint)self + 12));
        cig(ar, (int*)((nint)self + 16));
        cig(ar, (int*)((nint)self + 20));
        cig(ar, (long*)((nint)self + 24));
        cig(ar, (long*)((nint)self + 32));
        cig(ar, (int*)((nint)self + 40));
        cig(ar, (int*)((nint)self + 44));
    }

    /// <summary>
    /// The result is false in both modes, so it reports nothing about success. Storing runs Store and
    /// loading runs Load.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Serialize(ST_FAILED_ITEMS_PATHS* self, CArchive* ar)
    {
        // This is the same bit-0 test on the int at ar+24 that SerializeElements uses, so both
        // stay consistent about which direction is which.
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(self, ar);
        }
        else
        {
            Load(self, ar);
        }
        return false;
    }

    /// <summary>
    /// Writes 30 fields in memory order: 3 strings, 5 ints at 12 to 28, 6 strings at 32 to 52, 8
    /// ints at 56 to 84, 4 longs at 88 to 112 and 4 doubles at 120 to 144.
    /// </summary>
    internal static unsafe void Store(ST_FOLDER_REPORT_DETAIL* self, CArchive* ar)
    {
        cie(ar, (ATL.x*)self);
        cie(ar, (ATL.x*)((nint)self + 4));
        cie(ar, (ATL.x*)((nint)self + 8));
        cid(ar, *(int*)((nint)self + 12));
        cid(ar, *(int*)((nint)self + 16));
        cid(ar, *(int*)((nint)self + 20));
        cid(ar, *(int*)((nint)self + 24));
        cid(ar, *(int*)((nint)self + 28));
        cie(ar, (ATL.x*)((nint)self + 32));
        cie(ar, (ATL.x*)((nint)self + 36));
        cie(ar, (ATL.x*)((nint)self + 40));
        cie(ar, (ATL.x*)((nint)self + 44));
        cie(ar, (ATL.x*)((nint)self + 48));
        cie(ar, (ATL.x*)((nint)self + 52));
        cid(ar, *(int*)((nint)self + 56));
        cid(ar, *(int*)((nint)self + 60));
        cid(ar, *(int*)((nint)self + 64));
        cid(ar, *(int*)((nint)self + 68));
        cid(ar, *(int*)((nint)self + 72));
        cid(ar, *(int*)((nint)self + 76));
        cid(ar, *(int*)((nint)self + 80));
        cid(ar, *(int*)((nint)self + 84));
        // The longs start at 88, which is already 8-byte aligned, but the doubles start at 120, so
        // offset 116 holds no serialized field.
        cid(ar, *(long*)((nint)self + 88));
        cid(ar, *(long*)((nint)self + 96));
        cid(ar, *(long*)((nint)self + 104));
        cid(ar, *(long*)((nint)self + 112));
        cid(ar, *(double*)((nint)self + 120));
        cid(ar, *(double*)((nint)self + 128));
        cid(ar, *(double*)((nint)self + 136));
        cid(ar, *(double*)((nint)self + 144));
    }

    /// <summary>
    /// Mirrors the Store above, field for field in memory order. A changed width at any offset
    /// shifts every later read.
    /// </summary>
    internal static unsafe void Load(ST_FOLDER_REPORT_DETAIL* self, CArchive* ar)
    {
        cio(ar, (ATL.x*)self);
        cio(ar, (ATL.x*)((nint)self + 4));
        cio(ar, (ATL.x*)((nint)self + 8));
        cig(ar, (int*)((nint)self + 12));
        cig(ar, (int*)((nint)self + 16));
        cig(ar, (int*)((nint)self + 20));
        cig(ar, (int*)((nint)self + 24));
        cig(ar, (int*)((nint)self + 28));
        cio(ar, (ATL.x*)((nint)self + 32));
        cio(ar, (ATL.x*)((nint)self + 36));
        cio(ar, (ATL.x*)((nint)self + 40));
        cio(ar, (ATL.x*)((nint)self + 44));
        cio(ar, (ATL.x*)((nint)self + 48));
        cio(ar, (ATL.x*)((nint)self + 52));
        cig(ar, (int*)((nint)self + 56));
        cig(ar, (int*)((nint)self + 60));
        cig(ar, (int*)((nint)self + 64));
        cig(ar, (int*)((nint)self + 68));
        cig(ar, (int*)((nint)self + 72));
        cig(ar, (int*)((nint)self + 76));
        cig(ar, (int*)((nint)self + 80));
        cig(ar, (int*)((nint)self + 84));
        cig(ar, (long*)((nint)self + 88));
        cig(ar, (long*)((nint)self + 96));
        cig(ar, (long*)((nint)self + 104));
        cig(ar, (long*)((nint)self + 112));
        cig(ar, (double*)((nint)self + 120));
        cig(ar, (double*)((nint)self + 128));
        cig(ar, (double*)((nint)self + 136));
        cig(ar, (double*)((nint)self + 144));
    }

    /// <summary>
    /// Same shape as the ST_FAILED_ITEMS_PATHS overload: Store when storing, Load when loading, and
    /// false in both cases.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Serialize(ST_MB_FOLDERS_REPORT_DETAIL* self, CArchive* ar)
    {
        // The direction bit is read once, before either routine runs. The routine chosen handles
        // the whole record in that direction.
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            Store(self, ar);
        }
        else
        {
            Load(self, ar);
        }
        // The result is false no matter which branch ran, so a failure inside Store or Load is not
        // reported here.
        return false;
    }
}
