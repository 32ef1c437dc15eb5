/*
 * Central output and exit helpers. Every message goes to the console unless MyOptions.bSilent is
 * set, and always goes to the NLog logger, so silent runs still leave a full record. Errors go to
 * standard error with a prefix, the padded variants indent by seven spaces to line up under the
 * info bar, and the exit helpers end the process directly with code 0 or -1.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace MY
{
    public class MyConsole
    {

        /// <summary>
        /// Exit code -1 signals failure to calling scripts, and nothing after this call runs.
        /// </summary>
        public static void ExitAppWithErrorMsg(String anExitMsg)
        {
            WriteError(anExitMsg);
            Environment.Exit(-1);
        }
        public static void ExitAppWithMsg(String anExitMsg)
        {
            WriteLine(anExitMsg);
            Environment.Exit(0);
        }
        /// <summary>
        /// The shell open starts a separate process and does not wait for it, so the app exits
        /// while the opened file stays open in its viewer.
        /// </summary>
        public static void LaunchFileAndExitApp(String aFileName)
        {

            MyShell.ShellOpen(aFileName);
            Environment.Exit(0);

        }

        public static void ShowTitle()
        {   // mostra la soluzione corrente e l'applicativo
            // Falls back to 1.0.0 when no version can be read, the same default CheckUpdate uses.
            String version = Assembly.GetExecutingAssembly()?.GetName()?.Version?.ToString() ?? "1.0.0";
            String appname = Assembly.GetExecutingAssembly()?.GetName()?.Name ?? MyInit.cAppName;

            WriteLine("**************************************************************************************");
            WriteLine("*** " + appname + " - " + version);
            WriteLine(STRINGS.ConsoleCopyright);
            WriteLine("**************************************************************************************");
        }

        /// <summary>
        /// Writes with Console.WriteLine directly rather than through WriteLine, so help appears
        /// even in silent mode and is not logged.
        /// </summary>
        public static void ShowHelp()
        {
            Console.WriteLine(STRINGS.ConsoleHelp);
            Console.WriteLine(STRINGS.OptionsSilent + MyOptions.GetAutoSilentState());
            Console.WriteLine(STRINGS.OptionsCreateDir + MyOptions.GetCreateDirState());
            Console.WriteLine(STRINGS.ConsoleLanguage + System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName);
        }

        public static void WriteLine(String s)
        {
            if (!MyOptions.bSilent)
            {
                Console.WriteLine(s);
            }
            MyLog.Logger.Info(s);
        }

        public static void WriteError(String s)
        {
            if (!MyOptions.bSilent)
            {
                Console.Error.WriteLine(STRINGS.ConsoleError + s);
            }
            MyLog.Logger.Error(s);
        }

        /// <summary>
        /// Only the console copy is shortened, to the last 60 characters via Tail. The log receives
        /// the full text, including any exception trace.
        /// </summary>
        public static void WritePaddedError(String s)
        {
            if (!MyOptions.bSilent)
            {
                Console.Error.WriteLine("       " + STRINGS.ConsoleError + s.Tail(60));
            }
            MyLog.Logger.Error(s);
        }

        public static void WritePaddedLine(String s)
        {
            if (!MyOptions.bSilent)
            {
                Console.WriteLine("       " + s);
            }
            MyLog.Logger.Info(s);
        }

    }
}
