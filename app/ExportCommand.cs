// The export command: signs in with the app's client id, secret and tenant, creates the single-
// mailbox export dialog on the MFC stand-in as the application did, starts its thread procedure,
// pumps the dialog's messages until the thread posts its done message, then prints per folder how
// many items were exported and skipped.
using System;
using System.Collections.Generic;

internal static unsafe class ExportCommand
{
    internal const string Usage = "--server URL --tenant TENANT --client-id ID --secret SECRET --mailbox ADDRESS --out FOLDER";
    private const ushort IDD_THREAD_EXPORT_MAILBOX = 0x0105;
    private const uint WM_EXPORT_DONE = 1296;

    internal static int Run(string[] args)
    {
        var options = new Dictionary<string, string>();
        for (int i = 0; i + 1 < args.Length; i += 2) options[args[i]] = args[i + 1];
        foreach (string name in new[] { "--server", "--tenant", "--client-id", "--secret", "--mailbox", "--out" })
        {
            if (!options.TryGetValue(name, out string value) || value.Length == 0)
            {
                Console.Error.WriteLine("export: missing " + name + "\nusage: export " + Usage);
                return 2;
            }
        }

        var manager = new CDravilixEWSManager();
        manager.SetLoginDetails(options["--server"], options["--tenant"], options["--client-id"], options["--secret"], null, options["--mailbox"], 0);
        ATL.w* error = (ATL.w*)LowHeap.Alloc(4);
        CDlgThreadExportMailboxInO365* dlg = (CDlgThreadExportMailboxInO365*)Module1.@new((uint)sizeof(CDlgThreadExportMailboxInO365));
        try
        {
            if (!manager.InitializeExchangeCredentials(error))
            {
                Console.Error.WriteLine("sign-in failed: " + CStr.Get(error));
                return 1;
            }
            Module1.ConstructExportMailboxDialog(dlg, manager, options["--mailbox"], options["--out"]);
            Module1.anu((CDialog*)dlg, (uint)IDD_THREAD_EXPORT_MAILBOX, null);
            bool done = false;
            lock (Module1.WindowProcs) Module1.WindowProcs[dlg->m_hWnd] = m => done |= m.message == WM_EXPORT_DONE;

            Module1.g_dwJobRunningStatus = 0; // running: neither stopped (1) nor paused (3)
            CWinThread* thread = Module1.AfxBeginThread(&Module1.threedEWSExportSingleMailboxInPST, dlg);
            tagMSG* msg = (tagMSG*)LowHeap.Alloc((uint)sizeof(tagMSG));
            while (!done)
            {
                if (Module1.PeekMessageW(msg, dlg->m_hWnd, 0, 0, 1) != 0) Module1.DispatchMessageW(msg);
                else Module1.Sleep(10);
            }
            Module1.WaitForSingleObject(thread->m_hThread, uint.MaxValue);
            LowHeap.Free(msg);
            lock (Module1.WindowProcs) Module1.WindowProcs.Remove(dlg->m_hWnd);

            if (CStr.Get(&dlg->m_strError).Length > 0)
            {
                Console.Error.WriteLine("export of " + options["--mailbox"] + " failed: " + CStr.Get(&dlg->m_strError));
                return 1;
            }
            int failed = 0;
            for (var f = (CPtrList.CNode*)(nint)dlg->m_objSendMailbox.lstFolders.m_pNodeHead; f != null; f = (CPtrList.CNode*)(nint)f->pNext)
            {
                var folder = (ST_SEND_FOLDER_DETAIL*)(nint)f->data;
                Console.WriteLine(CStr.Get(&folder->szFolderPath) + ": " + folder->nExported + " exported, " + folder->nSkipped + " skipped");
                for (var n = (CPtrList.CNode*)(nint)folder->lstItems.m_pNodeHead; n != null; n = (CPtrList.CNode*)(nint)n->pNext)
                {
                    var item = (ST_SEND_FOLDER_ITEM_DETAIL*)(nint)n->data;
                    string status = CStr.Get(&item->szHashStatus);
                    if (status == "Exported") continue;
                    failed += status == "Failed" ? 1 : 0;
                    Console.WriteLine("  " + status.ToLower() + ": " + CStr.Get(&item->szSubject) + " (" + CStr.Get(&item->szMessage) + ")");
                }
            }
            Console.WriteLine("written to " + System.IO.Path.Combine(options["--out"], Module1.PSTName(options["--mailbox"])));
            return failed == 0 ? 0 : 1;
        }
        finally
        {
            if (dlg->vfptr != 0) Module1.DestructExportMailboxDialog(dlg);
            Module1.delete(dlg);
            CStr.Free(error);
            LowHeap.Free(error);
        }
    }
}
