/*
 * Reads and writes job, scheduler, filter, mailbox, date-range and thread-count records through an
 * MFC CArchive, choosing the direction from bit 0 of the archive's m_nMode (clear stores, set
 * loads). Alongside these are small helpers for a single-instance mutex handle, CSV column lists,
 * emptying MFC-style linked lists, enabling a window, and a grid with a check box on each row.
 * Records are reached by casting to bytes and reading fields at fixed offsets. Each Store/Load
 * pair must therefore visit the same offsets with the same types in the same order, or every later
 * field of a loaded record shifts. The grid helpers share int fields at offsets 7312 and 7316 and
 * a sort flag byte at 7296 of the grid object.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Serializes the scheduler's own options, then six sub-schedules stored inside it at byte
    /// offsets 16, 80, 144, 208, 296 and 376. The store and load paths run in the same sequence, so
    /// an archive written here reads back field for field. The mode bit is tested again before each
    /// part, so one call never mixes loading and storing. The result is false on every path, so
    /// callers cannot use it to detect failure.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SerializeJobScheduler(ST_MIGRATION_JOB_SCHEDULER* d, CArchive* ar)
    {
        byte* p = (byte*)d;

        // storing when the archive's load bit is clear
        if ((ar->m_nMode & 1) == 0)
            StoreJobSchedulerOptions(d, ar);
        else
            LoadJobSchedulerOptions(d, ar);

        // The once-schedule sits 16 bytes into the scheduler; each later block starts at the next
        // fixed offset, giving block sizes of 64, 64, 64, 88, 80 bytes up to the duration block.
        ST_MIGRATION_ONCE_JOB_SCHEDULER* onceSchedule = (ST_MIGRATION_ONCE_JOB_SCHEDULER*)(p + 16);
        if ((ar->m_nMode & 1) == 0)
            StoreOnceJobScheduler(onceSchedule, ar);
        else
            LoadOnceJobScheduler(onceSchedule, ar);

        ST_MIGRATION_DAILY_JOB_SCHEDULER* dailySchedule = (ST_MIGRATION_DAILY_JOB_SCHEDULER*)(p + 80);
        if ((ar->m_nMode & 1) == 0)
            StoreDailyJobScheduler(dailySchedule, ar);
        else
            LoadDailyJobScheduler(dailySchedule, ar);

        ST_MIGRATION_WEEKLY_JOB_SCHEDULER* weeklySchedule = (ST_MIGRATION_WEEKLY_JOB_SCHEDULER*)(p + 144);
        if ((ar->m_nMode & 1) == 0)
            StoreWeeklyJobScheduler(weeklySchedule, ar);
        else
            LoadWeeklyJobScheduler(weeklySchedule, ar);

        ST_MIGRATION_MONTHLY_JOB_SCHEDULER* monthlySchedule = (ST_MIGRATION_MONTHLY_JOB_SCHEDULER*)(p + 208);
        if ((ar->m_nMode & 1) == 0)
            StoreMonthlyJobScheduler(monthlySchedule, ar);
        else
            LoadMonthlyJobScheduler(monthlySchedule, ar);

        ST_MIGRATION_FREQUENCY_JOB_SCHEDULER* frequencySchedule = (ST_MIGRATION_FREQUENCY_JOB_SCHEDULER*)(p + 296);
        if ((ar->m_nMode & 1) == 0)
            StoreFrequencyJobScheduler(frequencySchedule, ar);
        else
            LoadFrequencyJobScheduler(frequencySchedule, ar);

        ST_MIGRATION_DURATION_JOB_SCHEDULER* durationSchedule = (ST_MIGRATION_DURATION_JOB_SCHEDULER*)(p + 376);
        if ((ar->m_nMode & 1) == 0)
            StoreDurationJobScheduler(durationSchedule, ar);
        else
            LoadDurationJobScheduler(durationSchedule, ar);

        return false;
    }

    /// <summary>
    /// Closes the handle kept in the int at offset 4, skipping the call when it is zero so an
    /// object that never got a handle makes no CloseHandle call.
    /// </summary>
    internal static unsafe void CloseMutex(CSingleInstanceApp* d)
    {
        uint hMutexOneInstance = (uint)*(int*)((byte*)d + 4);
        if (hMutexOneInstance != 0u)
        {
            CloseHandle(hMutexOneInstance);
        }
    }

    /// <summary>
    /// Returns 1 only when the int at the start of the object equals 183, the Win32
    /// ERROR_ALREADY_EXISTS code, and returns 0 for every other value, including 0.
    /// </summary>
    internal static unsafe int IsAlreadyRunning(CSingleInstanceApp* d)
    {
        const int ERROR_ALREADY_EXISTS = 183;
        return *(int*)d == ERROR_ALREADY_EXISTS ? 1 : 0;
    }

    /// <summary>
    /// Stores the column number in the DWORD array at offset 56, at the index read from the int at
    /// offset 64. SetAtGrow extends the array when that index lies past its current end instead of
    /// failing.
    /// </summary>
    internal static unsafe void AddColumnNo(CDravilixCSVFileReadWrite* d, int iColumnNo)
    {
        CDWordArray* columnNoList = (CDWordArray*)((byte*)d + 56);
        SetAtGrow(columnNoList, *(int*)((byte*)d + 64), (uint)iColumnNo);
    }

    /// <summary>
    /// Records which list column maps to which CSV column, in the ints at offsets 44 and 48.
    /// </summary>
    internal static unsafe void SetCSVFileInfo(CDravilixCSVFileReadWrite* d, int iListColumnNo, int iCSVColumnNo)
    {
        *(int*)((byte*)d + 44) = iListColumnNo;
        *(int*)((byte*)d + 48) = iCSVColumnNo;
    }

    /// <summary>
    /// VariantClear releases whatever the variant holds and leaves it empty, so the same wrapper
    /// can be reused or destroyed without a second release.
    /// </summary>
    internal static unsafe void DisableVariant(_variant_t* v)
    {
        VariantClear((tagVARIANT*)v);
    }

    internal static unsafe void OleDisableVariant(COleVariant* v)
    {
        VariantClear((tagVARIANT*)v);
    }

    /// <summary>
    /// Empties an MFC-style list laid out with the head pointer at 4, tail at 8, count at 12,
    /// free-node pointer at 16 and block chain at 20. A node's first field is its next link.
    /// </summary>
    internal static unsafe void RemoveAllCsvLines(CsvLineDataList* d)
    {
        byte* p = (byte*)d;
        CsvLineDataList.CNode* node = *(CsvLineDataList.CNode**)(p + 4);
        while (node != null)
        {
            node = *(CsvLineDataList.CNode**)node;
        }
        *(int*)(p + 12) = 0;
        *(int*)(p + 16) = 0;
        *(int*)(p + 8) = 0;
        *(int*)(p + 4) = 0;
        // The block chain is freed after the node pointers are cleared and then zeroed, so a
        // second call passes 0 and frees nothing twice.
        FreeDataChain(*(int*)(p + 20));
        *(int*)(p + 20) = 0;
    }

    /// <summary>
    /// Copies a raw array of nCount four-byte elements to or from the archive. A null array is
    /// rejected unless nCount is 0, and a count of 0 does no I/O at all.
    /// </summary>
    internal static unsafe void SerializeCsvLineElements(CArchive* ar, ST_CSV_FILE_LINE_DATA** pElements, int nCount)
    {
        // 536870911 elements times 4 bytes is 2147483644, the largest multiple of 4 that fits in a
        // signed int. Capping each chunk at this count keeps the byte count of one transfer in
        // range.
        const uint MaxChunkCount = 536870911u;
        const int ArchiveEndOfFile = 3;

        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        uint remaining = (uint)nCount;
        byte* pTemp = (byte*)pElements;
        if ((ar->m_nMode & 1) == 0)
        {
            // just dump it in one shot
            while (remaining > 0u)
            {
                // Example: with remaining at 600000000 the first chunk is 536870911 elements and
                // the second is 63129089.
                uint nChunk = remaining >= MaxChunkCount ? MaxChunkCount : remaining;
                ArchiveWriteBytes(ar, pTemp, nChunk * 4u);
                remaining -= nChunk;
                pTemp += nChunk * 4u;
            }
        }
        else
        {
            // read it in one shot
            while (remaining > 0u)
            {
                uint nChunk = remaining >= MaxChunkCount ? MaxChunkCount : remaining;
                uint nBytes = nChunk * 4u;
                // A short read means the archive ran out of data. The exception is raised with
                // cause 3, and the return after it is reached only if that call comes back.
                if (ArchiveReadBytes(ar, pTemp, nBytes) != nBytes)
                {
                    AfxThrowArchiveException(ArchiveEndOfFile, 0);
                    return;
                }
                remaining -= nChunk;
                pTemp += nBytes;
            }
        }
    }

    /// <summary>
    /// The int at offset 32 of the window object is passed as the window handle. A second argument
    /// of 1 enables the window for mouse and keyboard input, and 0 disables it.
    /// </summary>
    internal static unsafe void EnableDialogWindow(CWnd* d)
    {
        EnableWindow(*(int*)((byte*)d + 32), 1);
    }

    internal static unsafe void DisableDialogWindow(CWnd* d)
    {
        EnableWindow(*(int*)((byte*)d + 32), 0);
    }

    internal static unsafe void DoDataExchange(CWnd* d, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// Same chunked four-byte copy as SerializeCsvLineElements, here for an array of date-range
    /// element pointers; the chunk cap and end-of-file handling are identical.
    /// </summary>
    internal static unsafe void SerializeDateRangeElements(CArchive* ar, ST_FILTER_DATE_RANGE** pElements, int nCount)
    {
        const uint MaxChunkCount = 536870911u;
        const int ArchiveEndOfFile = 3;

        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        uint remaining = (uint)nCount;
        byte* pTemp = (byte*)pElements;
        if ((ar->m_nMode & 1) == 0)
        {
            // just dump it in one shot
            while (remaining > 0u)
            {
                uint nChunk = remaining >= MaxChunkCount ? MaxChunkCount : remaining;
                ArchiveWriteBytes(ar, pTemp, nChunk * 4u);
                remaining -= nChunk;
                pTemp += nChunk * 4u;
            }
        }
        else
        {
            // read it in one shot
            while (remaining > 0u)
            {
                uint nChunk = remaining >= MaxChunkCount ? MaxChunkCount : remaining;
                uint nBytes = nChunk * 4u;
                if (ArchiveReadBytes(ar, pTemp, nBytes) != nBytes)
                {
                    AfxThrowArchiveException(ArchiveEndOfFile, 0);
                    return;
                }
                remaining -= nChunk;
                pTemp += nBytes;
            }
        }
    }

    /// <summary>
    /// Resets the date-range list to empty with the same field layout and steps as
    /// RemoveAllCsvLines.
    /// </summary>
    internal static unsafe void RemoveDateFilter(DateRangeList* d)
    {
        byte* p = (byte*)d;
        DateRangeList.CNode* node = *(DateRangeList.CNode**)(p + 4);
        while (node != null)
        {
            node = *(DateRangeList.CNode**)node;
        }
        *(int*)(p + 12) = 0;
        *(int*)(p + 16) = 0;
        *(int*)(p + 8) = 0;
        *(int*)(p + 4) = 0;
        FreeDataChain(*(int*)(p + 20));
        *(int*)(p + 20) = 0;
    }

    /// <summary>
    /// Resets the mailbox-name list to empty in the same way as RemoveAllCsvLines.
    /// </summary>
    internal static unsafe void RemoveTargetMailboxList(MailboxNameList* d)
    {
        byte* p = (byte*)d;
        MailboxNameList.CNode* node = *(MailboxNameList.CNode**)(p + 4);
        while (node != null)
        {
            node = *(MailboxNameList.CNode**)node;
        }
        *(int*)(p + 12) = 0;
        *(int*)(p + 16) = 0;
        *(int*)(p + 8) = 0;
        *(int*)(p + 4) = 0;
        FreeDataChain(*(int*)(p + 20));
        *(int*)(p + 20) = 0;
    }

    /// <summary>
    /// Same chunked four-byte copy as the other element serializers, for mailbox-name elements.
    /// </summary>
    internal static unsafe void SerializeMailboxNameElements(CArchive* ar, ST_O365_TO_O365_MB_NAME** pElements, int nCount)
    {
        const uint MaxChunkCount = 536870911u;
        const int ArchiveEndOfFile = 3;

        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        uint remaining = (uint)nCount;
        byte* pTemp = (byte*)pElements;
        if ((ar->m_nMode & 1) == 0)
        {
            // just dump it in one shot
            while (remaining > 0u)
            {
                uint nChunk = remaining >= MaxChunkCount ? MaxChunkCount : remaining;
                ArchiveWriteBytes(ar, pTemp, nChunk * 4u);
                remaining -= nChunk;
                pTemp += nChunk * 4u;
            }
        }
        else
        {
            // read it in one shot
            while (remaining > 0u)
            {
                uint nChunk = remaining >= MaxChunkCount ? MaxChunkCount : remaining;
                uint nBytes = nChunk * 4u;
                if (ArchiveReadBytes(ar, pTemp, nBytes) != nBytes)
                {
                    AfxThrowArchiveException(ArchiveEndOfFile, 0);
                    return;
                }
                remaining -= nChunk;
                pTemp += nBytes;
            }
        }
    }

    /// <summary>
    /// Writes the record from offset 4 onward: two strings, four ints, two 64-bit values and two
    /// doubles. The 64-bit fields start at 32 rather than 28, so the four bytes at 28 are never
    /// written. LoadListJobName must read the same sequence.
    /// </summary>
    internal static unsafe void StoreListJobName(ST_LIST_JOB_NAME* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        ArchiveWriteString(ar, (ATL.CString*)(p + 4));
        ArchiveWriteString(ar, (ATL.CString*)(p + 8));
        ArchiveWrite(ar, *(int*)(p + 12));
        ArchiveWrite(ar, *(int*)(p + 16));
        ArchiveWrite(ar, *(int*)(p + 20));
        ArchiveWrite(ar, *(int*)(p + 24));
        ArchiveWrite(ar, *(long*)(p + 32));
        ArchiveWrite(ar, *(long*)(p + 40));
        ArchiveWrite(ar, *(double*)(p + 48));
        ArchiveWrite(ar, *(double*)(p + 56));
    }

    /// <summary>
    /// Mirrors StoreListJobName field for field; changing the order or a type in one without the
    /// other misreads every field after it.
    /// </summary>
    internal static unsafe void LoadListJobName(ST_LIST_JOB_NAME* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        ArchiveReadString(ar, (ATL.CString*)(p + 4));
        ArchiveReadString(ar, (ATL.CString*)(p + 8));
        ArchiveRead(ar, (int*)(p + 12));
        ArchiveRead(ar, (int*)(p + 16));
        ArchiveRead(ar, (int*)(p + 20));
        ArchiveRead(ar, (int*)(p + 24));
        ArchiveRead(ar, (long*)(p + 32));
        ArchiveRead(ar, (long*)(p + 40));
        ArchiveRead(ar, (double*)(p + 48));
        ArchiveRead(ar, (double*)(p + 56));
    }

    /// <summary>
    /// Writes nine strings from offset 0 to 32 in four-byte steps, then five ints, two 64-bit
    /// values and two doubles. LoadJobName reads them back in the same order.
    /// </summary>
    internal static unsafe void StoreJobName(ST_JOB_NAME* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        ArchiveWriteString(ar, (ATL.CString*)p);
        ArchiveWriteString(ar, (ATL.CString*)(p + 4));
        ArchiveWriteString(ar, (ATL.CString*)(p + 8));
        ArchiveWriteString(ar, (ATL.CString*)(p + 12));
        ArchiveWriteString(ar, (ATL.CString*)(p + 16));
        ArchiveWriteString(ar, (ATL.CString*)(p + 20));
        ArchiveWriteString(ar, (ATL.CString*)(p + 24));
        ArchiveWriteString(ar, (ATL.CString*)(p + 28));
        ArchiveWriteString(ar, (ATL.CString*)(p + 32));
        ArchiveWrite(ar, *(int*)(p + 36));
        ArchiveWrite(ar, *(int*)(p + 40));
        ArchiveWrite(ar, *(int*)(p + 44));
        ArchiveWrite(ar, *(int*)(p + 48));
        ArchiveWrite(ar, *(int*)(p + 52));
        ArchiveWrite(ar, *(long*)(p + 56));
        ArchiveWrite(ar, *(long*)(p + 64));
        ArchiveWrite(ar, *(double*)(p + 72));
        ArchiveWrite(ar, *(double*)(p + 80));
    }

    /// <summary>
    /// Exact reverse partner of StoreJobName; both must change together.
    /// </summary>
    internal static unsafe void LoadJobName(ST_JOB_NAME* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        ArchiveReadString(ar, (ATL.CString*)p);
        ArchiveReadString(ar, (ATL.CString*)(p + 4));
        ArchiveReadString(ar, (ATL.CString*)(p + 8));
        ArchiveReadString(ar, (ATL.CString*)(p + 12));
        ArchiveReadString(ar, (ATL.CString*)(p + 16));
        ArchiveReadString(ar, (ATL.CString*)(p + 20));
        ArchiveReadString(ar, (ATL.CString*)(p + 24));
        ArchiveReadString(ar, (ATL.CString*)(p + 28));
        ArchiveReadString(ar, (ATL.CString*)(p + 32));
        ArchiveRead(ar, (int*)(p + 36));
        ArchiveRead(ar, (int*)(p + 40));
        ArchiveRead(ar, (int*)(p + 44));
        ArchiveRead(ar, (int*)(p + 48));
        ArchiveRead(ar, (int*)(p + 52));
        ArchiveRead(ar, (long*)(p + 56));
        ArchiveRead(ar, (long*)(p + 64));
        ArchiveRead(ar, (double*)(p + 72));
        ArchiveRead(ar, (double*)(p + 80));
    }

    /// <summary>
    /// Chooses StoreJobName or LoadJobName from the archive's load bit and always returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SerializeJobName(ST_JOB_NAME* d, CArchive* ar)
    {
        if ((ar->m_nMode & 1) == 0)
            StoreJobName(d, ar);
        else
            LoadJobName(d, ar);
        return false;
    }

    /// <summary>
    /// Resets the job-name list to empty in the same way as RemoveAllCsvLines.
    /// </summary>
    internal static unsafe void RemoveJobName(JobNameList* d)
    {
        byte* p = (byte*)d;
        JobNameList.CNode* node = *(JobNameList.CNode**)(p + 4);
        while (node != null)
        {
            node = *(JobNameList.CNode**)node;
        }
        *(int*)(p + 12) = 0;
        *(int*)(p + 16) = 0;
        *(int*)(p + 8) = 0;
        *(int*)(p + 4) = 0;
        FreeDataChain(*(int*)(p + 20));
        *(int*)(p + 20) = 0;
    }

    /// <summary>
    /// Same chunked four-byte copy as the other element serializers, for job-name elements.
    /// </summary>
    internal static unsafe void SerializeJobNameElements(CArchive* ar, ST_JOB_NAME** pElements, int nCount)
    {
        const uint MaxChunkCount = 536870911u;
        const int ArchiveEndOfFile = 3;

        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }

        uint remaining = (uint)nCount;
        byte* pTemp = (byte*)pElements;
        if ((ar->m_nMode & 1) == 0)
        {
            // just dump it in one shot
            while (remaining > 0u)
            {
                uint nChunk = remaining >= MaxChunkCount ? MaxChunkCount : remaining;
                ArchiveWriteBytes(ar, pTemp, nChunk * 4u);
                remaining -= nChunk;
                pTemp += nChunk * 4u;
            }
        }
        else
        {
            // read it in one shot
            while (remaining > 0u)
            {
                uint nChunk = remaining >= MaxChunkCount ? MaxChunkCount : remaining;
                uint nBytes = nChunk * 4u;
                if (ArchiveReadBytes(ar, pTemp, nBytes) != nBytes)
                {
                    AfxThrowArchiveException(ArchiveEndOfFile, 0);
                    return;
                }
                remaining -= nChunk;
                pTemp += nBytes;
            }
        }
    }

    /// <summary>
    /// The stream order differs from the memory order: the two flag bytes first, then the strings
    /// at 24 to 36, then the int at 4 and the strings at 8 to 20, followed by doubles, strings,
    /// eight ints and four 64-bit values. Any reader of this record must follow this sequence
    /// rather than the offsets.
    /// </summary>
    internal static unsafe void StoreO365MigrationJob(ST_O365_TO_O365_MIGRATION_JOB* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        // Each flag byte is written as exactly 0 or 1, so any nonzero value in memory, for example
        // 255, is stored as 1.
        ArchiveWrite(ar, (byte)(p[0] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[1] != 0 ? 1 : 0));
        ArchiveWriteString(ar, (ATL.CString*)(p + 24));
        ArchiveWriteString(ar, (ATL.CString*)(p + 28));
        ArchiveWriteString(ar, (ATL.CString*)(p + 32));
        ArchiveWriteString(ar, (ATL.CString*)(p + 36));
        ArchiveWrite(ar, *(int*)(p + 4));
        ArchiveWriteString(ar, (ATL.CString*)(p + 8));
        ArchiveWriteString(ar, (ATL.CString*)(p + 12));
        ArchiveWriteString(ar, (ATL.CString*)(p + 16));
        ArchiveWriteString(ar, (ATL.CString*)(p + 20));
        ArchiveWrite(ar, *(double*)(p + 40));
        ArchiveWrite(ar, *(double*)(p + 48));
        ArchiveWrite(ar, *(double*)(p + 56));
        ArchiveWriteString(ar, (ATL.CString*)(p + 64));
        ArchiveWriteString(ar, (ATL.CString*)(p + 68));
        ArchiveWriteString(ar, (ATL.CString*)(p + 72));
        ArchiveWriteString(ar, (ATL.CString*)(p + 76));
        ArchiveWrite(ar, *(int*)(p + 80));
        ArchiveWrite(ar, *(int*)(p + 84));
        ArchiveWrite(ar, *(int*)(p + 88));
        ArchiveWrite(ar, *(int*)(p + 92));
        ArchiveWrite(ar, *(int*)(p + 96));
        ArchiveWrite(ar, *(int*)(p + 100));
        ArchiveWrite(ar, *(int*)(p + 104));
        ArchiveWrite(ar, *(int*)(p + 108));
        ArchiveWrite(ar, *(long*)(p + 112));
        ArchiveWrite(ar, *(long*)(p + 120));
        ArchiveWrite(ar, *(long*)(p + 128));
        ArchiveWrite(ar, *(long*)(p + 136));
    }

    /// <summary>
    /// Writes three flag bytes at 4 to 6 and seven at 36 to 42, each normalized to 0 or 1. These
    /// are followed by four strings, eight ints, four 64-bit values and four doubles, in ascending
    /// offset order.
    /// </summary>
    internal static unsafe void StoreO365Filter(ST_O365_TO_O365_FILTER* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        ArchiveWrite(ar, (byte)(p[4] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[5] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[6] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[36] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[37] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[38] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[39] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[40] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[41] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[42] != 0 ? 1 : 0));
        ArchiveWriteString(ar, (ATL.CString*)(p + 44));
        ArchiveWriteString(ar, (ATL.CString*)(p + 48));
        ArchiveWriteString(ar, (ATL.CString*)(p + 52));
        ArchiveWriteString(ar, (ATL.CString*)(p + 56));
        ArchiveWrite(ar, *(int*)(p + 60));
        ArchiveWrite(ar, *(int*)(p + 64));
        ArchiveWrite(ar, *(int*)(p + 68));
        ArchiveWrite(ar, *(int*)(p + 72));
        ArchiveWrite(ar, *(int*)(p + 76));
        ArchiveWrite(ar, *(int*)(p + 80));
        ArchiveWrite(ar, *(int*)(p + 84));
        ArchiveWrite(ar, *(int*)(p + 88));
        ArchiveWrite(ar, *(long*)(p + 96));
        ArchiveWrite(ar, *(long*)(p + 104));
        ArchiveWrite(ar, *(long*)(p + 112));
        ArchiveWrite(ar, *(long*)(p + 120));
        ArchiveWrite(ar, *(double*)(p + 128));
        ArchiveWrite(ar, *(double*)(p + 136));
        ArchiveWrite(ar, *(double*)(p + 144));
        ArchiveWrite(ar, *(double*)(p + 152));
    }

    /// <summary>
    /// Serializes the string at 8 and the int at 12 in the direction given by the archive. It then
    /// passes the two values at offsets 0 and 4 to SerializeObject whatever the direction, so those
    /// two objects handle loading and storing themselves. Always returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SerializeO365MailboxName(ST_O365_TO_O365_MB_NAME* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        if ((ar->m_nMode & 1) == 0)
        {
            ArchiveWriteString(ar, (ATL.CString*)(p + 8));
            ArchiveWrite(ar, *(int*)(p + 12));
        }
        else
        {
            ArchiveReadString(ar, (ATL.CString*)(p + 8));
            ArchiveRead(ar, (int*)(p + 12));
        }
        SerializeObject(*(int*)p, ar);
        SerializeObject(*(int*)(p + 4), ar);
        return false;
    }

    /// <summary>
    /// InitData runs before anything is written, so the two thread counts go to the archive already
    /// limited to 1 through 10. The record in memory is changed as a side effect.
    /// </summary>
    internal static unsafe void StoreThreadCount(ST_MIGRATION_JOB_THREAD_COUNT* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        InitData(d);
        ArchiveWrite(ar, *(int*)p);
        ArchiveWrite(ar, *(int*)(p + 4));
        ArchiveWrite(ar, *(int*)(p + 8));
        ArchiveWrite(ar, *(int*)(p + 12));
        ArchiveWriteString(ar, (ATL.CString*)(p + 16));
        ArchiveWriteString(ar, (ATL.CString*)(p + 20));
        ArchiveWriteString(ar, (ATL.CString*)(p + 24));
        ArchiveWriteString(ar, (ATL.CString*)(p + 28));
        ArchiveWrite(ar, *(int*)(p + 32));
        ArchiveWrite(ar, *(int*)(p + 36));
        ArchiveWrite(ar, *(int*)(p + 40));
        ArchiveWrite(ar, *(int*)(p + 44));
        ArchiveWrite(ar, *(int*)(p + 48));
        ArchiveWrite(ar, *(int*)(p + 52));
        ArchiveWrite(ar, *(int*)(p + 56));
        ArchiveWrite(ar, *(long*)(p + 64));
        ArchiveWrite(ar, *(long*)(p + 72));
        ArchiveWrite(ar, *(long*)(p + 80));
        ArchiveWrite(ar, *(long*)(p + 88));
        ArchiveWrite(ar, *(double*)(p + 96));
        ArchiveWrite(ar, *(double*)(p + 104));
        ArchiveWrite(ar, *(double*)(p + 112));
        ArchiveWrite(ar, *(double*)(p + 120));
    }

    /// <summary>
    /// Keeps each of the two thread counts at offsets 8 and 12 within 1 to 10 and replaces anything
    /// outside with 5. For example, -3 becomes 5, 0 becomes 5, 11 becomes 5, and 7 and 10 are kept.
    /// </summary>
    internal static unsafe void InitData(ST_MIGRATION_JOB_THREAD_COUNT* d)
    {
        int* iThread1Count = (int*)((byte*)d + 8);
        int* iThread2Count = (int*)((byte*)d + 12);
        if (*iThread1Count <= 0)
            *iThread1Count = 5;
        if (*iThread2Count <= 0)
            *iThread2Count = 5;
        if (*iThread1Count > 10)
            *iThread1Count = 5;
        if (*iThread2Count > 10)
            *iThread2Count = 5;
    }

    /// <summary>
    /// Reads fields in the same order StoreThreadCount writes them. InitData then runs, so
    /// out-of-range counts from the archive come back as 5.
    /// </summary>
    internal static unsafe void LoadThreadCount(ST_MIGRATION_JOB_THREAD_COUNT* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        ArchiveRead(ar, (int*)p);
        ArchiveRead(ar, (int*)(p + 4));
        ArchiveRead(ar, (int*)(p + 8));
        ArchiveRead(ar, (int*)(p + 12));
        ArchiveReadString(ar, (ATL.CString*)(p + 16));
        ArchiveReadString(ar, (ATL.CString*)(p + 20));
        ArchiveReadString(ar, (ATL.CString*)(p + 24));
        ArchiveReadString(ar, (ATL.CString*)(p + 28));
        ArchiveRead(ar, (int*)(p + 32));
        ArchiveRead(ar, (int*)(p + 36));
        ArchiveRead(ar, (int*)(p + 40));
        ArchiveRead(ar, (int*)(p + 44));
        ArchiveRead(ar, (int*)(p + 48));
        ArchiveRead(ar, (int*)(p + 52));
        ArchiveRead(ar, (int*)(p + 56));
        ArchiveRead(ar, (long*)(p + 64));
        ArchiveRead(ar, (long*)(p + 72));
        ArchiveRead(ar, (long*)(p + 80));
        ArchiveRead(ar, (long*)(p + 88));
        ArchiveRead(ar, (double*)(p + 96));
        ArchiveRead(ar, (double*)(p + 104));
        ArchiveRead(ar, (double*)(p + 112));
        ArchiveRead(ar, (double*)(p + 120));
        InitData(d);
    }

    /// <summary>
    /// Stream order differs from memory order in several places: byte 71 comes before 70, the
    /// double at 80 before the int at 76, and byte 73 sits between two ints before byte 72. A
    /// matching reader must follow this written sequence exactly.
    /// </summary>
    internal static unsafe void StoreOneDriveFilter(ST_ONE_DRIVE_MIGRATION_FILTER* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        ArchiveWrite(ar, (byte)(p[4] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[5] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[6] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[7] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[8] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[68] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[69] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[71] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[70] != 0 ? 1 : 0));
        ArchiveWrite(ar, *(double*)(p + 80));
        ArchiveWrite(ar, *(int*)(p + 76));
        ArchiveWrite(ar, (byte)(p[73] != 0 ? 1 : 0));
        ArchiveWrite(ar, *(int*)(p + 88));
        ArchiveWrite(ar, (byte)(p[72] != 0 ? 1 : 0));
        ArchiveWrite(ar, (byte)(p[92] != 0 ? 1 : 0));
        ArchiveWriteString(ar, (ATL.CString*)(p + 96));
        ArchiveWriteString(ar, (ATL.CString*)(p + 100));
        ArchiveWriteString(ar, (ATL.CString*)(p + 104));
        ArchiveWriteString(ar, (ATL.CString*)(p + 108));
        ArchiveWrite(ar, *(int*)(p + 112));
        ArchiveWrite(ar, *(int*)(p + 116));
        ArchiveWrite(ar, *(int*)(p + 120));
        ArchiveWrite(ar, *(int*)(p + 124));
        ArchiveWrite(ar, *(int*)(p + 128));
        ArchiveWrite(ar, *(int*)(p + 132));
        ArchiveWrite(ar, *(int*)(p + 136));
        ArchiveWrite(ar, *(int*)(p + 140));
        ArchiveWrite(ar, *(long*)(p + 144));
        ArchiveWrite(ar, *(long*)(p + 152));
        ArchiveWrite(ar, *(long*)(p + 160));
        ArchiveWrite(ar, *(long*)(p + 168));
        ArchiveWrite(ar, *(double*)(p + 176));
        ArchiveWrite(ar, *(double*)(p + 184));
        ArchiveWrite(ar, *(double*)(p + 192));
        ArchiveWrite(ar, *(double*)(p + 200));
    }

    /// <summary>
    /// Handles two COleDateTime values at offsets 0 and 12, one 12-byte slot each. Storing passes
    /// each value and loading fills it in place. Always returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SerializeDateRange(ST_FILTER_DATE_RANGE* d, CArchive* ar)
    {
        byte* p = (byte*)d;
        if ((ar->m_nMode & 1) == 0)
        {
            ArchiveWriteDate(ar, *(ATL.COleDateTime*)p);
            ArchiveWriteDate(ar, *(ATL.COleDateTime*)(p + 12));
        }
        else
        {
            ArchiveReadDate(ar, (ATL.COleDateTime*)p);
            ArchiveReadDate(ar, (ATL.COleDateTime*)(p + 12));
        }
        return false;
    }

    /// <summary>
    /// Scans rows from 0 to the row count and stops at the first non-null row whose check state is
    /// 1. An empty grid, or one whose rows all have another state, returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasCheckedItem(CCheckBoxBCGPGridCtrl* d)
    {
        CBCGPGridCtrl* grid = (CBCGPGridCtrl*)d;
        int rowCount = GridGetRowCount(grid, 0);
        for (int i = 0; i < rowCount; i++)
        {
            CBCGPGridRow* row = GridGetRow(grid, i);
            if (row != null && RowGetCheckState(row) == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Toggles the clicked row: state 0 becomes 1, and any other state, such as 1 or 2, becomes 0.
    /// The new state is then saved at offset 7312 before the checked rows are reselected.
    /// </summary>
    internal static unsafe void OnClickCheckBoxBCGPGridRow(CCheckBoxBCGPGridCtrl* d, CBCGPGridRow* pRow)
    {
        int checkState = RowGetCheckState(pRow) == 0 ? 1 : 0;
        RowSetCheckState(pRow, checkState);
        CheckedRowCount(d);
        *(int*)((byte*)d + 7312) = checkState;
        SelectCheckedRows(d);
    }

    /// <summary>
    /// Applies the requested range selection through the grid first, then runs the same
    /// SelectCheckedRows step that follows a check-box click.
    /// </summary>
    internal static unsafe void OnClickGridCtrlSelectRow(CCheckBoxBCGPGridCtrl* d, CBCGPGridRange* range, int bSelect)
    {
        GridSetSelection((CBCGPGridCtrl*)d, range, bSelect);
        SelectCheckedRows(d);
    }

    /// <summary>
    /// Saves the current row count at offset 7316 and gives every non-null row the same check
    /// state, iState.
    /// </summary>
    internal static unsafe void SetCheckAll(CCheckBoxBCGPGridCtrl* d, int iState)
    {
        CBCGPGridCtrl* grid = (CBCGPGridCtrl*)d;
        int rowCount = GridGetRowCount(grid, 0);
        *(int*)((byte*)d + 7316) = rowCount;
        for (int i = 0; i < rowCount; i++)
        {
            CBCGPGridRow* row = GridGetRow(grid, i);
            if (row != null)
            {
                RowSetCheckState(row, iState);
            }
        }
    }

    /// <summary>
    /// When the flag byte at 7296 is 0, rows compare by the grid's normal column comparison.
    /// Otherwise a checked row (state 1) sorts before an unchecked row (state 0): states (1,0) give
    /// -1 and (0,1) give 1. Equal states, or any state other than 0 or 1, such as (2,0), fall back
    /// to the column comparison.
    /// </summary>
    internal static unsafe int OnCompareItems(CCheckBoxBCGPGridCtrl* d, CBCGPGridRow* pRow1, CBCGPGridRow* pRow2, int iColumn)
    {
        if (*((byte*)d + 7296) == 0)
        {
            return GridCompareItems((CBCGPGridCtrl*)d, pRow1, pRow2, iColumn);
        }

        int checkState1 = RowGetCheckState(pRow1);
        int checkState2 = RowGetCheckState(pRow2);
        if (checkState1 == 1)
        {
            if (checkState2 == 0)
            {
                return -1;
            }
        }
        else if (checkState1 == 0 && checkState2 == 1)
        {
            return 1;
        }

        return GridCompareItems((CBCGPGridCtrl*)d, pRow1, pRow2, iColumn);
    }

    /// <summary>
    /// Item-level comparison goes through the grid's own item comparison whether or not the flag
    /// byte at 7296 is set.
    /// </summary>
    internal static unsafe int OnCompareItems(CCheckBoxBCGPGridCtrl* d, CBCGPGridItem* pItem1, CBCGPGridItem* pItem2)
    {
        if (*((byte*)d + 7296) == 0)
        {
            return GridCompareItems((CBCGPGridCtrl*)d, pItem1, pItem2);
        }

        return GridCompareItems((CBCGPGridCtrl*)d, pItem1, pItem2);
    }
}
