/*
 * Checks how Logics finds the program tied to a file extension through the registry's classes
 * root. The first test writes the extension key naming a class id, checks the lookup, then writes
 * that class id's open command and checks again, deleting both keys at the end. The second test
 * covers an unregistered extension, and null arguments to the lookup and to the URL and PDF
 * openers.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Job 15: the viewer of a file found through the registry (Mono's registry store here).
    /// </summary>
    public class LogicsTests
    {
        /// <summary>
        /// Both keys are created and removed by the first test itself, so nothing outside the test
        /// needs to be registered beforehand.
        /// </summary>
        private const string Extension = ".plstest";

        private const string ProgId = "PowerLossSim.TestFile";

        [Fact]
        public void GetAssociatedExecutableFilePath_ReadsOpenCommandOfExtension()
        {
            try
            {
                using (var key = Registry.ClassesRoot.CreateSubKey(Extension))
                {
                    key.SetValue(string.Empty, ProgId);
                }

                // With only the extension key present there is no open command to follow, so the
                // lookup gives null and the file counts as not associated.
                Assert.Null(Logics.GetAssociatedExecutableFilePath("sheet" + Extension));
                Assert.False(Logics.IsAssociatedExechtableFile("sheet" + Extension));

                using (var key = Registry.ClassesRoot.CreateSubKey(ProgId + @"\shell\open\command"))
                {
                    key.SetValue(string.Empty, "/usr/bin/viewer \"%1\"");
                }

                // The command string comes back unchanged, quotes and %1 placeholder included.
                // Only the extension matters, so a full path gives the same answer as a bare name.
                Assert.Equal("/usr/bin/viewer \"%1\"", Logics.GetAssociatedExecutableFilePath("/tmp/sheet" + Extension));
                Assert.True(Logics.IsAssociatedExechtableFile("sheet" + Extension));
            }
            finally
            {
                // Passing false lets deletion pass quietly when a key was never created, so a
                // failure during setup is not hidden by a second error here.
                Registry.ClassesRoot.DeleteSubKeyTree(Extension, false);
                Registry.ClassesRoot.DeleteSubKeyTree(ProgId, false);
            }
        }

        [Fact]
        public void GetAssociatedExecutableFilePath_UnknownExtensionOrNull()
        {
            // An extension with no key gives null rather than an exception; among these calls only
            // null arguments throw.
            Assert.Null(Logics.GetAssociatedExecutableFilePath("sheet.plsunknown"));
            Assert.False(Logics.IsAssociatedExechtableFile("sheet.plsunknown"));
            Assert.Throws<ArgumentNullException>(() => Logics.GetAssociatedExecutableFilePath(null));
            Assert.Throws<ArgumentNullException>(() => Logics.OpenUrl(null));
            Assert.Throws<ArgumentNullException>(() => Logics.OpenPdfFile(null));
        }
    }
}
