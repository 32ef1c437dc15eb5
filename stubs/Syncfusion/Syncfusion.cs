/*
 * Stand-in for Syncfusion's PDF packages, which are paid and not served here. It holds only the
 * members that splitfolio calls, and hands the reading of the PDF on to the served package PdfPig.
 */
using System.Collections.Generic;
using System.IO;
using UglyToad.PdfPig;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>
        /// Keeps the key it is given; it neither checks nor makes one.
        /// </summary>
        private static string LicenseKey { get; set; }

        public static void RegisterLicense(string licenseKey)
        {
            LicenseKey = licenseKey;
        }
    }
}

namespace Syncfusion.Pdf.Interactive
{
    public class PdfAttachment
    {
        /// <summary>
        /// The attachment's file name as stored in the PDF.
        /// </summary>
        public string FileName { get; set; }
        public byte[] Data { get; set; }
    }
}

namespace Syncfusion.Pdf.Parsing
{
    using Syncfusion.Pdf.Interactive;

    public class PdfLoadedDocument
    {
        private readonly PdfDocument document;

        /// <summary>
        /// A stream that holds no PDF throws, as PdfPig does on it.
        /// </summary>
        public PdfLoadedDocument(Stream file)
        {
            document = PdfDocument.Open(file);
            if (document.Advanced.TryGetEmbeddedFiles(out var files))
            {
                foreach (var embedded in files)
                {
                    Attachments.Add(new PdfAttachment { FileName = embedded.FileSpecification, Data = embedded.Bytes.ToArray() });
                }
            }
        }

        public List<PdfAttachment> Attachments { get; } = new List<PdfAttachment>();

        public void Close()
        {
            document.Dispose();
        }
    }
}
