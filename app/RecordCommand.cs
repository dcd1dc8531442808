// The `store` and `show` commands: the dialogs that saved and opened the program's records are
// not in the code, so the start creates a record on the native heap, sets its fields by name and
// runs the record's own serializer on an archive, storing or loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

internal static unsafe class RecordCommand
{
    private sealed class Kind
    {
        internal Type Type;
        internal Action<IntPtr, IntPtr> Store, Load;
        internal string Child;
        internal Func<IntPtr, IntPtr> New = p => p;
        internal (string prefix, int offset, Type type)[] Parts = new (string, int, Type)[0];
    }

    private static Kind K<T>(Action<IntPtr, IntPtr> store, Action<IntPtr, IntPtr> load, string child = null) where T : unmanaged => new Kind { Type = typeof(T), Store = store, Load = load, Child = child };
    private static Kind K<T>(Action<IntPtr, IntPtr> serialize, string child = null) where T : unmanaged => K<T>(serialize, serialize, child);

    private static readonly Dictionary<string, Kind> Kinds = new Dictionary<string, Kind>
    {
        ["ST_O365_PROJECT_DETAILS"] = K<ST_O365_PROJECT_DETAILS>((d, ar) => Module1.SerializeProjectDetails((ST_O365_PROJECT_DETAILS*)d, (CArchive*)ar)),
        ["ST_O365_MAILBOX_DETAIL"] = new Kind { Type = typeof(ST_O365_MAILBOX_DETAIL), Store = (d, ar) => Module1.StoreMailboxDetail((ST_O365_MAILBOX_DETAIL*)d, (CArchive*)ar), Load = (d, ar) => Module1.LoadMailboxDetail((ST_O365_MAILBOX_DETAIL*)d, (CArchive*)ar), New = d => (IntPtr)Module1.ConstructMailboxDetail((ST_O365_MAILBOX_DETAIL*)d) },
        ["ST_LIST_O365_PROJECT_DETAILS"] = K<ST_LIST_O365_PROJECT_DETAILS>((d, ar) => Module1.StoreProjectListDetail((ST_LIST_O365_PROJECT_DETAILS*)d, (CArchive*)ar), (d, ar) => Module1.LoadProjectListDetail((ST_LIST_O365_PROJECT_DETAILS*)d, (CArchive*)ar)),
        ["ST_MIGRATION_JOB_SCHEDULER"] = new Kind
        {
            Type = typeof(ST_MIGRATION_JOB_SCHEDULER),
            Store = (d, ar) => Module1.SerializeJobScheduler((ST_MIGRATION_JOB_SCHEDULER*)d, (CArchive*)ar),
            Load = (d, ar) => Module1.SerializeJobScheduler((ST_MIGRATION_JOB_SCHEDULER*)d, (CArchive*)ar),
            Parts = new[] { ("once.", 16, typeof(ST_MIGRATION_ONCE_JOB_SCHEDULER)), ("daily.", 80, typeof(ST_MIGRATION_DAILY_JOB_SCHEDULER)), ("weekly.", 144, typeof(ST_MIGRATION_WEEKLY_JOB_SCHEDULER)), ("monthly.", 208, typeof(ST_MIGRATION_MONTHLY_JOB_SCHEDULER)), ("frequency.", 296, typeof(ST_MIGRATION_FREQUENCY_JOB_SCHEDULER)), ("duration.", 376, typeof(ST_MIGRATION_DURATION_JOB_SCHEDULER)) },
        },
        ["ST_JOB_NAME"] = K<ST_JOB_NAME>((d, ar) => Module1.SerializeJobName((ST_JOB_NAME*)d, (CArchive*)ar)),
        ["ST_LIST_JOB_NAME"] = K<ST_LIST_JOB_NAME>((d, ar) => Module1.StoreListJobName((ST_LIST_JOB_NAME*)d, (CArchive*)ar), (d, ar) => Module1.LoadListJobName((ST_LIST_JOB_NAME*)d, (CArchive*)ar)),
        ["ST_O365_TO_O365_MIGRATION_JOB"] = K<ST_O365_TO_O365_MIGRATION_JOB>((d, ar) => Module1.StoreO365MigrationJob((ST_O365_TO_O365_MIGRATION_JOB*)d, (CArchive*)ar), (d, ar) => Module1.LoadO365MigrationJob((ST_O365_TO_O365_MIGRATION_JOB*)d, (CArchive*)ar)),
        ["ST_O365_TO_O365_FILTER"] = K<ST_O365_TO_O365_FILTER>((d, ar) => Module1.StoreO365Filter((ST_O365_TO_O365_FILTER*)d, (CArchive*)ar), (d, ar) => Module1.LoadO365Filter((ST_O365_TO_O365_FILTER*)d, (CArchive*)ar)),
        ["ST_O365_TO_O365_MB_NAME"] = new Kind
        {
            Type = typeof(ST_O365_TO_O365_MB_NAME),
            Store = (d, ar) => Module1.SerializeO365MailboxName((ST_O365_TO_O365_MB_NAME*)d, (CArchive*)ar),
            Load = (d, ar) => Module1.SerializeO365MailboxName((ST_O365_TO_O365_MB_NAME*)d, (CArchive*)ar),
            New = d =>
            {
                // The two mailboxes the map names are objects of their own, serialized through their vtables.
                ((ST_O365_TO_O365_MB_NAME*)d)->pSourceMailBox = (int)(nint)Module1.ConstructMailboxDetail((ST_O365_MAILBOX_DETAIL*)Module1.@new((uint)sizeof(ST_O365_MAILBOX_DETAIL)));
                ((ST_O365_TO_O365_MB_NAME*)d)->pTargetMailBox = (int)(nint)Module1.ConstructMailboxDetail((ST_O365_MAILBOX_DETAIL*)Module1.@new((uint)sizeof(ST_O365_MAILBOX_DETAIL)));
                return d;
            },
        },
        ["ST_MIGRATION_JOB_THREAD_COUNT"] = K<ST_MIGRATION_JOB_THREAD_COUNT>((d, ar) => Module1.StoreThreadCount((ST_MIGRATION_JOB_THREAD_COUNT*)d, (CArchive*)ar), (d, ar) => Module1.LoadThreadCount((ST_MIGRATION_JOB_THREAD_COUNT*)d, (CArchive*)ar)),
        ["ST_ONE_DRIVE_MIGRATION_FILTER"] = K<ST_ONE_DRIVE_MIGRATION_FILTER>((d, ar) => Module1.StoreOneDriveFilter((ST_ONE_DRIVE_MIGRATION_FILTER*)d, (CArchive*)ar), (d, ar) => Module1.LoadOneDriveFilter((ST_ONE_DRIVE_MIGRATION_FILTER*)d, (CArchive*)ar)),
        ["ST_FILTER_DATE_RANGE"] = K<ST_FILTER_DATE_RANGE>((d, ar) => Module1.SerializeDateRange((ST_FILTER_DATE_RANGE*)d, (CArchive*)ar)),
        ["ST_MAILBOX_REPORT_DETAIL"] = K<ST_MAILBOX_REPORT_DETAIL>((d, ar) => Module1.Store((ST_MAILBOX_REPORT_DETAIL*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_MAILBOX_REPORT_DETAIL*)d, (CArchive*)ar)),
        ["ST_JOB_MAILBOXES_REPORT_DETAIL"] = K<ST_JOB_MAILBOXES_REPORT_DETAIL>((d, ar) => Module1.Serialize((ST_JOB_MAILBOXES_REPORT_DETAIL*)d, (CArchive*)ar), "ST_MAILBOX_REPORT_DETAIL"),
        ["ST_FOLDER_REPORT_DETAIL"] = K<ST_FOLDER_REPORT_DETAIL>((d, ar) => Module1.Store((ST_FOLDER_REPORT_DETAIL*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_FOLDER_REPORT_DETAIL*)d, (CArchive*)ar)),
        ["ST_MB_FOLDERS_REPORT_DETAIL"] = K<ST_MB_FOLDERS_REPORT_DETAIL>((d, ar) => Module1.Serialize((ST_MB_FOLDERS_REPORT_DETAIL*)d, (CArchive*)ar), "ST_FOLDER_REPORT_DETAIL"),
        ["ST_FILE_REPORT_DETAIL"] = K<ST_FILE_REPORT_DETAIL>((d, ar) => Module1.Store((ST_FILE_REPORT_DETAIL*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_FILE_REPORT_DETAIL*)d, (CArchive*)ar)),
        ["ST_CURRENT_FILE_MIGRATION_REPORT"] = K<ST_CURRENT_FILE_MIGRATION_REPORT>((d, ar) => Module1.Store((ST_CURRENT_FILE_MIGRATION_REPORT*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_CURRENT_FILE_MIGRATION_REPORT*)d, (CArchive*)ar)),
        ["ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL"] = K<ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL>((d, ar) => Module1.Store((ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_ONE_DRIVE_TO_ONE_DRIVE_MAILBOX_REPORT_DETAIL*)d, (CArchive*)ar)),
        ["ST_FAILED_ITEMS_LOG_DETAIL"] = K<ST_FAILED_ITEMS_LOG_DETAIL>((d, ar) => Module1.Store((ST_FAILED_ITEMS_LOG_DETAIL*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_FAILED_ITEMS_LOG_DETAIL*)d, (CArchive*)ar)),
        ["ST_FOLDER_FAILED_ITEMS_LOG"] = K<ST_FOLDER_FAILED_ITEMS_LOG>((d, ar) => Module1.Serialize((ST_FOLDER_FAILED_ITEMS_LOG*)d, (CArchive*)ar), "ST_FAILED_ITEMS_LOG_DETAIL"),
        ["ST_FAILED_ITEMS_PATH_DETAIL"] = K<ST_FAILED_ITEMS_PATH_DETAIL>((d, ar) => Module1.Store((ST_FAILED_ITEMS_PATH_DETAIL*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_FAILED_ITEMS_PATH_DETAIL*)d, (CArchive*)ar)),
        ["ST_FAILED_ITEMS_PATHS"] = K<ST_FAILED_ITEMS_PATHS>((d, ar) => Module1.Serialize((ST_FAILED_ITEMS_PATHS*)d, (CArchive*)ar), "ST_FAILED_ITEMS_PATH_DETAIL"),
        ["ST_FOLDER_DUP_MAP_LIST"] = K<ST_FOLDER_DUP_MAP_LIST>((d, ar) => Module1.Store((ST_FOLDER_DUP_MAP_LIST*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_FOLDER_DUP_MAP_LIST*)d, (CArchive*)ar)),
        ["ST_FOLDER_DUP_MAP"] = K<ST_FOLDER_DUP_MAP>((d, ar) => Module1.Store((ST_FOLDER_DUP_MAP*)d, (CArchive*)ar), (d, ar) => Module1.Load((ST_FOLDER_DUP_MAP*)d, (CArchive*)ar)),
        ["ST_SEND_MAILBOX_DETAIL"] = K<ST_SEND_MAILBOX_DETAIL>((d, ar) => Module1.Serialize((ST_SEND_MAILBOX_DETAIL*)d, (CArchive*)ar), "ST_SEND_FOLDER_DETAIL"),
        ["ST_SEND_FOLDER_DETAIL"] = K<ST_SEND_FOLDER_DETAIL>((d, ar) => Module1.Serialize((ST_SEND_FOLDER_DETAIL*)d, (CArchive*)ar), "ST_SEND_FOLDER_ITEM_DETAIL"),
        ["ST_SEND_FOLDER_ITEM_DETAIL"] = K<ST_SEND_FOLDER_ITEM_DETAIL>((d, ar) => Module1.Serialize((ST_SEND_FOLDER_ITEM_DETAIL*)d, (CArchive*)ar)),
    };

