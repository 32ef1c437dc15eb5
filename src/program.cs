/*
 * Entry point. It sets up language, logging, the documents folder, settings and embedded files in
 * a fixed order, checks for updates, applies command-line switches, then extracts attachments from
 * every PDF the arguments expand to. Language texts are set before the title prints, the folder
 * exists before the settings file is written, and switches run before file expansion so that
 * exiting switches stop the run. Each file gets its own PDFsplitter, and at the end the tool
 * reports how many files yielded at least one attachment.
 */
using System;
using System.Linq;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Interactive;
using System.IO;
using MY;


class Program
{


    static int Main(String[] args)
    {
        // Registra la licenza Syncfusion (inserisci la tua chiave)
        Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("<SYNCFUSION_LICENSE_KEY>");


        MyInit.InitLanguage();
        MyLog.InitLog();
        MyConsole.ShowTitle();
        MyInit.InitVars();
        // carica e crea il file di configurazione da documents, con le settings
        MyOptions.InitConfig();
        MyInit.InitEmbeddedFiles();

        MyUpdate.CheckUpdate();
        // Verifico la presenza di switches da riga di comando
        if (args.Length < 1) MyConsole.ExitAppWithErrorMsg(STRINGS.MainNoArguments);
        // Switches that exit end the process here. The other switches stay in args and are
        // expanded as file patterns below.
        MyArgSwitches.ProcessSwitches(args);

        int n = 0;
        int nSucc = 0;
        // expand path and wildcard for all filenames


        String[] items = MyShell.ExpandFilePaths(args);


        int FilesCount = items.Length;
        if (FilesCount < 1)
        {
            // No argument matched an existing file, so the run ends with code 0 and no message.
            return 0;
        }


        if (!MyOptions.bSilent) MyConsole.WriteLine(STRINGS.MainProcessingAFile + "[" + FilesCount.ToString() + "]");

        foreach (string arg in items)
        {
            n++;
            if (File.Exists(arg))
            {
                // Four-digit counter: the third file shows as [0003].
                string nString = string.Format("{0:0000}", n);
                MyConsole.WriteLine("[" + nString + "] - " + STRINGS.MainProcessingAFile + " - " + arg.HeadAndTail(70));
                PDFsplitter pdfx = new PDFsplitter(arg, MyOptions.bCreateDir);
                // IsConverted is true only if at least one attachment was written and no exception
                // followed, so PDFs without attachments are not counted.
                if (pdfx.IsConverted)
                {
                    int count = pdfx.FileConverted.Count();
                    MyConsole.WriteLine("       > " + STRINGS.MainConvertedIn + count.ToString() + " files.");
                    nSucc++;
                }
            }

        }

        if ((nSucc > 0) & !MyOptions.bSilent) 
            MyConsole.WriteLine(STRINGS.MainProcessedXFIles + nSucc.ToString() + "/" + FilesCount.ToString());
        if (!MyOptions.bSilent) Console.WriteLine("");
        // The exit code is the number of matched files, not the number that succeeded.
        return n;
    }
}
