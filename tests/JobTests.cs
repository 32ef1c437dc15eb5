// One test a job of ../shared/JOBS.md, each running the built program, then the rules they rest on.
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MY;
using Xunit;

/// <summary>
/// Each test gets a fresh Sandbox, so settings persisted by one run's switches start over in the
/// next test and carry on only between runs on the same box.
/// </summary>
public class JobTests
{
    [Fact]
    public void FirstRunExtractsEachPdfIntoAFolderNamedAfterIt()
    {
        var box = new Sandbox();
        box.MakePdf("in/two.pdf", ("a.csv", "1,2"), ("b.txt", "hello"));
        box.MakePdf("in/plain.pdf");
        File.WriteAllText(Path.Combine(box.Work, "in", "bad.pdf"), "not a pdf");

        var (code, output, error) = box.Run("in/*.pdf", "missing/x.pdf");

        Assert.Equal(3, code);
        Assert.Equal("1,2", File.ReadAllText(Path.Combine(box.Work, "in", "two", "a.csv")));
        Assert.Equal("hello", File.ReadAllText(Path.Combine(box.Work, "in", "two", "b.txt")));
        Assert.Contains("converted in 2 files", output);
        Assert.Contains("Processed files are n. 1/3", output);
        // The failure on bad.pdf goes to standard error and, with its path, to the log in AppDir.
        Assert.Contains("       ! Error ", error);
        string log = File.ReadAllText(Path.Combine(box.AppDir, "splitfolio_log.txt"));
        Assert.Contains("during conversion: in/bad.pdf - ", log);
        // A first run under an empty HOME writes the config and the documents into
        // Documents/splitfolio.
        foreach (string file in new[] { "splitfolio.dll.config", "README.html", "LEGGIMI.html", "license.txt", "licenza.txt" })
            Assert.True(File.Exists(Path.Combine(box.AppDir, file)), file);
    }

    [Fact]
    public void SameStoredNamesAreMadeUniqueAndKeptInsideTheFolder()
    {
        var box = new Sandbox();
        // Two attachments share the stored name "a.csv" and a third climbs out with "../". The
        // second "a.csv" must come out as "a_1.csv", and "../x.csv" as "x.csv" inside dup, with
        // nothing written beside the PDF.
        box.MakePdf("dup.pdf", ("a.csv", "1"), ("a.csv", "2"), ("../x.csv", "3"));

        Assert.Equal(1, box.Run("dup.pdf").Code);

        Assert.Equal("1", File.ReadAllText(Path.Combine(box.Work, "dup", "a.csv")));
        Assert.Equal("2", File.ReadAllText(Path.Combine(box.Work, "dup", "a_1.csv")));
        Assert.Equal("3", File.ReadAllText(Path.Combine(box.Work, "dup", "x.csv")));
        Assert.False(File.Exists(Path.Combine(box.Work, "x.csv")));
    }

    [Fact]
    public void NoDirWritesBesideThePdfUntilCreateDirIsBack()
    {
        var box = new Sandbox();
        box.MakePdf("two.pdf", ("a.csv", "1"));

        // "-nd" only rewrites CreateDir in the config. The next run reads it back and puts a.csv
        // in Work itself.
        box.Run("-nd");
        Assert.Contains("<add key=\"CreateDir\" value=\"0\" />", File.ReadAllText(Path.Combine(box.AppDir, "splitfolio.dll.config")));
        box.Run("two.pdf");
        Assert.True(File.Exists(Path.Combine(box.Work, "a.csv")));
        Assert.False(Directory.Exists(Path.Combine(box.Work, "two")));

        // "-cd" turns CreateDir back on, so a.csv lands in the two folder again.
        box.Run("-cd");
        box.Run("two.pdf");
        Assert.True(File.Exists(Path.Combine(box.Work, "two", "a.csv")));
    }

    [Fact]
    public void HelpShowsTheSwitchesAndTheCurrentOptions()
    {
        // On a fresh box the help shows the defaults, and the language follows LANG, here
        // en_US.UTF-8.
        var (code, output, _) = new Sandbox().Run("-h");

        Assert.Equal(0, code);
        Assert.Contains("-nd     |--nodir", output);
        Assert.Contains("Auto silent => OFF", output);
        Assert.Contains("Create dir => ON", output);
        Assert.Contains("Current language: en", output);
    }

    [Fact]
    public void SilentRunsPrintOnlyTheBannerButStillExtractAndLog()
    {
        var box = new Sandbox();
        box.MakePdf("two.pdf", ("a.csv", "1"));

        // "-s" persists, so the run after it prints only lines starting with "***" and nothing on
        // standard error, yet still extracts and logs.
        box.Run("-s");
        var (code, output, error) = box.Run("two.pdf");

        Assert.Equal(1, code);
        Assert.All(output.Split('\n', System.StringSplitOptions.RemoveEmptyEntries), line => Assert.StartsWith("***", line));
        Assert.Equal("", error);
        Assert.True(File.Exists(Path.Combine(box.Work, "two", "a.csv")));
        Assert.Contains("converted in 1 files", File.ReadAllText(Path.Combine(box.AppDir, "splitfolio_log.txt")));

        // "-v" persists the opposite setting, and the count line shows on standard output again.
        box.Run("-v");
        Assert.Contains("converted in 1 files", box.Run("two.pdf").Out);
    }

