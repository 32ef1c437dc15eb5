/*
 * Finds an output file name that does not exist yet, so extracted attachments are written under a
 * new name instead of replacing existing files.
 */
using System;
using System.IO;

namespace MY
{
    public static class MyFile
    {
        /// <summary>
        /// Tries name_1 through name_10 in the same folder, then falls back to a GUID between the
        /// stem and the extension. For example, if both report.pdf and report_1.pdf exist, the
        /// result is report_2.pdf. The loop builds _10 when i reaches 10, and the condition i &lt;=
        /// 9 then stops it.
        /// </summary>
        public static String GetFirstFreeFilename(String filenameCompleto)
        {
            if (!File.Exists(filenameCompleto)) return filenameCompleto;
            int i = 0;
            string directory = Path.GetDirectoryName(filenameCompleto) ?? ".";
            String filenameSenzaEstensione = Path.GetFileNameWithoutExtension(filenameCompleto);
            String filenameEstensione = Path.GetExtension(filenameCompleto);
            String FileNameToTest;
            do
            {
                i++;
                FileNameToTest = Path.Combine(directory, filenameSenzaEstensione + "_" + i.ToString() + filenameEstensione);
            }
            while (i <= 9 && File.Exists(FileNameToTest));
            if (File.Exists(FileNameToTest))
            {
                FileNameToTest = Path.Combine(directory, filenameSenzaEstensione + "." + Guid.NewGuid().ToString() + filenameEstensione);
            }
            return FileNameToTest;
        }
    }
}
