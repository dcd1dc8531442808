// The start. The MFC shell that created the dialogs is not in the code, so the program is a
// console program: it makes the single-instance check the MFC application made, then runs one
// command per job, creating the program's classes and joining them as the application would.
using System;
using System.Collections.Generic;

internal static unsafe class Program
{
    internal const string MutexName = "DravilixExchangeMigratorSingleInstance";

    private static readonly Dictionary<string, (string usage, Func<string[], int> run)> Commands = new Dictionary<string, (string, Func<string[], int>)>
    {
        ["store"] = ("TYPE FILE field=value ... [+ field=value ... [++ field=value ...]]   store a record (see README for the types)", RecordCommand.Store),
        ["dialog"] = (DialogCommand.Usage, DialogCommand.Run),
        ["export"] = (ExportCommand.Usage, ExportCommand.Run),
        ["ews"] = ("SERVER TENANT CLIENT-ID SECRET MAILBOX [ITEM-ID [TARGET-FOLDER-ID]] [--save FILE]   sign in over EWS, list folders and items, read or copy an item", EwsCommand.Run),
        ["select"] = ("ADDRESS=NAME ... [tick N | all | none | sort COLUMN [checked]] ...   pick mailboxes in the check-box grid", SelectCommand.Run),
        ["session"] = (SessionCommand.Usage, SessionCommand.Run),
        ["show"] = ("TYPE FILE   load a stored record and print its fields", RecordCommand.Show),
    };

    internal static int Main(string[] args)
    {
        CSingleInstanceApp* app = (CSingleInstanceApp*)LowHeap.Alloc((uint)sizeof(CSingleInstanceApp));
        app->m_hMutexOneInstance = Module1.CreateMutexW(null, 1, MutexName);
        app->m_dwLastError = Module1.GetLastError();
        try
        {
            if (Module1.IsAnotherInstanceRunning(app) != 0)
            {
                Console.Error.WriteLine("The program is already running.");
                return 1;
            }
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: ExchangeMigrator.exe COMMAND [ARGS]\nCommands:");
                foreach (var c in Commands) Console.WriteLine("  " + c.Key + " " + c.Value.usage);
                return 0;
            }
            if (!Commands.TryGetValue(args[0], out var command))
            {
                Console.Error.WriteLine("unknown command: " + args[0]);
                return 2;
            }
            string[] rest = new string[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            return command.run(rest);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
        finally
        {
            Module1.Destruct(app);
            LowHeap.Free(app);
        }
    }
}