    [Theory]
    [InlineData("--log", "splitfolio_log.txt")]
    [InlineData("-l", "license.txt")]
    [InlineData("-oo", "splitfolio.dll.config")]
    public void OpenSwitchesHandTheirFileToTheOpener(string option, string file)
    {
        var box = new Sandbox();

        Assert.Equal(0, box.Run(option).Code);
        // The program starts the opener without waiting, so OpenedFile polls the recorder's file
        // for up to 5 s.
        Assert.Equal(Path.Combine(box.AppDir, file), box.OpenedFile());
    }

    [Fact]
    public void NoArgumentsIsAnError()
    {
        var (code, _, error) = new Sandbox().Run();

        Assert.Equal(255, code);
        Assert.Contains("! Error No arguments or file to process", error);
    }

    [Fact]
    public void AnItalianSystemGetsItalianTextsAndDocuments()
    {
        var box = new Sandbox();

        // With a null proxy the update check goes to refusing port 9. The Italian LANG alone
        // changes the messages.
        var (code, _, error) = box.RunWith("it_IT.UTF-8", null);
        Assert.Equal(255, code);
        Assert.Contains("! Errore Nessun argomento o file da esaminare", error);
        Assert.Contains("*** Sintassi:", box.RunWith("it_IT.UTF-8", null, "-h").Out);

        Assert.Equal(0, box.RunWith("it_IT.UTF-8", null, "-r").Code);
        // Under the Italian LANG, "-r" opens LEGGIMI.html rather than README.html.
        Assert.Equal(Path.Combine(box.AppDir, "LEGGIMI.html"), box.OpenedFile());
    }

    [Fact]
    public void UpdateCheckReadsTheLatestVersionFromTheSite()
    {
        var box = new Sandbox();
        box.MakePdf("two.pdf", ("a.csv", "1"));
        string site = Directory.CreateDirectory(Path.Combine(box.Root, "site")).FullName;
        // Binding port 0 lets the system choose a free port; it is released so UpdateSite can take
        // it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var server = Process.Start("dotnet", new[] { Path.Combine(System.AppContext.BaseDirectory, "UpdateSite.dll"), site, port.ToString() });
        try
        {
            // Waits up to 50 × 100 ms, 5 s in all, for UpdateSite to accept connections.
            for (int i = 0; i < 50 && !Listening(port); i++) System.Threading.Thread.Sleep(100);
            string proxy = "http://127.0.0.1:" + port;

            File.WriteAllText(Path.Combine(site, "splitfolio.latest"), "9.9.0");
            Assert.Contains("Found on the site an update to version : 9.9.0", box.RunWith("en_US.UTF-8", proxy, "-h").Out);

            File.WriteAllText(Path.Combine(site, "splitfolio.latest"), "1.0.0");
            Assert.Contains("The app is yet updated at version >=: 1.0.0", box.RunWith("en_US.UTF-8", proxy, "-h").Out);

            // A site answer that is not a version still lets the conversion finish.
            File.WriteAllText(Path.Combine(site, "splitfolio.latest"), "soon");
            Assert.Contains("converted in 1 files", box.RunWith("en_US.UTF-8", proxy, "two.pdf").Out);

            File.Delete(Path.Combine(site, "splitfolio.latest"));
            var (code, output, error) = box.RunWith("en_US.UTF-8", proxy, "two.pdf");
            Assert.Contains("! Error updating from site http://apps.vendor.example/splitfolio.latest", error);
            Assert.Equal(1, code);
            Assert.Contains("converted in 1 files", output);
        }
        finally
        {
            // UpdateSite loops forever, so it must be killed even when an assertion throws.
            server.Kill();
        }
    }

    [Fact]
    public void OnlyANewerSiteVersionIsAnUpdate()
    {
        Assert.True(MyUpdate.FoundNewVersion("1.0.1", "1.0.0.0"));
        Assert.False(MyUpdate.FoundNewVersion("1.0.0.0", "1.0.0.0"));
        Assert.False(MyUpdate.FoundNewVersion("0.9.9", "1.0.0.0"));
        Assert.False(MyUpdate.FoundNewVersion("1.0.0", "1.0.0.0"));
        Assert.True(MyUpdate.FoundNewVersion("1.0.0.1", "1.0.0"));
    }

    /// <summary>
    /// A refused connection raises SocketException, which reads as not listening yet.
    /// </summary>
    private static bool Listening(int port)
    {
        try { using var client = new TcpClient("127.0.0.1", port); return true; }
        catch (SocketException) { return false; }
    }
}
