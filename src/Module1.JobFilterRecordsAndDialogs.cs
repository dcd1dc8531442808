/*
 * Moves fixed-layout records between memory and an MFC CArchive by reading or writing each member
 * at a fixed byte offset. Store and Load pairs must visit the same offsets in the same order and
 * with the same types. The Serialize overloads test bit 0 of the int at archive offset 24 and take
 * the loading or saving path from it, and the SerializeElements overloads move whole arrays in
 * bounded chunks. Record rules sit beside the transfer code: flag bytes are written as 0 or 1, and
 * the thread-count record is clamped both before saving and after loading. The rest copies a
 * license record member by member, releases BSTR-backed slots, keeps a check-box grid's checked
 * state and selection in step, binds dialog controls through DDX, and creates the connection-list
 * dialog with cleanup if its constructor throws.
 */
using System;
using System.Runtime.InteropServices;

unsafe partial class Module1
{
    /// <summary>
    /// Writes one mailbox report detail to the archive. The field order must match Load exactly,
    /// because the archive carries no field tags. The string at offset 40 is followed by the double
    /// at 48, so offsets 44–47 are never written.
    /// </summary>
    internal static void Store(ST_MAILBOX_REPORT_DETAIL* d, CArchive* ar)
    {
        // Values are passed to cid by value and ATL.x members to cie by address. Load must use the
        // same type at each position, so an int written here but read there as a double would also
        // consume the next field's bytes.
        cid(ar, *(int*)d);
        cid(ar, *(int*)((nint)d + 4));
        cid(ar, *(int*)((nint)d + 8));
        cid(ar, *(int*)((nint)d + 12));
        cid(ar, *(int*)((nint)d + 16));
        cid(ar, *(int*)((nint)d + 20));
        cie(ar, (ATL.x*)((nint)d + 24));
        cie(ar, (ATL.x*)((nint)d + 28));
        cie(ar, (ATL.x*)((nint)d + 32));
        cie(ar, (ATL.x*)((nint)d + 36));
        cie(ar, (ATL.x*)((nint)d + 40));
        cid(ar, *(double*)((nint)d + 48));
        cid(ar, *(double*)((nint)d + 56));
        cid(ar, *(int*)((nint)d + 64));
        cid(ar, *(int*)((nint)d + 68));
        cid(ar, *(int*)((nint)d + 72));
        cid(ar, *(int*)((nint)d + 76));
        cid(ar, *(int*)((nint)d + 80));
        cie(ar, (ATL.x*)((nint)d + 84));
    }
    /// <summary>
    /// Reads the record written by Store, in the same order and with the same types. Adding or
    /// reordering a field here without the same change in Store shifts every later value.
    /// </summary>
    internal static void Load(ST_MAILBOX_REPORT_DETAIL* d, CArchive* ar)
    {
        // cig and cio receive addresses, so each read value goes straight into the record at the
        // same offset Store took it from.
        cig(ar, (int*)d);
        cig(ar, (int*)((nint)d + 4));
        cig(ar, (int*)((nint)d + 8));
        cig(ar, (int*)((nint)d + 12));
        cig(ar, (int*)((nint)d + 16));
        cig(ar, (int*)((nint)d + 20));
        cio(ar, (ATL.x*)((nint)d + 24));
        cio(ar, (ATL.x*)((nint)d + 28));
        cio(ar, (ATL.x*)((nint)d + 32));
        cio(ar, (ATL.x*)((nint)d + 36));
        cio(ar, (ATL.x*)((nint)d + 40));
        cig(ar, (double*)((nint)d + 48));
        cig(ar, (double*)((nint)d + 56));
        cig(ar, (int*)((nint)d + 64));
        cig(ar, (int*)((nint)d + 68));
        cig(ar, (int*)((nint)d + 72));
        cig(ar, (int*)((nint)d + 76));
        cig(ar, (int*)((nint)d + 80));
        cio(ar, (ATL.x*)((nint)d + 84));
    }
    /// <summary>
    /// Bit 0 at offset 24 of the archive is set when loading: the branch taken when it is set
    /// always calls the pointer-taking readers. This method always returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Serialize(ST_JOB_MAILBOXES_REPORT_DETAIL* d, CArchive* ar)
    {
        if (((*(int*)((nint)ar + 24)) & 1) != 0)
        {
            Load(d, ar);
        }
        else
        {
            Store(d, ar);
        }
        // The return value does not depend on which branch ran or on anything read or written.
        return false;
    }
    /// <summary>
    /// Writes a failed-item log entry: four strings, two ints, two 64-bit values, then two ints.
    /// Load must read in this same order.
    /// </summary>
    internal static void Store(ST_FAILED_ITEMS_LOG_DETAIL* d, CArchive* ar)
    {
        // The four ATL.x members take 4 bytes each at 0 to 12, which is why the first int sits at
        // 16.
        cie(ar, (ATL.x*)d);
        cie(ar, (ATL.x*)((nint)d + 4));
        cie(ar, (ATL.x*)((nint)d + 8));
        cie(ar, (ATL.x*)((nint)d + 12));
        cid(ar, *(int*)((nint)d + 16));
        cid(ar, *(int*)((nint)d + 20));
        // Passing the members at 24 and 32 as long selects the 64-bit overload, and Load reads
        // them through long*, so the pair stays matched.
        cid(ar, *(long*)((nint)d + 24));
        cid(ar, *(long*)((nint)d + 32));
        cid(ar, *(int*)((nint)d + 40));
        cid(ar, *(int*)((nint)d + 44));
    }
    /// <summary>
    /// Reads Store's layout field for field: four ATL.x members at 0 to 12, ints at 16 and 20,
    /// 64-bit values at 24 and 32, and ints at 40 and 44.
    /// </summary>
    internal static void Load(ST_FAILED_ITEMS_LOG_DETAIL* d, CArchive* ar)
    {
        cio(ar, (ATL.x*)d);
        cio(ar, (ATL.x*)((nint)d + 4));
        cio(ar, (ATL.x*)((nint)d + 8));
        cio(ar, (ATL.x*)((nint)d + 12));
        cig(ar, (int*)((nint)d + 16));
        cig(ar, (int*)((nint)d + 20));
        cig(ar, (long*)((nint)d + 24));
        cig(ar, (long*)((nint)d + 32));
        cig(ar, (int*)((nint)d + 40));
        cig(ar, (int*)((nint)d + 44));
    }
    /// <summary>
    /// Chooses the load or save routine by the same archive bit as the ST_JOB_MAILBOXES_REPORT_DETAIL
    /// overload. It always returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Serialize(ST_FOLDER_FAILED_ITEMS_LOG* d, CArchive* ar)
    {
        if (((*(int*)((nint)ar + 24)) & 1) != 0)
        {
            Load(d, ar);
        }
        else
        {
            Store(d, ar);
        }
        return false;
    }
    /// <summary>
    /// Offset 0 is never written: the first field archived is the ATL.x member at 4. Bytes 28 to 31
    /// are also skipped because the int at 24 is followed by a long at 32.
    /// </summary>
    internal static void Store(ST_LIST_JOB_NAME* d, CArchive* ar)
    {
        cie(ar, (ATL.x*)((nint)d + 4));
        cie(ar, (ATL.x*)((nint)d + 8));
        cid(ar, *(int*)((nint)d + 12));
        cid(ar, *(int*)((nint)d + 16));
        cid(ar, *(int*)((nint)d + 20));
        cid(ar, *(int*)((nint)d + 24));
        cid(ar, *(long*)((nint)d + 32));
        cid(ar, *(long*)((nint)d + 40));
        cid(ar, *(double*)((nint)d + 48));
        cid(ar, *(double*)((nint)d + 56));
    }
    /// <summary>
    /// Mirrors Store and also leaves offset 0 untouched, so whatever is there is not replaced by a
    /// load.
    /// </summary>
    internal static void Load(ST_LIST_JOB_NAME* d, CArchive* ar)
    {
        cio(ar, (ATL.x*)((nint)d + 4));
        cio(ar, (ATL.x*)((nint)d + 8));
        cig(ar, (int*)((nint)d + 12));
        cig(ar, (int*)((nint)d + 16));
        cig(ar, (int*)((nint)d + 20));
        cig(ar, (int*)((nint)d + 24));
        cig(ar, (long*)((nint)d + 32));
        cig(ar, (long*)((nint)d + 40));
        cig(ar, (double*)((nint)d + 48));
        cig(ar, (double*)((nint)d + 56));
    }
    /// <summary>
    /// The record is nine ATL.x members at 0 to 32, five ints at 36 to 52, longs at 56 and 64, and
    /// doubles at 72 and 80, written in ascending offset order.
    /// </summary>
    internal static void Store(ST_JOB_NAME* d, CArchive* ar)
    {
        cie(ar, (ATL.x*)d);
        cie(ar, (ATL.x*)((nint)d + 4));
        cie(ar, (ATL.x*)((nint)d + 8));
        cie(ar, (ATL.x*)((nint)d + 12));
        cie(ar, (ATL.x*)((nint)d + 16));
        cie(ar, (ATL.x*)((nint)d + 20));
        cie(ar, (ATL.x*)((nint)d + 24));
        cie(ar, (ATL.x*)((nint)d + 28));
        cie(ar, (ATL.x*)((nint)d + 32));
        cid(ar, *(int*)((nint)d + 36));
        cid(ar, *(int*)((nint)d + 40));
        cid(ar, *(int*)((nint)d + 44));
        cid(ar, *(int*)((nint)d + 48));
        cid(ar, *(int*)((nint)d + 52));
        cid(ar, *(long*)((nint)d + 56));
        cid(ar, *(long*)((nint)d + 64));
        cid(ar, *(double*)((nint)d + 72));
        cid(ar, *(double*)((nint)d + 80));
    }
    /// <summary>
    /// Reads the nineteen fields in Store's order. Any change to the count or the types must be
    /// made in both methods.
    /// </summary>
    internal static void Load(ST_JOB_NAME* d, CArchive* ar)
    {
        cio(ar, (ATL.x*)d);
        cio(ar, (ATL.x*)((nint)d + 4));
        cio(ar, (ATL.x*)((nint)d + 8));
        cio(ar, (ATL.x*)((nint)d + 12));
        cio(ar, (ATL.x*)((nint)d + 16));
        cio(ar, (ATL.x*)((nint)d + 20));
        cio(ar, (ATL.x*)((nint)d + 24));
        cio(ar, (ATL.x*)((nint)d + 28));
        cio(ar, (ATL.x*)((nint)d + 32));
        cig(ar, (int*)((nint)d + 36));
        cig(ar, (int*)((nint)d + 40));
        cig(ar, (int*)((nint)d + 44));
        cig(ar, (int*)((nint)d + 48));
        cig(ar, (int*)((nint)d + 52));
        cig(ar, (long*)((nint)d + 56));
        cig(ar, (long*)((nint)d + 64));
        cig(ar, (double*)((nint)d + 72));
        cig(ar, (double*)((nint)d + 80));
    }
    /// <summary>
    /// Loads with Load and saves with Store. The two must stay mirror images. This method always
    /// returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Serialize(ST_JOB_NAME* d, CArchive* ar)
    {
        if (((*(int*)((nint)ar + 24)) & 1) != 0)
        {
            Load(d, ar);
        }
        else
        {
            Store(d, ar);
        }
        return false;
    }
    /// <summary>
    /// The written order differs from memory order. First come the flag bytes at 0 and 1, then the
    /// ATL.x members at 24 to 36, and only then the int at 4 and the members at 8 to 20. A reader
    /// must follow this written sequence, not ascending offsets.
    /// </summary>
    internal static void Store(ST_O365_TO_O365_MIGRATION_JOB* d, CArchive* ar)
    {
        int flag;
        // Each flag byte is normalised before it is written, so a stored 2, or any other nonzero
        // value, reaches the archive as 1.
        if (((*(byte*)d) != 0))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        int next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 1)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        cie(ar, (ATL.x*)((nint)d + 24));
        cie(ar, (ATL.x*)((nint)d + 28));
        cie(ar, (ATL.x*)((nint)d + 32));
        cie(ar, (ATL.x*)((nint)d + 36));
        // The int at offset 4 comes here, after the members at 24 to 36, rather than next to the
        // flag bytes.
        cid(ar, *(int*)((nint)d + 4));
        cie(ar, (ATL.x*)((nint)d + 8));
        cie(ar, (ATL.x*)((nint)d + 12));
        cie(ar, (ATL.x*)((nint)d + 16));
        cie(ar, (ATL.x*)((nint)d + 20));
        // Three doubles at 40 to 56 follow, then four ATL.x members at 64 to 76, eight ints at 80
        // to 108 and four 64-bit values ending at 136.
        cid(ar, *(double*)((nint)d + 40));
        cid(ar, *(double*)((nint)d + 48));
        cid(ar, *(double*)((nint)d + 56));
        cie(ar, (ATL.x*)((nint)d + 64));
        cie(ar, (ATL.x*)((nint)d + 68));
        cie(ar, (ATL.x*)((nint)d + 72));
        cie(ar, (ATL.x*)((nint)d + 76));
        cid(ar, *(int*)((nint)d + 80));
        cid(ar, *(int*)((nint)d + 84));
        cid(ar, *(int*)((nint)d + 88));
        cid(ar, *(int*)((nint)d + 92));
        cid(ar, *(int*)((nint)d + 96));
        cid(ar, *(int*)((nint)d + 100));
        cid(ar, *(int*)((nint)d + 104));
        cid(ar, *(int*)((nint)d + 108));
        cid(ar, *(long*)((nint)d + 112));
        cid(ar, *(long*)((nint)d + 120));
        cid(ar, *(long*)((nint)d + 128));
        cid(ar, *(long*)((nint)d + 136));
    }
    /// <summary>
    /// Ten flag bytes are written first, each as 0 or 1, from offsets 4, 5 and 6 and then 36
    /// through 42. Bytes 0 to 3, 7 to 35 and 43 are never written, so anything held there does not
    /// come back from an archive.
    /// </summary>
    internal static void Store(ST_O365_TO_O365_FILTER* d, CArchive* ar)
    {
        int flag;
        if (((*(byte*)((nint)d + 4)) != 0))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        int next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 5)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 6)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 36)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 37)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 38)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 39)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 40)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 41)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 42)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        // After the flags come four ATL.x members at 44 to 56 and eight ints at 60 to 88. The
        // longs start at 96, so 92 to 95 are skipped.
        cie(ar, (ATL.x*)((nint)d + 44));
        cie(ar, (ATL.x*)((nint)d + 48));
        cie(ar, (ATL.x*)((nint)d + 52));
        cie(ar, (ATL.x*)((nint)d + 56));
        cid(ar, *(int*)((nint)d + 60));
        cid(ar, *(int*)((nint)d + 64));
        cid(ar, *(int*)((nint)d + 68));
        cid(ar, *(int*)((nint)d + 72));
        cid(ar, *(int*)((nint)d + 76));
        cid(ar, *(int*)((nint)d + 80));
        cid(ar, *(int*)((nint)d + 84));
        cid(ar, *(int*)((nint)d + 88));
        cid(ar, *(long*)((nint)d + 96));
        cid(ar, *(long*)((nint)d + 104));
        cid(ar, *(long*)((nint)d + 112));
        cid(ar, *(long*)((nint)d + 120));
        // Four doubles at 128 to 152 end the record.
        cid(ar, *(double*)((nint)d + 128));
        cid(ar, *(double*)((nint)d + 136));
        cid(ar, *(double*)((nint)d + 144));
        cid(ar, *(double*)((nint)d + 152));
    }
    /// <summary>
    /// The string and int are read or written according to the archive direction. The members at
    /// offsets 0 and 4 are then passed to CallSerialize in both directions.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Serialize(ST_O365_TO_O365_MB_NAME* d, CArchive* ar)
    {
        if (((*(int*)((nint)ar + 24)) & 1) != 0)
        {
            cio(ar, (ATL.x*)((nint)d + 8));
            cig(ar, (int*)((nint)d + 12));
        }
        else
        {
            cie(ar, (ATL.x*)((nint)d + 8));
            cid(ar, *(int*)((nint)d + 12));
        }
        // CallSerialize receives the int values held at 0 and 4, not their addresses, so those two
        // ints are not rewritten by this call in either direction. Both calls run after the string
        // and int above, in loading and saving alike.
        CallSerialize(*(int*)d, ar);
        CallSerialize(*(int*)((nint)d + 4), ar);
        return false;
    }
    internal static void Store(ST_MIGRATION_JOB_THREAD_COUNT* d, CArchive* ar)
    {
        // Validation runs before anything is written, so the caller's record is changed in place
        // and no out-of-range count is archived. For example, 0 at offset 8 becomes 5 in both the
        // record and the archive.
        ValidateThreadCounts(d);
        cid(ar, *(int*)d);
        cid(ar, *(int*)((nint)d + 4));
        cid(ar, *(int*)((nint)d + 8));
        cid(ar, *(int*)((nint)d + 12));
        cie(ar, (ATL.x*)((nint)d + 16));
        cie(ar, (ATL.x*)((nint)d + 20));
        cie(ar, (ATL.x*)((nint)d + 24));
        cie(ar, (ATL.x*)((nint)d + 28));
        cid(ar, *(int*)((nint)d + 32));
        cid(ar, *(int*)((nint)d + 36));
        cid(ar, *(int*)((nint)d + 40));
        cid(ar, *(int*)((nint)d + 44));
        cid(ar, *(int*)((nint)d + 48));
        cid(ar, *(int*)((nint)d + 52));
        cid(ar, *(int*)((nint)d + 56));
        // The ints end at 56 and the longs begin at 64, leaving 60 to 63 unwritten.
        cid(ar, *(long*)((nint)d + 64));
        cid(ar, *(long*)((nint)d + 72));
        cid(ar, *(long*)((nint)d + 80));
        cid(ar, *(long*)((nint)d + 88));
        cid(ar, *(double*)((nint)d + 96));
        cid(ar, *(double*)((nint)d + 104));
        cid(ar, *(double*)((nint)d + 112));
        cid(ar, *(double*)((nint)d + 120));
    }
    /// <summary>
    /// Only the ints at 8 and 12 are checked. Each must end up in 1 to 10, and any value outside
    /// that range is replaced by 5 rather than by the nearer bound: 0 becomes 5, 11 becomes 5, and
    /// 7 is kept.
    /// </summary>
    internal static void ValidateThreadCounts(ST_MIGRATION_JOB_THREAD_COUNT* d)
    {
        if ((*(int*)((nint)d + 8)) <= 0)
        {
            (*(int*)((nint)d + 8)) = 5;
        }
        if ((*(int*)((nint)d + 12)) <= 0)
        {
            (*(int*)((nint)d + 12)) = 5;
        }
        // The upper-bound checks run after the lower ones, but a value already reset to 5 passes
        // them unchanged, so the order of the four checks does not change the outcome.
        if ((*(int*)((nint)d + 8)) > 10)
        {
            (*(int*)((nint)d + 8)) = 5;
        }
        if ((*(int*)((nint)d + 12)) > 10)
        {
            (*(int*)((nint)d + 12)) = 5;
        }
    }
    /// <summary>
    /// Reads the same 23 fields in Store's order: four ints, four ATL.x members, seven ints, four
    /// longs and four doubles.
    /// </summary>
    internal static void Load(ST_MIGRATION_JOB_THREAD_COUNT* d, CArchive* ar)
    {
        cig(ar, (int*)d);
        cig(ar, (int*)((nint)d + 4));
        cig(ar, (int*)((nint)d + 8));
        cig(ar, (int*)((nint)d + 12));
        cio(ar, (ATL.x*)((nint)d + 16));
        cio(ar, (ATL.x*)((nint)d + 20));
        cio(ar, (ATL.x*)((nint)d + 24));
        cio(ar, (ATL.x*)((nint)d + 28));
        cig(ar, (int*)((nint)d + 32));
        cig(ar, (int*)((nint)d + 36));
        cig(ar, (int*)((nint)d + 40));
        cig(ar, (int*)((nint)d + 44));
        cig(ar, (int*)((nint)d + 48));
        cig(ar, (int*)((nint)d + 52));
        cig(ar, (int*)((nint)d + 56));
        cig(ar, (long*)((nint)d + 64));
        cig(ar, (long*)((nint)d + 72));
        cig(ar, (long*)((nint)d + 80));
        cig(ar, (long*)((nint)d + 88));
        cig(ar, (double*)((nint)d + 96));
        cig(ar, (double*)((nint)d + 104));
        cig(ar, (double*)((nint)d + 112));
        cig(ar, (double*)((nint)d + 120));
        // Validating after the read means counts from any archive, even ones holding 0 or 50, come
        // out in 1 to 10 before the caller sees them.
        ValidateThreadCounts(d);
    }
    /// <summary>
    /// Flags at 4 to 8 are written first, then 68, 69, 71 and 70, with 71 ahead of 70. Each is
    /// normalised to 0 or 1.
    /// </summary>
    internal static void Store(ST_ONE_DRIVE_MIGRATION_FILTER* d, CArchive* ar)
    {
        int flag;
        if (((*(byte*)((nint)d + 4)) != 0))
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        int next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 5)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 6)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 7)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 8)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 68)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 69)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 71)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 70)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        // Numbers and flags are interleaved here: the double at 80, the int at 76, the flag at 73,
        // the int at 88, and the flags at 72 and 92. A matching reader must use exactly this
        // sequence and these types.
        cid(ar, *(double*)((nint)d + 80));
        cid(ar, *(int*)((nint)d + 76));
        if (((*(byte*)((nint)d + 73)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        cid(ar, *(int*)((nint)d + 88));
        if (((*(byte*)((nint)d + 72)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        if (((*(byte*)((nint)d + 92)) != 0))
        {
            next = 1;
        }
        else
        {
            next = 0;
        }
        flag = next;
        cid(ar, (byte)flag);
        // The tail is in ascending order: four ATL.x members at 96 to 108, eight ints at 112 to
        // 140, four longs at 144 to 168 and four doubles at 176 to 200. Bytes 0 to 3, 9 to 67, 74,
        // 75 and 93 to 95 are never written.
        cie(ar, (ATL.x*)((nint)d + 96));
        cie(ar, (ATL.x*)((nint)d + 100));
        cie(ar, (ATL.x*)((nint)d + 104));
        cie(ar, (ATL.x*)((nint)d + 108));
        cid(ar, *(int*)((nint)d + 112));
        cid(ar, *(int*)((nint)d + 116));
        cid(ar, *(int*)((nint)d + 120));
        cid(ar, *(int*)((nint)d + 124));
        cid(ar, *(int*)((nint)d + 128));
        cid(ar, *(int*)((nint)d + 132));
        cid(ar, *(int*)((nint)d + 136));
        cid(ar, *(int*)((nint)d + 140));
        cid(ar, *(long*)((nint)d + 144));
        cid(ar, *(long*)((nint)d + 152));
        cid(ar, *(long*)((nint)d + 160));
        cid(ar, *(long*)((nint)d + 168));
        cid(ar, *(double*)((nint)d + 176));
        cid(ar, *(double*)((nint)d + 184));
        cid(ar, *(double*)((nint)d + 192));
        cid(ar, *(double*)((nint)d + 200));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool Serialize(ST_FILTER_DATE_RANGE* d, CArchive* ar)
    {
        // Two COleDateTime values at offsets 0 and 12 are handled. Loading passes their addresses
        // to etu so they are filled in place, and saving passes copies to ett. The result is false
        // in both directions.
        if (((*(int*)((nint)ar + 24)) & 1) != 0)
        {
            etu(ar, (ATL.COleDateTime*)d);
            etu(ar, (ATL.COleDateTime*)((nint)d + 12));
        }
        else
        {
            ett(ar, *(ATL.COleDateTime*)d);
            ett(ar, *(ATL.COleDateTime*)((nint)d + 12));
        }
        return false;
    }
    /// <summary>
    /// Transfers nCount elements of 4 bytes each as raw bytes, so the pointer values in the array
    /// are archived themselves, not the records they point to. A null array is accepted only with
    /// nCount 0, where no bytes move. Any other count with null goes to
    /// AfxThrowInvalidArgException.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, ST_JOB_LAST_SCHEDULED_TIME** pElements, int nCount)
    {
        if (((nCount != 0) && (pElements == null)))
        {
            AfxThrowInvalidArgException();
        }
        if (((*(int*)((nint)ar + 24)) & 1) != 0)
        {
            uint remaining = (uint)nCount;
            ST_JOB_LAST_SCHEDULED_TIME** ptr = pElements;
            if (remaining > 0U)
            {
                do
                {
                    uint chunk;
                    // Chunks are capped at 536870911 elements so that chunk * 4, 2147483644, fits
                    // both the uint size argument and the int cast used to advance ptr. Example:
                    // nCount 600000000 moves 536870911 elements and then 63129089.
                    if (remaining >= 536870911U)
                    {
                        chunk = 536870911U;
                    }
                    else
                    {
                        chunk = remaining;
                    }
                    // A short read, where est returns fewer bytes than requested, raises an
                    // end-of-file archive exception. The break ends the loop if control ever comes
                    // back from that call.
                    if (est(ar, (void*)ptr, chunk * 4U) != chunk * 4U)
                    {
                        AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                        break;
                    }
                    remaining -= chunk;
                    // ptr advances by the bytes just handled, so the next chunk lands directly
                    // after the previous one.
                    ptr = (ST_JOB_LAST_SCHEDULED_TIME**)((int)(chunk * 4U) + (nint)ptr);
                }
                while (remaining > 0U);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            ST_JOB_LAST_SCHEDULED_TIME** ptr = pElements;
            if (remaining > 0U)
            {
                do
                {
                    uint chunk;
                    if (remaining >= 536870911U)
                    {
                        chunk = 536870911U;
                    }
                    else
                    {
                        chunk = remaining;
                    }
                    // Unlike the loading branch, the value returned by esr is not compared with
                    // the requested size.
                    esr(ar, (void*)ptr, chunk * 4U);
                    remaining -= chunk;
                    ptr = (ST_JOB_LAST_SCHEDULED_TIME**)((int)(chunk * 4U) + (nint)ptr);
                }
                while (remaining > 0U);
            }
        }
    }
    /// <summary>
    /// The four ints at 4 to 16 are cleared, and the value at 20 is handed to esa before being
    /// zeroed. Because it is zeroed afterwards, a repeated call passes 0 rather than the old value.
    /// </summary>
    internal static void RemoveAllElements(eo* d)
    {
        *(int*)((nint)d + 12) = 0;
        *(int*)((nint)d + 16) = 0;
        *(int*)((nint)d + 8) = 0;
        *(int*)((nint)d + 4) = 0;
        esa(*(int*)((nint)d + 20));
        *(int*)((nint)d + 20) = 0;
    }
    /// <summary>
    /// The flag is stored at offset 0 before cyw runs, so cyw sees the caller's value.
    /// </summary>
    internal static void cyv(CDravilixOnlineLicencingDllManager* pThis, int bIsForOneDrive)
    {
        *(int*)pThis = bIsForOneDrive;
        cyw(pThis);
    }
    /// <summary>
    /// Copies the int at 0 directly and each ATL.x member through eqh, with pThis's member as the
    /// first argument. Members 4 to 36 and 44 to 60 are copied in ascending order, and the member
    /// at 40 is copied last.
    /// </summary>
    internal static void czj(ST_ONLINE_LICENSE_REGISTORY* pThis, ST_ONLINE_LICENSE_REGISTORY* objST_ONLINE_LICENSE_REGISTORY)
    {
        (*(int*)pThis) = *(int*)objST_ONLINE_LICENSE_REGISTORY;
        eqh((ATL.x*)((nint)pThis + 4), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 4));
        eqh((ATL.x*)((nint)pThis + 8), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 8));
        eqh((ATL.x*)((nint)pThis + 12), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 12));
        eqh((ATL.x*)((nint)pThis + 16), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 16));
        eqh((ATL.x*)((nint)pThis + 20), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 20));
        eqh((ATL.x*)((nint)pThis + 24), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 24));
        eqh((ATL.x*)((nint)pThis + 28), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 28));
        eqh((ATL.x*)((nint)pThis + 32), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 32));
        eqh((ATL.x*)((nint)pThis + 36), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 36));
        eqh((ATL.x*)((nint)pThis + 44), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 44));
        eqh((ATL.x*)((nint)pThis + 48), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 48));
        eqh((ATL.x*)((nint)pThis + 52), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 52));
        eqh((ATL.x*)((nint)pThis + 56), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 56));
        eqh((ATL.x*)((nint)pThis + 60), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 60));
        eqh((ATL.x*)((nint)pThis + 40), (ATL.x*)((nint)objST_ONLINE_LICENSE_REGISTORY + 40));
    }
    internal static void Destruct(CEXPLORER_WEB* pThis)
    {
        // The object is passed to etx as its CWnd base.
        etx((CWnd*)pThis);
    }
    internal static CRuntimeClass* GetExplorerWebBaseClass()
    {
        return etw();
    }
    /// <summary>
    /// Toggles the row's check box: unchecked becomes 1, and anything else becomes 0. The new state
    /// is saved at offset 7308 after CountCheckedRows and before SelectOnlyCheckedRows.
    /// </summary>
    internal static void ToggleRowCheck(CCheckBoxBCGPGridCtrl* pThis, CBCGPGridRow* pRow)
    {
        int newState;
        if (euh(pRow) == 0)
        {
            newState = 1;
        }
        else
        {
            newState = 0;
        }
        int checkState = newState;
        // The row gets its new state before CountCheckedRows runs, so the count is taken after
        // this row has changed.
        eug(pRow, checkState);
        CountCheckedRows(pThis);
        *(int*)((nint)pThis + 7308) = checkState;
        SelectOnlyCheckedRows(pThis);
    }
    /// <summary>
    /// Lets the base grid apply the selection first, then calls SelectOnlyCheckedRows so it sees
    /// the updated selection.
    /// </summary>
    internal static void SetCurSel(CCheckBoxBCGPGridCtrl* pThis, CBCGPGridRange* range, int bSelect)
    {
        euc((CBCGPGridCtrl*)pThis, range, bSelect);
        SelectOnlyCheckedRows(pThis);
    }
    /// <summary>
    /// The row count from etn is stored at 7312 before the loop. iState goes to eug unchanged,
    /// whereas ToggleRowCheck sets only 0 or 1. Rows for which etm returns null are skipped, and
    /// with zero rows only the count is stored.
    /// </summary>
    internal static void SetAllRowsCheck(CCheckBoxBCGPGridCtrl* pThis, int iState)
    {
        int i;
        int rowCount = etn((CBCGPGridCtrl*)pThis, 0);
        *(int*)((nint)pThis + 7312) = rowCount;
        for (i = 0; i < rowCount; i++)
        {
            CBCGPGridRow* ptr;
            if (((ptr = etm((CBCGPGridCtrl*)pThis, i)) != null))
            {
                eug(ptr, iState);
            }
        }
    }
    /// <summary>
    /// Same chunked transfer as the ST_JOB_LAST_SCHEDULED_TIME overload, for plain ints. nCount 0
    /// with a null pointer does nothing.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, int* pElements, int nCount)
    {
        if (((nCount != 0) && (pElements == null)))
        {
            AfxThrowInvalidArgException();
        }
        if (((*(int*)((nint)ar + 24)) & 1) != 0)
        {
            uint remaining = (uint)nCount;
            int* ptr = pElements;
            if (remaining > 0U)
            {
                do
                {
                    uint chunk;
                    if (remaining >= 536870911U)
                    {
                        chunk = 536870911U;
                    }
                    else
                    {
                        chunk = remaining;
                    }
                    // Same short-read check as the pointer-array overload. With 4-byte ints, the
                    // 536870911 cap keeps each transfer at 2147483644 bytes or fewer.
                    if (est(ar, (void*)ptr, chunk * 4U) != chunk * 4U)
                    {
                        AfxThrowArchiveException(CArchiveException.endOfFile, 0);
                        break;
                    }
                    remaining -= chunk;
                    ptr = (int*)((int)(chunk * 4U) + (nint)ptr);
                }
                while (remaining > 0U);
            }
        }
        else
        {
            uint remaining = (uint)nCount;
            int* ptr = pElements;
            if (remaining > 0U)
            {
                do
                {
                    uint chunk;
                    if (remaining >= 536870911U)
                    {
                        chunk = 536870911U;
                    }
                    else
                    {
                        chunk = remaining;
                    }
                    esr(ar, (void*)ptr, chunk * 4U);
                    remaining -= chunk;
                    ptr = (int*)((int)(chunk * 4U) + (nint)ptr);
                }
                while (remaining > 0U);
            }
        }
    }
    internal static void Free(_bstr_t* pThis)
    {
        // The first 4 bytes hold the handle as unsigned, and zero means nothing is held. The slot
        // is reset to 0 after dai, so a second Free call does nothing.
        uint bstr = (uint)(*(int*)pThis);
        if (bstr != 0U)
        {
            dai(bstr);
            *(int*)pThis = 0;
        }
    }
    internal static void Free(_bstr_t.Data_t* pThis)
    {
        uint chars;
        // Two slots are released independently: the BSTR in the first goes to SysFreeString, and
        // the value at offset 4 goes to eql. Each is skipped when already zero and zeroed after
        // release, so repeating the call releases nothing twice.
        uint bstr = (uint)(*(int*)pThis);
        if (bstr != 0U)
        {
            SysFreeString(bstr);
            *(int*)pThis = 0;
        }
        chars = (uint)(*(int*)((nint)pThis + 4));
        if (chars != 0U)
        {
            eql(chars);
            *(int*)((nint)pThis + 4) = 0;
        }
    }
    internal static CRuntimeClass* GetAboutExchangeMigratorBaseClass()
    {
        return ewi();
    }
    internal static void DoDataExchange(CDlgAboutExchangeMigrator* pThis, CDataExchange* pDX)
    {
        // Control IDs are not bound in member order: 1151 to 1153 go to the members at 4160, 4632
        // and 5104, and 1148 to 1150 go to those at 5576, 8480 and 11384.
        DDX_Control(pDX, 1151, (CWnd*)((nint)pThis + 4160));
        DDX_Control(pDX, 1152, (CWnd*)((nint)pThis + 4632));
        DDX_Control(pDX, 1153, (CWnd*)((nint)pThis + 5104));
        DDX_Control(pDX, 1148, (CWnd*)((nint)pThis + 5576));
        DDX_Control(pDX, 1149, (CWnd*)((nint)pThis + 8480));
        DDX_Control(pDX, 1150, (CWnd*)((nint)pThis + 11384));
    }
    internal static AFX_MSGMAP* GetMessageMap(CDlgAboutExchangeMigrator* pThis)
    {
        // pThis is not used, so every instance gets the same message map.
        return GetAboutExchangeMigratorMessageMap();
    }
    internal static CRuntimeClass* GetAddMailboxManualyBaseClass()
    {
        return ewi();
    }
    internal static void DoDataExchange(CDlgAddMailboxManualy* pThis, CDataExchange* pDX)
    {
        // The text of control 1091 is exchanged with the ATL.x member at 4168, in whichever
        // direction pDX carries.
        DDX_Text(pDX, 1091, (ATL.x*)((nint)pThis + 4168));
    }
    internal static AFX_MSGMAP* GetMessageMap(CDlgAddMailboxManualy* pThis)
    {
        return GetAddMailboxManualyMessageMap();
    }
    internal static int OnInitDialog(CDlgAddMailboxManualy* pThis)
    {
        // Runs the base dialog initialisation through ewa. Returning 1 follows MFC's OnInitDialog
        // rule that a nonzero result lets the framework give focus to the first control.
        ewa((CBCGPDialog*)pThis);
        return 1;
    }
    internal static void OnBnClickedOk(CDlgAddMailboxManualy* pThis)
    {
        ewj((CBCGPDialog*)pThis);
    }
    internal static CRuntimeClass* GetConnectSourceDeshboardBaseClass()
    {
        return ewi();
    }
    internal static void DoDataExchange(CDlgConnectSourceDeshboard* pThis, CDataExchange* pDX)
    {
        // A single control, ID 1235, is bound to the member window at 4456.
        DDX_Control(pDX, 1235, (CWnd*)((nint)pThis + 4456));
    }
    internal static AFX_MSGMAP* GetMessageMap(CDlgConnectSourceDeshboard* pThis)
    {
        return GetConnectSourceDeshboardMessageMap();
    }
    internal static void dbr(CDlgConnectSourceDeshboard* pThis)
    {
    }
    internal static void dbs(CDlgConnectSourceDeshboard* pThis)
    {
    }
    internal static CObject* CreateConnectionList()
    {
        // Allocates 10744 bytes and constructs the list in them. If @new returns null, no
        // constructor runs and null is returned instead of an exception.
        CDlgConnectSourceDeshboardConnectionList* memory = (CDlgConnectSourceDeshboardConnectionList*)@new(10744U);
        bool constructed = false;
        CDlgConnectSourceDeshboardConnectionList* ptr;
        try
        {
            if (memory != null)
            {
                ptr = Construct(memory);
            }
            else
            {
                ptr = null;
            }
            // This flag is set only after construction returns. If Construct throws, the finally block
            // frees the memory through OperatorDelete instead of leaking it.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&OperatorDelete), (void*)memory);
            }
        }
        // The constructed list is returned through its CObject base, and the caller receives null
        // only when the allocation failed.
        return (CObject*)ptr;
    }
    internal static CRuntimeClass* GetConnectionListBaseClass()
    {
        return exp();
    }
}
