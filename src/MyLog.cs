/*
 * Configures NLog in code to write every level from Debug to Fatal to one file in the user's
 * documents app folder. The file is archived by size and by day, and only a few archives are kept.
 */
using System;
using System.IO;
using NLog;


namespace MY
{
    public class MyLog
    {
        /// <summary>
        /// The same logger object keeps working after InitLog assigns a new configuration to
        /// LogManager.
        /// </summary>
        public static Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Holds a relative default until InitLog sets the full path. The --log switch checks this
        /// name, so InitLog must run before the switches are processed.
        /// </summary>
        public static string theLogFileName = "log.txt";

        public static void InitLog()
        {
            String appname = System.Reflection.Assembly.GetExecutingAssembly()?.GetName()?.Name ?? MyInit.cAppName;
            MyLog.theLogFileName = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create), appname), appname + "_log.txt");
            var config = new NLog.Config.LoggingConfiguration();
            // CreateDirs lets logging start before InitVars creates the app folder, which is why
            // Main can call InitLog first.
            var logfile = new NLog.Targets.FileTarget("logfile")
            {
                FileName = MyLog.theLogFileName,
                MaxArchiveFiles = 3,  // Keep only the most recent files
                ArchiveAboveSize = 99999, // Maximum file size (about 100KB)
                CreateDirs = true,
                KeepFileOpen = true,
                MaxArchiveDays = 3, // Keep archives for 3 days
                ArchiveEvery = NLog.Targets.FileArchivePeriod.Day // Archive every day

            };
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, logfile, "*");
            LogManager.Configuration = config;
        }
    }
}
