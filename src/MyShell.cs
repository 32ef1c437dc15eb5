/*
 * Turns command-line arguments into existing file paths and opens files with the operating
 * system's default handler. ExpandFilePaths expands environment variables and wildcards in each
 * argument and keeps only files that exist. ExpandFilePath does the same for a single name without
 * wildcards and returns an empty string when nothing is found. ShellOpen uses xdg-open on Linux,
 * open on macOS, and shell execution on Windows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace MY
{
    public class MyShell
    {

        /// <summary>
        /// Wildcards work only in the file-name part, because the directory part is passed to
        /// Directory.GetFiles as a plain path. For example, %USERPROFILE%\docs\*.pdf first expands
        /// the variable, then lists every .pdf in that folder. Switch arguments such as --help also
        /// arrive here and match only if a file with that exact name exists in the current folder.
        /// </summary>
        public static String[] ExpandFilePaths(String[] args)
        {
            // perform expansion on filenames, with multiple path (in windows works also *)
            List<string> itemValues = new List<string>();
            foreach (String arg in args)
            {
                string expandedArg = Environment.ExpandEnvironmentVariables(arg);
                string directory = Path.GetDirectoryName(expandedArg) ?? "";
                if (directory.Length == 0)
                {
                    directory = ".";
                    directory = Path.GetFullPath(directory);
                }
                string filename = Path.GetFileName(expandedArg);
                // Matches are appended per argument in order, so a file matched by two arguments
                // appears twice.
                string[] files = Directory.Exists(directory) ? Directory.GetFiles(directory, filename) : new string[] { };
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        itemValues.Add(file);
                    }

                }
            }
            return itemValues.ToArray();
        }


        /// <summary>
        /// Expand file name
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public static String ExpandFilePath(string arg)
        {
            // A bare name is resolved against the current directory, so the result is always a
            // full path or an empty string. PDFsplitter reports the empty string as a missing
            // file.
            string expandedArg = Environment.ExpandEnvironmentVariables(arg);   // expand path
            string directory = Path.GetDirectoryName(expandedArg) ?? "";    // try get directory part
            if (directory.Length == 0)
            {   // file is only filename, I use current directory
                directory = ".";
                directory = Path.GetFullPath(directory); // get current working directory, to have a full path, not store relative path.
            }
            string filenameonly = Path.GetFileName(expandedArg);
            string filenameOutput = Path.Combine(directory, filenameonly);
            if (!File.Exists(filenameOutput))
            {   // file not exists
                return "";
            }
            return filenameOutput;
        }


        /// <summary>
        /// Open an external file using OS Shell
        /// </summary>
        /// <param name="aFile"></param>
        public static void ShellOpen(string aFile)
        {
            String quotedFile = "\"" + aFile + "\"";
            using Process proc = new Process();
            // On Linux and macOS the opener program is started directly with the path as a single
            // argument, so no quoting is needed. On Windows UseShellExecute is switched to true so
            // the file opens in its associated program.
            proc.StartInfo.UseShellExecute = false; //strano, ma i tre parametri devono essere in questo ordine
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                proc.StartInfo.FileName = "xdg-open";
                proc.StartInfo.ArgumentList.Add(aFile);
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                proc.StartInfo.FileName = "open";
                proc.StartInfo.ArgumentList.Add(aFile);
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(aFile);
                proc.StartInfo.FileName = quotedFile;
                proc.StartInfo.Verb = "OPEN";
            }
            MyLog.Logger.Info("Starting " + proc.StartInfo.FileName);
            proc.Start();
        }

    }
}
