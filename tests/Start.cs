using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

// Runs the built start as a user does, a fresh process each, and returns what it prints.
static class Start
{
    public static readonly string[] Login = { "click loginbtn", "wait 3" };

    public static string Run(params string[] lines)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "example.dll")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(string.Join("\n", lines) + "\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    // What each show printed, in order.
    public static string[] Screens(string output)
    {
        return output.Split("UI Root\n").Skip(1).ToArray();
    }
}