    internal static IEnumerable<string> TypeNames => Kinds.Keys;

    /// <summary>The record's fields, one name per offset (the first part's name), with sub-records and mailbox objects by prefix.</summary>
    private static List<(string name, int offset, Type type, bool indirect)> Fields(Kind kind)
    {
        var fields = new List<(string, int, Type, bool)>();
        void Add(Type t, string prefix, int at, bool indirect)
        {
            foreach (var g in t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.Name != "vfptr" && !f.FieldType.IsPointer).GroupBy(f => f.GetCustomAttribute<FieldOffsetAttribute>().Value).OrderBy(g => g.Key))
            {
                if (g.First().FieldType == typeof(CPtrList) || kind.Parts.Any(p => prefix == "" && g.Key >= p.offset && g.Key < p.offset + p.type.StructLayoutAttribute.Size)) continue;
                fields.Add((prefix + g.First().Name, at + g.Key, g.First().FieldType, indirect));
            }
        }
        if (kind.Type == typeof(ST_O365_TO_O365_MB_NAME))
        {
            fields.Add(("strMailBoxName", 8, typeof(ATL.u), false));
            fields.Add(("bIsMapped", 12, typeof(int), false));
            Add(typeof(ST_O365_MAILBOX_DETAIL), "source.", 0, true);
            Add(typeof(ST_O365_MAILBOX_DETAIL), "target.", 0, true);
            return fields;
        }
        Add(kind.Type, "", 0, false);
        foreach (var part in kind.Parts) Add(part.type, part.prefix, part.offset, false);
        return fields;
    }

    private static byte* At(IntPtr record, (string name, int offset, Type type, bool indirect) f) =>
        f.indirect ? (byte*)(nint)(*(int*)((byte*)record + (f.name.StartsWith("source.") ? 0 : 4))) + f.offset : (byte*)record + f.offset;

    private static void Set(IntPtr record, Kind kind, string assignment)
    {
        int eq = assignment.IndexOf('=');
        string name = eq < 0 ? assignment : assignment.Substring(0, eq), value = eq < 0 ? "" : assignment.Substring(eq + 1);
        var f = Fields(kind).FirstOrDefault(x => x.name == name);
        if (f.name == null || eq < 0) throw new ArgumentException(kind.Type.Name + " has no field '" + name + "'" + (eq < 0 ? " (expected field=value)" : ""));
        byte* p = At(record, f);
        try
        {
            if (f.type == typeof(int)) *(int*)p = int.Parse(value, CultureInfo.InvariantCulture);
            else if (f.type == typeof(uint)) *(uint*)p = uint.Parse(value, CultureInfo.InvariantCulture);
            else if (f.type == typeof(long)) *(long*)p = long.Parse(value, CultureInfo.InvariantCulture);
            else if (f.type == typeof(double)) *(double*)p = double.Parse(value, CultureInfo.InvariantCulture);
            else if (f.type == typeof(bool)) *p = value == "1" ? (byte)1 : value == "0" ? (byte)0 : throw new FormatException();
            else if (f.type == typeof(ATL.COleDateTime))
            {
                ((ATL.COleDateTime*)p)->m_dt = CStr.ToOle(DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                ((ATL.COleDateTime*)p)->m_status = ATL.COleDateTime.DateTimeStatus.valid;
            }
            else CStr.Set(p, value);
        }
        catch (FormatException) { throw new ArgumentException("bad value for field '" + name + "': " + value); }
        catch (OverflowException) { throw new ArgumentException("bad value for field '" + name + "': " + value); }
    }

    private static string Get(IntPtr record, (string name, int offset, Type type, bool indirect) f)
    {
        byte* p = At(record, f);
        if (f.type == typeof(int)) return (*(int*)p).ToString(CultureInfo.InvariantCulture);
        if (f.type == typeof(uint)) return (*(uint*)p).ToString(CultureInfo.InvariantCulture);
        if (f.type == typeof(long)) return (*(long*)p).ToString(CultureInfo.InvariantCulture);
        if (f.type == typeof(double)) return (*(double*)p).ToString("R", CultureInfo.InvariantCulture);
        if (f.type == typeof(bool)) return *p != 0 ? "1" : "0";
        if (f.type == typeof(ATL.COleDateTime))
        {
            var dt = (ATL.COleDateTime*)p;
            return dt->m_status == ATL.COleDateTime.DateTimeStatus.valid ? CStr.FromOle(dt->m_dt).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : dt->m_status.ToString();
        }
        return CStr.Get(p);
    }

    private static Kind KindOf(string typeName) =>
        Kinds.TryGetValue(typeName, out Kind kind) ? kind : throw new ArgumentException("unknown record type '" + typeName + "'; one of: " + string.Join(", ", Kinds.Keys));

    private static IntPtr New(Kind kind) => kind.New((IntPtr)Module1.@new((uint)kind.Type.StructLayoutAttribute.Size));

    /// <summary>store TYPE FILE field=value ... [+ field=value ... [++ field=value ...]]</summary>
    internal static int Store(string[] args)
    {
        if (args.Length < 2) throw new ArgumentException("usage: store TYPE FILE field=value ... [+ field=value ... [++ field=value ...]]");
        Kind kind = KindOf(args[0]);
        IntPtr record = New(kind), current = record, child = IntPtr.Zero;
        Kind currentKind = kind;
        foreach (string a in args.Skip(2))
        {
            if (a == "+")
            {
                if (kind.Child == null) throw new ArgumentException(args[0] + " holds no child records");
                currentKind = Kinds[kind.Child];
                current = child = New(currentKind);
                Module1.ListAddTail((byte*)record + 4, (int)current);
            }
            else if (a == "++")
            {
                // A child of the last '+' child, in that child's own list.
                if (child == IntPtr.Zero) throw new ArgumentException("'++' comes after a '+' child");
                if (Kinds[kind.Child].Child == null) throw new ArgumentException(kind.Child + " holds no child records");
                currentKind = Kinds[Kinds[kind.Child].Child];
                current = New(currentKind);
                Module1.ListAddTail((byte*)child + 4, (int)current);
            }
            else Set(current, currentKind, a);
        }
        if (Directory.Exists(args[1])) throw new IOException("cannot store to " + args[1] + ": it is a folder");
        string temp = args[1] + ".tmp";
        CArchive* ar = CArchive.Open(temp, false);
        try { kind.Store(record, (IntPtr)ar); }
        finally { CArchive.Close(ar); }
        File.Copy(temp, args[1], true);
        File.Delete(temp);
        return 0;
    }

    /// <summary>show TYPE FILE</summary>
    internal static int Show(string[] args)
    {
        if (args.Length != 2) throw new ArgumentException("usage: show TYPE FILE");
        Kind kind = KindOf(args[0]);
        if (!File.Exists(args[1])) throw new FileNotFoundException("no such file: " + args[1]);
        IntPtr record = New(kind);
        CArchive* ar = CArchive.Open(args[1], true);
        try { kind.Load(record, (IntPtr)ar); }
        catch (CArchiveException e) when (e.m_cause == CArchiveException.endOfFile) { throw new InvalidDataException(args[1] + " is too short for " + args[0]); }
        finally { CArchive.Close(ar); }
        foreach (var f in Fields(kind)) Console.WriteLine(f.name + " = " + Get(record, f));
        ShowChildren(record, kind, "");
        return 0;
    }

    /// <summary>Prints the record's children, numbered, each with its own children indented under it.</summary>
    private static void ShowChildren(IntPtr record, Kind kind, string indent)
    {
        if (kind.Child == null) return;
        Kind child = Kinds[kind.Child];
        int n = 0;
        for (var node = (CPtrList.CNode*)(nint)((CPtrList*)((byte*)record + 4))->m_pNodeHead; node != null; node = (CPtrList.CNode*)(nint)node->pNext)
        {
            Console.WriteLine(indent + "+ " + ++n + " " + kind.Child);
            foreach (var f in Fields(child)) Console.WriteLine(indent + "  " + f.name + " = " + Get((IntPtr)node->data, f));
            ShowChildren((IntPtr)node->data, child, indent + "  ");
        }
    }
}
