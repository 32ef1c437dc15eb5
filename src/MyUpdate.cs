/*
 * Checks a web location for the latest published version and compares it with the running assembly
 * version. Main runs the check once at every start. Any error while fetching, or a page that holds
 * no version, is reported and mapped to 0.0.0, which ends the check. When a newer version exists a
 * message is printed, and on roughly one start in ten the product site is opened in the browser.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace MY
{
    public class MyUpdate
    {
        public static String APPNAME = "splitfolio";
        public static String SITEAPP = "http://apps.vendor.example/" + APPNAME + ".latest";
        public static String SITEURL = "http://apps.vendor.example";

        /// <summary>
        /// True when the current millisecond ends in 8, which happens on about one call in ten. It
        /// depends on the clock, not on a random generator.
        /// </summary>
        private static bool Chance_10_Percent()
        {
            return (System.DateTime.Now.Millisecond % 10 == 8);
        }

        public static void CheckUpdate()
        {
            String SiteVersion = MyUpdate.GetSiteVersion(SITEAPP);
            String AppVersion = Assembly.GetExecutingAssembly()?.GetName()?.Version?.ToString() ?? "1.0.0";
            // 0.0.0 is the failure value from GetSiteVersion, so no comparison is attempted.
            if (SiteVersion == "0.0.0")
            {
                return;
            }

            if (MyUpdate.FoundNewVersion(SiteVersion, AppVersion))
            {
                MyConsole.WriteLine(STRINGS.UpdateFound + ": " + SiteVersion);
                if (Chance_10_Percent())
                {
                    MyShell.ShellOpen(SITEURL);
                    return;
                }
            }
            else
                MyConsole.WriteLine(STRINGS.UpdateNotFound + ": " + SiteVersion);

        }

        public static bool FoundNewVersion(String SiteVersion, String AppVersion)
        {
            Version siteVersion = new Version(SiteVersion);
            Version appVersion = new Version(AppVersion);

            // Comparazione delle versioni
            if (appVersion.CompareTo(siteVersion) == -1) // significa che appVersion < siteVersion
            {// nuovo aggiornamento
                return true;
            }
            else
            {   // nessun aggiornamento
                return false;
            }
        }

        public static String GetSiteVersion(string aURL)
        {
            // recupera le info sul sito per gli update, ritorna la versione disponibile
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(aURL);
                // The timeout is 1000 milliseconds, so a slow server delays startup only briefly.
                request.Timeout = 1000; // Timeout breve per evitare blocchi prolungati
                var httpResponse = (HttpWebResponse)request.GetResponse();
                using var streamReader = new StreamReader(httpResponse.GetResponseStream());
                // The whole response body is used as the version string, with no trimming.
                String Version = streamReader.ReadToEnd();
                // A body that is no version throws here, so it is reported like any other error.
                System.Version.Parse(Version);
                return Version;
            }
            catch (Exception ex)
            {
                MyConsole.WriteError(STRINGS.UpdateError + aURL + " - " + ex.ToString().HeadAndTail(50));
                MyLog.Logger.Error(ex);
                return "0.0.0";
            }
        }

    }
}
