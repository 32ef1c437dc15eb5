// Runs the built splitfolio as its users do: a separate process with a fresh HOME, in a work
// folder of its own, with a recording xdg-open first on PATH.
using System;
using System.Diagnostics;
using System.IO;

public class Sandbox
{
    public readonly string Root = Directory.CreateTempSubdirectory("splitfolio").FullName;
    public string Home => Path.Combine(Root, "home");
    public string Work => Path.Combine(Root, "work");
    public string AppDir => Path.Combine(Home, "Documents", "splitfolio");
    public string Opened => Path.Combine(Root, "opened.txt");

    public Sandbox()
    {
        Directory.CreateDirectory(Home);
        Directory.CreateDirectory(Work);
        Directory.CreateDirectory(Path.Combine(Root, "bin"));
        File.WriteAllText(Path.Combine(Root, "bin", "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + Opened + "'\n");
        File.SetUnixFileMode(Path.Combine(Root, "bin", "xdg-open"), (UnixFileMode)0b111_101_101);
    }

    /// <summary>
    /// The file that the program handed to the opener, which it starts without waiting for it.
    /// </summary>
    public string OpenedFile()
    {
        string opened = "";
        for (int i = 0; i < 50 && opened == ""; i++)
        {
            System.Threading.Thread.Sleep(100);
            if (File.Exists(Opened)) opened = File.ReadAllText(Opened).Trim();
        }
        return opened;
    }

    /// <summary>
    /// Port 9 of this machine refuses, so the update check fails at once unless a test points
    /// the proxy at the product site's stand-in.
    /// </summary>
    public (int Code, string Out, string Err) RunWith(string lang, string proxy, params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { WorkingDirectory = Work, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "splitfolio.dll"));
        foreach (string arg in args) start.ArgumentList.Add(arg);
        start.Environment["HOME"] = Home;
        start.Environment["LANG"] = lang;
        start.Environment["http_proxy"] = proxy ?? "http://127.0.0.1:9";
        start.Environment["PATH"] = Path.Combine(Root, "bin") + ":" + Environment.GetEnvironmentVariable("PATH");
        foreach (string name in new[] { "LC_ALL", "LC_MESSAGES", "no_proxy", "NO_PROXY" }) start.Environment.Remove(name);
        using var process = Process.Start(start);
        var err = process.StandardError.ReadToEndAsync();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output, err.Result);
    }

    public (int Code, string Out, string Err) Run(params string[] args) => RunWith("en_US.UTF-8", null, args);

    /// <summary>
    /// Makes a PDF with Debian's qpdf, attaching each stored name with the content given beside it.
    /// </summary>
    public string MakePdf(string name, params (string Stored, string Content)[] attachments)
    {
        string pdf = Path.Combine(Work, name);
        Directory.CreateDirectory(Path.GetDirectoryName(pdf));
        var start = new ProcessStartInfo("qpdf") { RedirectStandardError = true };
        start.ArgumentList.Add("--empty");
        start.ArgumentList.Add(pdf);
        for (int i = 0; i < attachments.Length; i++)
        {
            string content = Path.Combine(Root, "content" + i);
            File.WriteAllText(content, attachments[i].Content);
            foreach (string arg in new[] { "--add-attachment", content, "--key=k" + i, "--filename=" + attachments[i].Stored, "--" })
                start.ArgumentList.Add(arg);
        }
        using var process = Process.Start(start);
        process.WaitForExit();
        if (process.ExitCode != 0) throw new InvalidOperationException(process.StandardError.ReadToEnd());
        return pdf;
    }
}
