/*
 * Keeps two user settings, silent output and per-PDF folder creation, in a .NET configuration file
 * in the documents app folder. InitConfig writes a default file when none exists, points the
 * AppDomain at it and loads the flags. Other code reads the flags from the static fields. The
 * Get...State helpers read the settings back as ON/OFF text, and AddOrUpdateAppSettings saves the
 * changes made by switches.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace MY
{
    public class MyOptions
    {
        public static bool bSilent = false;  // con opzione silent tutte le finestre di console verranno inibite
        public static bool bCreateDir = true;
        public static String theConfigFileName = "";
        public static String cDocAppPath = "";

        public static void InitConfig()
        {   // Get config file setting from documents directory
            String appname = Assembly.GetExecutingAssembly()?.GetName()?.Name ?? MyInit.cAppName;
            cDocAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create), appname);
            theConfigFileName = Path.Combine(cDocAppPath, appname + ".dll.config");

            // The defaults written here, CreateDir on and Silent off, match the field initialisers
            // above.
            if (!File.Exists(theConfigFileName))
            {
                String ConfigXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                             "<configuration>\r\n" +
                             "    <appSettings>\r\n" +
                             "        <add key=\"CreateDir\" value=\"1\" />\r\n" +
                             "        <add key=\"Silent\" value=\"0\" />\r\n" +
                             "    </appSettings>\r\n" +
                             "</configuration>";
                // File.WriteAllText needs the folder to exist already, so InitVars must have
                // created it first.
                System.IO.File.WriteAllText(theConfigFileName, ConfigXml);
            }
            // Set before the two AppSettings reads below so that they read from this file.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", theConfigFileName);
            // Any value other than "1" reads as false; a missing CreateDir key reads as its default,
            // true, as GetCreateDirState shows it.
            MyOptions.bSilent = System.Configuration.ConfigurationManager.AppSettings.Get("Silent") == "1";
            MyOptions.bCreateDir = (System.Configuration.ConfigurationManager.AppSettings.Get("CreateDir") ?? "1") == "1";

        }

        public static String GetCreateDirState()
        {
            // A missing CreateDir key counts as ON here, matching the default. In
            // GetAutoSilentState a missing Silent key counts as OFF.
            if ((System.Configuration.ConfigurationManager.AppSettings?.Get("CreateDir") ?? "1") == "1")
            {
                return "ON";
            }
            return "OFF";
        }

        public static String GetAutoSilentState()
        {
            if ((System.Configuration.ConfigurationManager.AppSettings?.Get("Silent") ?? "0") == "1")
            {
                return "ON";
            }
            return "OFF";
        }

        public static void AddOrUpdateAppSettings(string key, string value)
        {
            try
            {
                // Opens the configuration of the running executable and saves only the modified
                // settings. RefreshSection then makes the next AppSettings read reload the
                // section. Only ConfigurationErrorsException is caught, so other exceptions reach
                // the caller.
                var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = configFile.AppSettings.Settings;
                if (settings[key] == null)
                {
                    settings.Add(key, value);
                }
                else
                {
                    settings[key].Value = value;
                }
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException ex)
            {
                MyConsole.WriteError(STRINGS.OptionsWriteError + ex.ToString());
            }
        }


    }
}
