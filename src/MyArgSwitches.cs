/*
 * Reads command-line switches before any file is processed. Each argument is lower-cased and
 * compared against a fixed set of switch spellings. The help, log, licence, readme and
 * open-options switches end the process, either after printing text or after handing a file to the
 * OS shell through MyConsole. The silent/verbose and createdir/nodir switches instead change the
 * flags on MyOptions and save them to the settings file, so later runs start with the same values.
 * Arguments that match no switch are skipped here and left for the file-expansion step in Main,
 * which receives the same array.
 */
using MY;
using System;
using System.Globalization;
using System.IO;

namespace MY
{
    public static class MyArgSwitches
    {
        /// <summary>
        /// Must run after MyInit.InitVars and MyOptions.InitConfig, because the file paths it
        /// checks and the settings file it writes are set up there. The loop stops at the first
        /// switch that exits the process, so arguments after it are never examined.
        /// </summary>
        public static void ProcessSwitches(String[] args)
        {

            foreach (var arg in args)
            {
                // Lower-casing makes matching case-insensitive, so -H and --HELP are also
                // accepted.
                String lowerArg = arg.ToLower();
              
                if (lowerArg.Equals("--help") || lowerArg.Equals("-h"))
                {   
                    MyConsole.ShowHelp();
                    // Writes an empty line and exits with code 0, so help never runs together with
                    // file processing.
                    MyConsole.ExitAppWithMsg("");
                }
                else if (lowerArg.Equals("--log"))
                {
                    // uno alla volta non si aprono piu programmi
                    // cerco il log
                    if (File.Exists(MyLog.theLogFileName))
                    {
                        MyConsole.LaunchFileAndExitApp(MyLog.theLogFileName);
                    }
                    else
                    {
                        MyConsole.ExitAppWithErrorMsg(STRINGS.FileNotExists + MyLog.theLogFileName);
                    }
                }
                else if (lowerArg.Equals("--license") || lowerArg.Equals("-l"))
                {
                    // uno alla volta non si aprono piu programmi
                    String fileToCheck = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "it" ? MyInit.licenza_FILE : MyInit.license_FILE;
                    // The Italian file is chosen when the installed UI language is Italian, and
                    // any other language gets the English one. The paths are the full ones in the
                    // documents app folder, set by InitVars.
                    if (File.Exists(fileToCheck))
                    {
                        MyConsole.LaunchFileAndExitApp(fileToCheck);
                    }
                    else
                    {
                        MyConsole.ExitAppWithErrorMsg(STRINGS.FileNotExists + fileToCheck);
                    }
                }
                else if (lowerArg.Equals("--readme") || lowerArg.Equals("-r"))
                {
                    // uno alla volta non si aprono piu programmi
                    String fileToCheck = CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "it" ? MyInit.leggimihtm_FILE : MyInit.readmehtm_FILE;
                    if (File.Exists(fileToCheck))
                    {
                        MyConsole.LaunchFileAndExitApp(fileToCheck);
                    }
                    else
                    {
                        MyConsole.ExitAppWithErrorMsg(STRINGS.FileNotExists + fileToCheck);
                    }
                }
                else if (lowerArg.StartsWith("--openopt") || lowerArg.Equals("-oo"))
                {
                    // uno alla volta non si aprono piu programmi
                    // cerco il file delle opzioni sul disco
                    if (File.Exists(MyOptions.theConfigFileName))
                    {
                        // Reached for any argument that begins with --openopt, for example
                        // --openoptions, or that equals -oo. The file opened is the one InitConfig
                        // created in the documents app folder.
                        MyConsole.LaunchFileAndExitApp(MyOptions.theConfigFileName);
                    }
                    else
                    {
                        MyConsole.ExitAppWithErrorMsg(STRINGS.FileNotExists + MyOptions.theConfigFileName);
                    }
                }
                else if (lowerArg.Equals("--silent") || lowerArg.Equals("-s"))
                {
                    // Setting bSilent first means the confirmation line below goes only to the
                    // log. The value written to the settings file makes the choice stick for later
                    // runs.
                    MyOptions.bSilent = true;
                    MyOptions.AddOrUpdateAppSettings("Silent", "1");
                    // The state printed is read back from the configuration settings, not from
                    // bSilent.
                    MyConsole.WriteLine("Auto silent => " + MyOptions.GetAutoSilentState());
                }
                else if (lowerArg.Equals("--verbose") || lowerArg.Equals("-v"))
                {
                    MyOptions.bSilent = false;
                    MyOptions.AddOrUpdateAppSettings("Silent", "0");
                    MyConsole.WriteLine("Auto silent => " + MyOptions.GetAutoSilentState());
                }

                else if (lowerArg.Equals("--createdir") || lowerArg.Equals("-cd"))
                {
                    // Main reads bCreateDir when it builds each PDFsplitter, so the change applies
                    // to the files on this same command line as well as to later runs.
                    MyOptions.bCreateDir = true;
                    MyOptions.AddOrUpdateAppSettings("CreateDir", "1");
                    MyConsole.WriteLine(STRINGS.OptionsCreateDir + MyOptions.GetCreateDirState());

                }
                else if (lowerArg.Equals("--nodir") || lowerArg.Equals("-nd"))
                {
                    // With directory creation off, attachments are written beside the PDF itself.
                    MyOptions.bCreateDir = false;
                    MyOptions.AddOrUpdateAppSettings("CreateDir", "0");
                    MyConsole.WriteLine(STRINGS.OptionsCreateDir + MyOptions.GetCreateDirState());
                }
            }


        }

    }
}
