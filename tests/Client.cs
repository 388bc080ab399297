using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start (the example program) as the player would, against the server stand-in that this
// test process runs, feeding it console commands and returning what it printed.
public static class Client
{
    /// <summary>
    /// Each "; " in commands becomes its own console line, and quit is appended so the client ends
    /// after the last command. Output and error come back in one string, error last.
    /// </summary>
    public static string Run(string commands, string dir = null, params string[] args)
    {
        Program.Start();
        dir ??= NewDir();
        var psi = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        foreach (string a in args) psi.ArgumentList.Add(a);
        using Process p = Process.Start(psi);
        // Error is drained in the background before anything is written, so neither pipe can fill
        // and stall the client while stdout is read to the end.
        var err = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
        // Closing input marks the end of the commands.
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        // Gives the client up to two minutes after its output ends, then kills it.
        if (!p.WaitForExit(120000)) p.Kill();
        return output + err.Result;
    }

    // a folder of its own for each player (PlayerPrefs.txt)
    public static string NewDir()
    {
        string d = Path.Combine(Path.GetTempPath(), "shisanshui-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d;
    }

    // an account of the test's own on the server stand-in (id: prefix and digits, nick short enough to show whole); set fills in the rest
    internal static Account Player(string prefix, string pwdMd5, Action<Account> set, string id = null)
    {
        Program.Start();
        // Held while creating the account and running set, so the server never sees it half filled
        // in.
        lock (Conn.Sync)
        {
            // The nick is the prefix's first letter plus five digits: n = 123456 gives 123456 %
            // 90000 = 33456, so 10000 + 33456 = "43456".
            int n = Random.Shared.Next(100000, 999999999);
            Account a = Accounts.Create(id ?? prefix + n, pwdMd5, prefix.Substring(0, 1) + (10000 + n % 90000), 1, 1);
            set(a);
            return a;
        }
    }

    public static string Guest() { return "test" + new Random().Next(100000, 999999999); }

    public const string Login = "type Login/InputUName {0}; type Login/InputPwd {1}; click Login/btnLogin; wait 2";
    public static string LoginAs(string id, string pwd = "123456") { return string.Format(Login, id, pwd); }
}
