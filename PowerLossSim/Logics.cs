/*
 * Static helpers that pass a URL or a PDF path to Process.Start after a null check. They also look
 * up, under HKEY_CLASSES_ROOT, the open command registered for a file's extension.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Jp.Co.GalleRex.PowerLossSim
{
    public static class Logics
    {
        public static void OpenUrl(string url)
        {
            if (url == null) throw new ArgumentNullException("url");

            Process.Start(url);
        }

        public static void OpenPdfFile(string pdfFilePath)
        {
            if (pdfFilePath == null) throw new ArgumentNullException("pdfFilePath");

            Process.Start(pdfFilePath);
        }

        /// <summary>
        /// True when GetAssociatedExecutableFilePath finds a command; a null path throws, as it
        /// does there.
        /// </summary>
        public static bool IsAssociatedExechtableFile(string filePath)
        {
            return GetAssociatedExecutableFilePath(filePath) != null;
        }

        /// <summary>
        /// Takes two registry steps: the extension key's default value names a file type, and that
        /// type's shell\open\command default value is returned unchanged. The result may therefore
        /// be a full command line rather than a bare path. For example, "a.pdf" looks up ".pdf".
        /// Returns null when either key is absent.
        /// </summary>
        public static string GetAssociatedExecutableFilePath(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");

            string commandPath;

            var extension = Path.GetExtension(filePath);
            using (var extensionKey = Registry.ClassesRoot.OpenSubKey(extension))
            {
                if (extensionKey == null) return null;

                var associatedApplicationName = (string)extensionKey.GetValue(string.Empty);

                using (var commandKey = Registry.ClassesRoot.OpenSubKey(associatedApplicationName + @"\shell\open\command"))
                {
                    if (commandKey == null) return null;

                    commandPath = (string)commandKey.GetValue(string.Empty);
                }
            }

            return commandPath;
        }
    }
}
