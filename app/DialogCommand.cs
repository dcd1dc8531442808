// The dialog command: creates one of the program's dialog classes on the MFC stand-in as the
// application would (record in the low heap, the class's vtable, its window, its data exchange or
// OnInitDialog), sets control values, calls handlers as their clicks route through the class's
// message map and prints the controls and the fields as the handlers left them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

internal static unsafe class DialogCommand
{
    internal const string Usage = "CLASS [HANDLER[:VALUE] | ID=TEXT | ID.check=N | ID.sel=N ...]   open a dialog, set controls, call handlers, print controls and fields";

    private sealed class DialogClass
    {
        internal Type Type;
        internal uint Size;
        internal IntPtr[] Slots;
        internal (string name, IntPtr fn)[] FlagMembers;
        internal int VTable;
        internal delegate*<CObject*> CreateObject;
    }

    private static DialogClass D<T>(delegate*<CRuntimeClass*> baseClass, delegate*<T*, CDataExchange*, void> doDataExchange, delegate*<T*, AFX_MSGMAP*> getMessageMap,
        delegate*<T*, int> onInitDialog = null, delegate*<T*, int> onKillActive = null, params (string, IntPtr)[] flagMembers) where T : unmanaged =>
        new DialogClass
        {
            Type = typeof(T), Size = (uint)sizeof(T), FlagMembers = flagMembers,
            Slots = new[] { (IntPtr)baseClass, (IntPtr)(delegate*<CWnd*, void>)&Module1.etx, IntPtr.Zero, (IntPtr)doDataExchange, (IntPtr)getMessageMap, (IntPtr)onInitDialog, IntPtr.Zero, IntPtr.Zero, (IntPtr)onKillActive },
        };

    /// <summary>A member the dialog's own code calls with a flag (OnDeleteCheck(bool*) and the like).</summary>
    private static (string, IntPtr) F<T>(string name, delegate*<T*, bool*, void> fn) where T : unmanaged => (name, (IntPtr)fn);

