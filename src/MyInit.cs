/*
 * Holds application-wide names and paths and sets up the per-user documents folder. The static
 * initialisers set bare file names and the manifest resource names built from the assembly name.
 * InitVars then turns the file names into full paths under Documents/<app name> and creates that
 * folder. InitEmbeddedFiles copies the embedded readme and licence resources there the first time,
 * so the switches can open them. InitLanguage switches the STRINGS texts to Italian on an Italian
 * system.
 */
using System;
using System.IO;
using System.Reflection;

namespace MY
{
    public class MyInit
    {
        // info and constants data  
        public static String cAppName = Assembly.GetExecutingAssembly()?.GetName()?.Name ?? "splitfolio";
        public static String cDocAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), cAppName);
        public static String appresprefix = cAppName;
        public static String readmehtm_FILE = "README.html";
        public static String readmehtm_RES = appresprefix + "." + readmehtm_FILE;
        public static String leggimihtm_FILE = "LEGGIMI.html";
        public static String leggimihtm_RES = appresprefix + "." + leggimihtm_FILE;
        public static String licenza_FILE = "licenza.txt";
        public static String licenza_RES = appresprefix + "." + licenza_FILE;
        public static String license_FILE = "license.txt";
        public static String license_RES = appresprefix + "." + license_FILE;
        /// <summary>
        /// Start all variable needed for Application
        /// </summary>

        public static void InitVars()
        {
            // Must run before InitEmbeddedFiles and before the switch handling, both of which use
            // the full paths set at the end of this method.
            cAppName = Assembly.GetExecutingAssembly()?.GetName()?.Name ?? cAppName;
            // inizializzazione campi costanti            
            cDocAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create), cAppName);
            // Verifica l'esistenza della cartella prima di ogni operazione
            try
            {
                if (!Directory.Exists(cDocAppPath))
                {
                    Directory.CreateDirectory(cDocAppPath);
                }
            }
            catch (Exception ex)
            {
                MyConsole.WriteError(STRINGS.Main_BLOCKINGERRORCREATINGDIRECTORY + cDocAppPath + Environment.NewLine + ex.ToString());
                // Waits for Enter so the message can be read, then ends the run as the message says.
                Console.ReadLine();
                Environment.Exit(-1);
            }

            readmehtm_FILE = Path.Combine(cDocAppPath, "README.html");
            leggimihtm_FILE = Path.Combine(cDocAppPath, "LEGGIMI.html");
            licenza_FILE = Path.Combine(cDocAppPath, "licenza.txt");
            license_FILE = Path.Combine(cDocAppPath, "license.txt");
        }

        /// <summary>
        /// Switch the application to a different language
        /// </summary>
        public static void InitLanguage()
        {
            if (System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName == "it")
            {
                STRINGS.SetLangIta();
            }
        }



        /// <summary>
        /// Returns true when the file already exists or was copied, and false only when copying
        /// threw. A missing resource is logged and the method still reaches the final return true.
        /// </summary>
        public static bool CopyResourceStreamToFileIfNeeded(String sDestFile, String sResourceName)
        {
            if (!File.Exists(sDestFile))
            {
                try
                {
                    var assembly = Assembly.GetExecutingAssembly();
                    using var resourceStream = assembly.GetManifestResourceStream(sResourceName);
                    if (resourceStream != null)
                    {
                        using (var fileStream = File.Create(sDestFile))
                        {
                            resourceStream.CopyTo(fileStream);
                            MyLog.Logger.Info("OK copy " + sDestFile);
                            return true;
                        }
                    }
                    else
                    {
                        MyLog.Logger.Error(STRINGS.FileGenericError + sDestFile);
                    }
                }
                catch (Exception ex)
                {

                    MyLog.Logger.Error(STRINGS.FileGenericError + sDestFile + Environment.NewLine + ex.ToString());
                    return false;
                }
            }

            return true;
        }

        public static bool InitEmbeddedFiles()
        {
            // The non-short-circuit | runs all four copies even if an earlier one returns false.
            // The result is true if any of the calls returned true.
            return CopyResourceStreamToFileIfNeeded(readmehtm_FILE, readmehtm_RES)
                                     | CopyResourceStreamToFileIfNeeded(leggimihtm_FILE, leggimihtm_RES)
                                     | CopyResourceStreamToFileIfNeeded(license_FILE, license_RES)
                                     | CopyResourceStreamToFileIfNeeded(licenza_FILE, licenza_RES);
        }

    }
}
