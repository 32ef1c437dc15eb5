/*
 * Keeps every console text of the tool in a public static string field, which other code reads at
 * the moment it prints. The fields hold English text when the class is first used, and a single
 * call to SetLangIta overwrites each of them with Italian text. Text that a caller copied or
 * composed before that call keeps its English wording, so the switch has to happen before any
 * message is built.
 */
using System.Reflection;

namespace MY
{
    /// <summary>
    /// The class has no static constructor, so the field initializers below run before the first
    /// use of any field, and all state lives in these shared fields rather than in instances.
    /// </summary>
    public static class STRINGS
    {
        public static string ConsoleCopyright = "*** Copyright (c) 2023-4 Jane Doe - See license on apps.example\n" +
                                                "*** Free for personal use, needs a license for the comercial use.";

        /// <summary>
        /// The program name in the syntax line is the name of the assembly that contains this
        /// class, read once while the field is initialized. The other interpolated pieces have no
        /// holes and act as plain literals. The text ends on the options heading with no trailing
        /// newline, so whatever is written next continues that line.
        /// </summary>
        public static string ConsoleHelp = $"*** Syntax:\n" +
                                           $"{Assembly.GetExecutingAssembly().GetName().Name}" + "" +
                                           $" [SWITCHES]" + 
                                           $"\t<a .PDF file> <a second .PDF file> etc.\n" +                                     
                                           $"<a file> etc.\t\tone or more .PDF filenames, separated by spaces, to sign.\n" +
                                           $"\t\t\tThe list can contain wildcards as * or ? and relative paths.\n" +
                                           $"-l      |--license\tOpen file LICENSE.txt containing the license agreement.\n" +
                                           $"-r      |--readme\tOpen file README.html containing a short guide on use and installation.\n" +
                                           $"--log\t\t\tOpen log file (stored in user's documents folder).\n" +
                                           $"-oo     |--openopt\tOpen the config file for manual modification (only for advanced users).\n" +
                                           $"*** PERMANENT OPTIONS switches (once setted, remain saved):\n" +
                                           $"-s      |--silent\tDo not write any output\n" +
                                           $"-v      |--verbose\tWrite complete output.\n" +
                                           $"-cd     |--createdir\tCreate a directory for splitted .PDF.\n" +
                                           $"-nd     |--nodir\tDON\'T create a directory for splitted .PDF.\n" +
                                           $"*** CURRENT OPTIONS are:";

        public static string ConsoleLanguage = "Current language: ";
        public static string ConsoleError = "! Error ";
        /// <summary>
        /// Most texts from here on end in a colon and a space, or just a space, because they are
        /// prefixes that the caller completes with a path, count, value or version. For example,
        /// MainProcessedXFIles followed by 3 prints "Processed files are n. 3".
        /// </summary>
        public static string Main_BLOCKINGERRORCREATINGDIRECTORY = "Unable to start program, cause unable to create the main dir: ";
        public static string MainNoArguments = "No arguments or file to process. Use --help or -h to get help";
        public static string MainProcessingAFile = "Processing file ";
        /// <summary>
        /// The caller appends the limit that was exceeded after the colon.
        /// </summary>
        public static string MainWarningTooManyFilesOpened = "! WARNING: Exceeded the limit of files to open: ";
        public static string MainProcessedXFIles = "Processed files are n. ";
        public static string MainConvertedIn = "converted in ";
        public static string OptionsWriteError = "writing app settings";
        public static string OptionsValueError = "the options is out of range ";
        /// <summary>
        /// OptionsSilent and OptionsCreateDir end in an arrow so that the option's current value
        /// can be appended to the same line.
        /// </summary>
        public static string OptionsSilent = "Auto silent => ";
        public static string OptionsCreateDir = "Create dir => ";
        public static string FileNotExists = "The file nox exists: ";
        public static string FileGenericError = "The file is corrupted, not accessible or of wrong format: ";
        public static string FileWrong = "The file has wrong format: ";
        public static string ConversionError = "during conversion: ";
        public static string Loading = "Loading...";
        public static string Extracting = "Extracting...";
        public static string Closing = "Closing...";
        /// <summary>
        /// UpdateFound and UpdateNotFound both expect a version string after them; the "&gt;=" in
        /// the second means the running copy is at least that version.
        /// </summary>
        public static string UpdateFound = "Found on the site an update to version ";
        public static string UpdateNotFound = "The app is yet updated at version >=";
        public static string UpdateError = "updating from site ";

