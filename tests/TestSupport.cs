using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the program's own entry with arguments and captures what it prints.</summary>
internal static class Run
{
    internal static (int rc, string output, string error) Program(params string[] args)
    {
        TextWriter oldOut = Console.Out, oldErr = Console.Error;
        var output = new StringWriter();
        var error = new StringWriter();
        Console.SetOut(output);
        Console.SetError(error);
        try
        {
            int rc = global::Program.Main(args);
            return (rc, output.ToString(), error.ToString());
        }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetError(oldErr);
        }
    }

    internal static string TempFile() => Path.Combine(Path.GetTempPath(), "exmig-" + Guid.NewGuid().ToString("N"));
}
