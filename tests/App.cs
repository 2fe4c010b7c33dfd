using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Runs the built example as a user does: a fresh data folder, typed commands, what it printed.
/// The login server runs in this process, once for the test run.
/// </summary>
public static class App
{
    private static readonly Lazy<object> server = new Lazy<object>(() => LoginServer.Start());
    private static readonly Lazy<string> signedIn = new Lazy<string>(() =>
    {
        string data = NewData();
        SignIn(data, "13800000000");
        return data;
    });

    public static string NewData()
    {
        return Directory.CreateTempSubdirectory("app-").FullName;
    }

    /// <summary>
    /// A fresh data folder of a user who has signed in once.
    /// </summary>
    public static string SignedInData()
    {
        string data = NewData();
        foreach (string file in Directory.GetFiles(signedIn.Value))
        {
            File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
        }
        return data;
    }

    /// <summary>
    /// Asks for a code, then signs in with the code the server sent and runs the commands after;
    /// returns what the sign-in run printed.
    /// </summary>
    public static string SignIn(string data, string mobile, params string[] after)
    {
        Run(data, "wait 2.1", "type Account " + mobile, "click verificationCode_btn", "wait 0.5");
        return Run(data, new[] { "wait 2.1", "type Account " + mobile, "type verificationCode_Input " + LoginServer.CodeFor(mobile), "click login_btn", "wait 0.5" }.Concat(after).ToArray());
    }

    public static string Run(string data, params string[] commands)
    {
        return RunInZone(null, data, commands);
    }

    /// <summary>
    /// A run whose local time is that of the time zone, e.g. Etc/GMT+5.
    /// </summary>
    public static void StartServer()
    {
        _ = server.Value;
    }

    public static string RunInZone(string timeZone, string data, params string[] commands)
    {
        StartServer();
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
            StandardInputEncoding = new UTF8Encoding(false),
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(data);
        if (timeZone != null)
        {
            start.Environment["TZ"] = timeZone;
        }
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(string.Join("\n", commands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            if (process.ExitCode != 0)
            {
                throw new Exception("the example failed:\n" + output);
            }
            return output;
        }
    }

    /// <summary>
    /// What each show printed, in order.
    /// </summary>
    public static string[] Screens(string output)
    {
        return output.Split("[screen]").Skip(1).Select(s => s.Substring(0, s.IndexOf("[end]"))).ToArray();
    }
}
