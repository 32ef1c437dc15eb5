/*
 * Extracts every embedded attachment from one PDF, doing the whole job in its constructor. It
 * resolves the path, opens the PDF read-only with Syncfusion and chooses the output folder, either
 * beside the PDF or in a subfolder named after it. Each attachment's bytes are written under a
 * contained, unused file name. Progress is shown through an InfoBar, and the results are left in
 * IsConverted, the attachment names in FileConverted, and Error. Any exception stops the remaining
 * attachments and is reported, but does not leave the constructor.
 */
using MY;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Interactive;

namespace MY
{
    public class PDFsplitter
    {
        public bool IsConverted { set; get; }
        public String InputFile { set; get; } = "";
        public String[] FileConverted { set; get; } = new string[] { };
        public String Error { set; get; } = "";
        /// <summary>
        /// Created before the constructor body runs, so the bar is drawn on the current console row
        /// as soon as a PDFsplitter is built.
        /// </summary>
        public InfoBar theInfoBar { set; get; } = new InfoBar();


        public PDFsplitter(string aFile, bool CreateDir)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                // A missing file becomes an empty string and fails the check below, and the catch
                // turns that into the reported error.
                aFile = MyShell.ExpandFilePath(aFile);

                this.InputFile = aFile;
                this.IsConverted = false;
                if (!File.Exists(InputFile))
                    throw new InvalidOperationException(STRINGS.FileNotExists);
                theInfoBar.UpdateFirstField(STRINGS.Loading);
                theInfoBar.UpdateTotalProgress(5);
                // Carica il PDF in input
                using FileStream inputStream = new FileStream(aFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                PdfLoadedDocument pdfDocument = new PdfLoadedDocument(inputStream);

                // The documents app folder is used only when the path has no directory part.
                String DirName = Path.GetDirectoryName(aFile) ?? MyOptions.cDocAppPath;
                if (CreateDir)
                {
                    // For C:\in\book.pdf with CreateDir on, attachments go to C:\in\book. The
                    // folder is created once and reused on later runs.
                    DirName = Path.Combine(DirName, Path.GetFileNameWithoutExtension(aFile));
                    // Verifica l'esistenza della cartella prima di ogni operazione
                    if (!Directory.Exists(DirName))
                    {
                        Directory.CreateDirectory(DirName);
                        MyConsole.WritePaddedLine("Created " + DirName);
                    }
                }

                theInfoBar.UpdateFirstField(STRINGS.Extracting);
                theInfoBar.UpdateTotalProgress(13);
                // Verifica la presenza di allegati
                int i = 0;
                // With zero attachments the loop body never runs, so the division below never has
                // a zero divisor.
                int attachnum = pdfDocument.Attachments.Count;
                foreach (PdfAttachment attach in pdfDocument.Attachments)
                {

                    i++;
                    String attachProgress = "[pdf " + string.Format("{0:0000}", i) + "/" + string.Format("{0:0000}", attachnum) + "]";

                    MyLog.Logger.Info(" - " + STRINGS.Extracting + " " + attachProgress);
                    theInfoBar.UpdateSecondField(attachProgress);

                    // Scales the attachment index to the 0–20 bar with integer division:
                    // attachment 3 of 8 gives 3*20/8 = 7 stars.
                    theInfoBar.UpdateSingleProgress(i * 20 / attachnum);

                    // The name is first confined to the output folder, then made unique.
                    // FileMode.Create below would replace an existing file, so the unique name
                    // must be chosen first.
                    string outputFilePath = MyFile.GetFirstFreeFilename(GetOutputPath(DirName, attach.FileName));
                    // FileName from Attachment is not an output filename, it is the name of the file inside the pdf

                    FileConverted = FileConverted.Append(attach.FileName).ToArray();

                    using FileStream fileStream = new FileStream(outputFilePath, FileMode.Create);
                    fileStream.Write(attach.Data, 0, attach.Data.Length);

                    // Becomes true after the first write, but a later exception resets it to false
                    // in the catch.
                    this.IsConverted = true;
                }
                theInfoBar.UpdateFirstField(STRINGS.Closing);
                // Chiudi il documento
                pdfDocument.Close();
            }
            catch (Exception ex)
            {
                // Keeps the full exception text followed by the input path for callers. The
                // console shows a shortened form.
                this.Error = ex.ToString() + this.InputFile;
                this.IsConverted = false;
                MyConsole.WritePaddedError(STRINGS.ConversionError + InputFile.HeadAndTail(60) + 
                                           " - "+ ex.ToString());
                
            }
            // Runs after both success and failure: it fills the single bar and shows the elapsed
            // seconds.
            theInfoBar.UpdateSingleProgress(20);
            theInfoBar.UpdateSecondField($"{sw.Elapsed.TotalSeconds} sec");
        }

        /// <summary>
        /// Keeps only the last path component of the attachment name, then requires the full path
        /// to lie strictly inside the output folder. For example, "docs\data.xml" becomes
        /// &lt;folder&gt;\data.xml. An empty name resolves to the folder itself and throws. ".."
        /// resolves to the parent folder and also throws, which the constructor's catch reports.
        /// </summary>
        private static string GetOutputPath(string dirName, string attachName)
        {
            string baseDir = Path.GetFullPath(dirName);
            string target = Path.GetFullPath(Path.Combine(baseDir, Path.GetFileName(attachName ?? "")));
            string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            if (!target.StartsWith(prefix, StringComparison.Ordinal) || target.Length == prefix.Length)
                throw new InvalidOperationException(STRINGS.FileGenericError + attachName);
            return target;
        }
    }
}