        /// <summary>
        /// Overwrites every field in place with its Italian text. The class has no method that
        /// brings back English, so the switch lasts until the process ends. A second call only
        /// assigns the same values again.
        /// </summary>
        public static void SetLangIta()
        {
            ConsoleCopyright = "*** Copyright (c) 2023-4 Jane Doe - Vedere la licenza su apps.example\n" +
                               "*** Gratis per uso personale, per l\'uso professionale/commerciale occorre una licenza.";

            // The help text is built again here with its own assembly-name lookup, because the
            // English field already has the name baked in and its wording cannot be reused. The
            // switch names stay the same as in English; only the descriptions change.
            ConsoleHelp = "*** Sintassi:\n" + 
                          $"{Assembly.GetExecutingAssembly().GetName().Name}" +
                          $" [OPZIONI]" + 
                          $"\t<un file .PDF> <un secondo file .PDF>" +
                          $" etc.\n" +                          
                          $"<un file> etc.\t\tuno o più nomi di file, separati da spazi, da firmare in PADES.\n" +
                          $"\t\t\tLa lista può contenere caratteri jolly come * o ? e percorsi relativi.\n" +                                                  
                          $"-l      |--license\tApre il file LICENSE.txt contenente l\'accordo di licenza.\n" +
                          $"-r      |--readme\tApri il file README.html contenente una breve guida su uso e installazione.\n" +
                          $"--log\t\t\tApre il file di log (salvato nella cartella documenti dell\'utente).\n" +
                          $"-oo     |--openopt\tApre il file di configurazione per la modifica manuale (solo per utenti pro).\n" +
                          $"*** Opzioni PERMANENTI (una volta impostate, rimangono salvate):\n" +
                          $"-s      |--silent\tNon restituisce nessun output.\n" +
                          $"-v      |--verbose\tRestituisce un output completo.\n" +
                          $"-cd     |--createdir\tCrea una cartella dove inserire i file .PDF separati.\n" +
                          $"-nd     |--nodir\tNON crea una cartella dove inserire i file .PDF separati.\n" +
                          $"*** Le OPZIONI CORRENTI sono:";
            // Each field is assigned one by one, so a field left out here would keep its English
            // value. The assignments that follow cover every field declared above.
            ConsoleLanguage = "Linguaggio corrente: ";
            ConsoleError = "! Errore ";
            Main_BLOCKINGERRORCREATINGDIRECTORY = "Impossibile avviare il programma perché è impossibile creare la directory principale: ";
            MainNoArguments = "Nessun argomento o file da esaminare. Scrivere--help or -h per avere aiuto.";
            MainProcessingAFile = "Esamino il file ";
            MainWarningTooManyFilesOpened = "! ATTENZIONE: superato il limite di file da aprire: ";
            MainProcessedXFIles = "I files elaborati sono n. ";
            MainConvertedIn = " convertito in ";
            OptionsWriteError = "scrivendo le opzioni dell\'applicazione";
            OptionsValueError = "l\'opzione è fuori dalla range previsto ";
            OptionsSilent = "Modalità silenziosa => ";
            OptionsCreateDir = "Creat cartella => ";
            FileNotExists = "Il file non esiste: ";
            FileGenericError = "Il file è corrotto, non accessibile o di formato errato: ";
            FileWrong = "Il file ha un formato errato: ";
            ConversionError = "durante la conversione: ";
            Loading = "Loading...";
            Extracting = "Extracting...";
            Closing = "Closing...";
            UpdateFound = "Trovato sul sito un aggiornamento alla versione";
            UpdateNotFound = "Il programma è già aggiornato alla versione >=";
            UpdateError = "nell\'update dal sito ";
        }
    }
}