    private static readonly Dictionary<string, DialogClass> Classes = new[]
    {
        D<CDlgAboutExchangeMigrator>(&Module1.GetAboutExchangeMigratorBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgAddMailboxManualy>(&Module1.GetAddMailboxManualyBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap, &Module1.OnInitDialog),
        D<CDlgConnectSourceDeshboard>(&Module1.GetConnectSourceDeshboardBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDefultMailboxSelection>(&Module1.GetMailboxSelectionBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgDefultMigrationSourceTpye>(&Module1.GetSourceTypeBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgOpenCreateEditO365Project>(&Module1.GetProjectBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgOpenJobScheduler>(&Module1.GetSchedulerBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgDravilixExchangeMigratorEditFilter>(&Module1.GetEditFilterBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap, null, null,
            F<CDlgDravilixExchangeMigratorEditFilter>("OnDeleteCheck", &Module1.OnDeleteCheck), F<CDlgDravilixExchangeMigratorEditFilter>("OnFolderCheck", &Module1.OnFolderCheck)),
        D<CDlgDravilixExchangeMigratorEditJob>(&Module1.GetEditJobBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgDravilixExchangeMigratorJobEditSettings>(&Module1.GetJobSettingsBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgEditJobTmp>(&Module1.GetEditJobTmpBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgDravilixMapExchangeMigratorMailbox>(&Module1.GetMapMailboxBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgDravilixEditOneDriveFilter>(&Module1.GetOneDriveFilterBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap, null, null,
            F<CDlgDravilixEditOneDriveFilter>("OnSenderMail", &Module1.OnSenderMail), F<CDlgDravilixEditOneDriveFilter>("OnSubjectCheck", &Module1.OnSubjectCheck),
            F<CDlgDravilixEditOneDriveFilter>("OnDeleteCheck", &Module1.OnDeleteCheck), F<CDlgDravilixEditOneDriveFilter>("OnMultiDataCheck", &Module1.OnMultiDataCheck)),
        D<CDlgDravilixEditOneDriveJob>(&Module1.GetOneDriveJobBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDlgDravilixEditOneDriveSetting>(&Module1.GetOneDriveSettingBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap),
        D<CDravilixExchangeMigratorMailboxMapPage>(&Module1.GetMailboxMapPageBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap, null, &Module1.OnKillActive),
        D<CDravilixExchangeMigratorSourcePage>(&Module1.GetSourcePageBaseClass, &Module1.DoDataExchange, &Module1.GetMessageMap, null, &Module1.OnKillActive),
        D<CAboutDlg>(null, &Module1.DoDataExchange, &Module1.GetMessageMap),
        Dynamic(D<CDlgConnectSourceDeshboardConnectionList>(&Module1.GetConnectionListBaseClass, null, null), &Module1.CreateConnectionList),
    }.ToDictionary(c => c.Type.Name);

    /// <summary>A class the framework creates through its runtime class's CreateObject, which gives the object its vtable.</summary>
    private static DialogClass Dynamic(DialogClass c, delegate*<CObject*> createObject)
    {
        c.CreateObject = createObject;
        return c;
    }

    internal static int Run(string[] args)
    {
        if (args.Length == 0 || !Classes.TryGetValue(args[0], out DialogClass c))
        {
            Console.Error.WriteLine(args.Length == 0 ? "usage: dialog " + Usage + "\nclasses: " + string.Join(" ", Classes.Keys) : "unknown dialog class: " + args[0]);
            return 2;
        }
        CWnd* dlg;
        if (c.CreateObject != null) dlg = (CWnd*)c.CreateObject();
        else
        {
            if (c.VTable == 0) c.VTable = VTable.Make(c.Slots);
            dlg = (CWnd*)LowHeap.Alloc(c.Size);
            dlg->vfptr = c.VTable;
        }
        lock (Module1.DialogResults) Module1.DialogResults.Remove((int)(nint)dlg);
        var results = new List<string>();
        try
        {
            Module1.Create((CDialog*)dlg, 0u, null);
            Window w = Window.Of(dlg->m_hWnd);
            for (int i = 1; i < args.Length; i++)
            {
                string error = Apply(c, dlg, w, args[i], results);
                if (error != null)
                {
                    Console.Error.WriteLine(error);
                    return 2;
                }
            }
            results.ForEach(Console.WriteLine);
            foreach (Window child in w.Children.Values)
                Console.WriteLine("control " + child.Id + (child.Enabled ? " enabled" : " disabled") + (child.Text.Length > 0 ? " text \"" + child.Text + "\"" : "")
                    + (child.Check != 0 ? " check " + child.Check : "") + (child.ComboSel >= 0 ? " sel " + child.ComboSel : ""));
            foreach (FieldInfo f in c.Type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.GetCustomAttribute<FieldOffsetAttribute>().Value))
            {
                string value = Field((byte*)dlg + f.GetCustomAttribute<FieldOffsetAttribute>().Value, f);
                if (value != null) Console.WriteLine("field " + f.Name + " " + value);
            }
            lock (Module1.DialogResults) if (Module1.DialogResults.TryGetValue((int)(nint)dlg, out int result)) Console.WriteLine("ended " + result);
            return 0;
        }
        finally
        {
            ((delegate*<CWnd*, void>)VTable.Slot(dlg, VTable.Destructor))(dlg);
            lock (Module1.DialogResults) Module1.DialogResults.Remove((int)(nint)dlg);
            LowHeap.Free(dlg);
        }
    }

    /// <summary>One argument: a control value (ID=TEXT, ID.check=N, ID.sel=N) or a handler (NAME, NAME:VALUE); an error message or null.</summary>
    private static string Apply(DialogClass c, CWnd* dlg, Window w, string arg, List<string> results)
    {
        int eq = arg.IndexOf('='), colon = arg.IndexOf(':');
        if (eq > 0 && (colon < 0 || eq < colon))
        {
            string[] key = arg.Substring(0, eq).Split('.');
            if (!int.TryParse(key[0], out int id) || !w.Children.TryGetValue(id, out Window control)) return "dialog " + c.Type.Name + " has no control " + key[0];
            string value = arg.Substring(eq + 1);
            if (key.Length == 1) control.Text = value;
            else if (key.Length == 2 && key[1] == "check") control.Check = int.Parse(value, CultureInfo.InvariantCulture);
            else if (key.Length == 2 && key[1] == "sel") control.ComboSel = int.Parse(value, CultureInfo.InvariantCulture);
            else return "unknown control value: " + arg;
            return null;
        }
        string name = colon < 0 ? arg : arg.Substring(0, colon), argument = colon < 0 ? null : arg.Substring(colon + 1);
        IntPtr fn = argument == null ? IntPtr.Zero : c.FlagMembers.FirstOrDefault(m => m.name == name).fn;
        if (fn != IntPtr.Zero)
        {
            bool* flag = (bool*)LowHeap.Alloc(1);
            *(byte*)flag = byte.Parse(argument, CultureInfo.InvariantCulture);
            ((delegate*<CWnd*, bool*, void>)fn)(dlg, flag);
            LowHeap.Free(flag);
            return null;
        }
        IntPtr getMap = VTable.Slot(dlg, VTable.GetMessageMap);
        fn = Module1.FindHandler(getMap == IntPtr.Zero ? null : ((delegate*<CWnd*, AFX_MSGMAP*>)getMap)(dlg), name);
        if (fn == IntPtr.Zero && name == "OnKillActive") fn = VTable.Slot(dlg, VTable.OnKillActive);
        if (fn == IntPtr.Zero) return "dialog " + c.Type.Name + " has no handler " + name;
        switch (name)
        {
            case "OnWindowPosChanged":
                tagWINDOWPOS* pos = (tagWINDOWPOS*)LowHeap.Alloc((uint)sizeof(tagWINDOWPOS));
                pos->hwnd = dlg->m_hWnd;
                pos->flags = uint.Parse(argument ?? "0", CultureInfo.InvariantCulture);
                ((delegate*<CWnd*, tagWINDOWPOS*, void>)fn)(dlg, pos);
                results.Add(name + " flags " + pos->flags);
                LowHeap.Free(pos);
                break;
            case "OnAfterCreate": results.Add(name + " " + ((delegate*<CWnd*, uint, int, int>)fn)(dlg, 0, 0)); break;
            case "OnKillActive": results.Add(name + " " + ((delegate*<CWnd*, int>)fn)(dlg)); break;
            default: ((delegate*<CWnd*, void>)fn)(dlg); break;
        }
        return null;
    }

    /// <summary>A dialog field as text: flags, numbers, strings and dates; null for the rest.</summary>
    private static string Field(byte* p, FieldInfo f)
    {
        if (f.Name == "vfptr" || f.Name == "m_hWnd") return null;
        if (f.FieldType == typeof(bool)) return (*p != 0 ? 1 : 0).ToString(CultureInfo.InvariantCulture);
        if (f.FieldType == typeof(int)) return (*(int*)p).ToString(CultureInfo.InvariantCulture);
        if (f.FieldType == typeof(ATL.x) || f.FieldType == typeof(ATL.CString) || f.FieldType == typeof(ATL.u)) return "\"" + CStr.Get(p) + "\"";
        if (f.FieldType != typeof(ATL.COleDateTime)) return null;
        ATL.COleDateTime* d = (ATL.COleDateTime*)p;
        return d->m_status == ATL.COleDateTime.DateTimeStatus.valid ? CStr.FromOle(d->m_dt).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : d->m_status.ToString();
    }
}
