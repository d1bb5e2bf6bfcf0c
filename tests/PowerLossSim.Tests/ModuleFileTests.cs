/*
 * Exercises the module data file layer from end to end. ModuleDataFileReader fills a
 * ModuleDataEntity from the sample XML, and ModuleDataFileWriter writes one back, which must
 * round-trip every base-info property and every curve collection. Broken files are made by loading
 * the sample into an XmlDocument, removing or rewriting nodes by XPath, saving to a temp file and
 * reading it; the reader must then return false. Encrypted input is built with the reader's own
 * private password, fetched by reflection, so ReadWithDecrypt can be checked against a matching
 * key, a wrong key and a plain file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Jp.Co.GalleRex.PowerLossSim.IO;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Jobs 1 to 4: reading, decrypting, writing and searching module data files.
    /// </summary>
    public class ModuleFileTests
    {
        [Fact]
        public void Read_GivesCatalogueWithCorrectedCurves()
        {
            var data = new ModuleDataEntity();

            // Read reports success as a bool and fills the entity it is given instead of returning
            // a new one.
            Assert.True(new ModuleDataFileReader().Read(TestData.SamplePath, data));

            Assert.Equal(new[] { "IGBT" }, data.Divisions.Select(item => item.Name));
            Assert.Equal(new[] { "Sample" }, data.Series.Select(item => item.Name));
            // Modules keep file order. MCHP and MCHN form a chopper pair: MCHP names MCHN through
            // its Lower element.
            Assert.Equal(new[] { "M1IN1", "M2IN1", "MCHP", "MCHN" }, data.Modules.Select(item => item.Name));
            var module = data.FindModule("MCHP");
            Assert.Equal(ModuleSegment.ChopperP, module.Segment);
            Assert.Equal("MCHN", module.LowerName);
            Assert.Equal(0.18m, module.BaseInfo.RthDiValue);
            Assert.Equal(4, module.BaseInfo.InterpolationDegree);
            // TryCorrect inserts a point at Ic 0: 90 % of the first Vce, 0 mJ, terminal slope.
            Assert.Equal(6, module.IcVceInfos.Count);
            // Here 0.81 is 0.9 × 0.9, so the first Vce in the file is 0.9. The count of 6 is the
            // file's five points plus the inserted one.
            Assert.Equal(0.81m, module.IcVceInfos[0].Value2);
            Assert.Equal(0m, module.IcEswOnInfos[0].Value2);
            Assert.Equal(0m, module.VccErrInfos[0].Value1);
            Assert.Equal(2m, module.VccErrInfos[0].Value2);
            Assert.Equal(4, module.RgErrInfos.Count);
        }

        [Fact]
        public void Write_ThenRead_GivesSameValues()
        {
            var source = TestData.ReadSample();
            var path = TestData.TempFile();
            try
            {
                // Writing, then reading into a fresh entity, checks that the writer emits
                // everything the reader validates. The temp file is deleted even when an assertion
                // fails.
                new ModuleDataFileWriter().Write(path, source);
                var copy = new ModuleDataEntity();
                Assert.True(new ModuleDataFileReader().Read(path, copy));

                Assert.Equal(source.Version, copy.Version);
                Assert.Equal(source.Copyright, copy.Copyright);
                Assert.Equal(source.DataSheetUrlEn, copy.DataSheetUrlEn);
                Assert.Equal(source.Modules.Count, copy.Modules.Count);
                for (var i = 0; i < source.Modules.Count; i++)
                {
                    var expected = source.Modules[i];
                    var actual = copy.Modules[i];
                    Assert.Equal(expected.Name, actual.Name);
                    Assert.Equal(expected.Segment, actual.Segment);
                    // Every public ModuleBaseInfo property except Owner is compared through
                    // reflection, so a property added later is covered without changing the test.
                    foreach (var property in typeof(ModuleBaseInfo).GetProperties().Where(item => item.Name != "Owner"))
                    {
                        Assert.Equal(property.GetValue(expected.BaseInfo), property.GetValue(actual.BaseInfo));
                    }
                    // Every DecimalValuePairCollection property of ModuleEntity is compared as a
                    // sequence of (Value1, Value2) tuples. Count, order and values must all match.
                    foreach (var property in typeof(ModuleEntity).GetProperties().Where(item => item.PropertyType == typeof(DecimalValuePairCollection)))
                    {
                        var expectedPairs = (DecimalValuePairCollection)property.GetValue(expected);
                        var actualPairs = (DecimalValuePairCollection)property.GetValue(actual);
                        Assert.Equal(expectedPairs.Select(item => Tuple.Create(item.Value1, item.Value2)), actualPairs.Select(item => Tuple.Create(item.Value1, item.Value2)));
                    }
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Write_NullPath_NamesFilePath()
        {
            // The exception must name filePath, so the writer has to check its path argument
            // itself.
            var error = Assert.Throws<ArgumentNullException>(() => new ModuleDataFileWriter().Write(null, new ModuleDataEntity()));
            Assert.Equal("filePath", error.ParamName);
        }

        /// <summary>
        /// Each case breaks the sample in one way: a null text removes every matched node, and
        /// other text replaces its content. The cases are a Version not of the
        /// Program_Version/Data_Version form, an ftp data-sheet URL, a missing Icp, a decimal
        /// written with a comma, a Vce curve cut to one point, a second module renamed to duplicate
        /// the first, segment values 0 and 99, the fourth module (MCHN) removed, and MCHP's Lower
        /// link removed.
        /// </summary>
        [Theory]
        [InlineData("/DataSheet/Version", "1.0")]
        [InlineData("/DataSheet/DataSheetUrlJa", "ftp://localhost/ja")]
        [InlineData("/DataSheet/Module[1]/Icp", null)]
        [InlineData("/DataSheet/Module[1]/RthTr", "0,1")]
        [InlineData("/DataSheet/Module[1]/IcVce[position() > 1]", null)]
        [InlineData("/DataSheet/Module[2]/Name", "M1IN1")]
        [InlineData("/DataSheet/Module[1]/Segment", "0")]
        [InlineData("/DataSheet/Module[1]/Segment", "99")]
        [InlineData("/DataSheet/Module[4]", null)]
        [InlineData("/DataSheet/Module[3]/Lower", null)]
        public void Read_BrokenFile_ReturnsFalse(string xPath, string text)
        {
            Assert.False(ReadChanged(xPath, text));
        }

        [Fact]
        public void Read_TrimsLowerName()
        {
            // Spaces around the Lower name are trimmed before it is matched, so " MCHN " still
            // links to the lower module.
            Assert.True(ReadChanged("/DataSheet/Module[3]/Lower", " MCHN "));
        }

        [Fact]
        public void ReadWithDecrypt_GivesSameCatalogue()
        {
            // The file is encrypted with the reader's own password, so this checks the
            // decrypt-and-parse path on its own.
            var path = Encrypt(GetReaderPassword());
            try
            {
                var data = new ModuleDataEntity();
                Assert.True(new ModuleDataFileReader().ReadWithDecrypt(path, data));
                Assert.Equal(new[] { "M1IN1", "M2IN1", "MCHP", "MCHN" }, data.Modules.Select(item => item.Name));
                // Decrypted content gets the same curve correction as a plain read: the first Vce
                // point is again the inserted 0.81.
                Assert.Equal(0.81m, data.FindModule("M1IN1").IcVceInfos[0].Value2);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadWithDecrypt_PlainOrOtherKey_ReturnsFalse()
        {
            var reader = new ModuleDataFileReader();
            // Plain XML is not valid ciphertext, and ReadWithDecrypt returns false instead of
            // reading the file as plain text.
            Assert.False(reader.ReadWithDecrypt(TestData.SamplePath, new ModuleDataEntity()));
            // One extra character changes the derived key, so decryption yields no readable
            // catalogue and the read returns false.
            var path = Encrypt(GetReaderPassword() + "x");
            try
            {
                Assert.False(reader.ReadWithDecrypt(path, new ModuleDataEntity()));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Find_LooksUpByName()
        {
            var data = TestData.ReadSample();

            // ProgramVersion and DataVersion are both parsed out of the single Version string.
            Assert.Equal("1.0", data.ProgramVersion);
            Assert.Equal("2026.1", data.DataVersion);
            Assert.Same(data.Divisions[0], data.FindDivision("IGBT"));
            Assert.Null(data.FindDivision("MOSFET"));
            // FindSeries needs the division name as well: a known series under an unknown division
            // gives null.
            Assert.Same(data.Series[0], data.FindSeries("IGBT", "Sample"));
            Assert.Null(data.FindSeries("MOSFET", "Sample"));
            Assert.Equal("M2IN1", data.FindModule("M2IN1").Name);
            Assert.Null(data.FindModule("M3"));
            // FindChopperLower follows the upper module's Lower name to the module object. A
            // module that is not a chopper upper gives null.
            Assert.Same(data.FindModule("MCHN"), data.FindChopperLower("MCHP"));
            Assert.Null(data.FindChopperLower("M2IN1"));
        }

        [Fact]
        public void Version_NotOfTheForm_GivesNullParts()
        {
            // A Version not of the Program_Version=…;Data_Version=… form gives null for both
            // parts. IsValidVersion still accepts that form when both parts are empty.
            var data = new ModuleDataEntity { Version = "1.0" };

            Assert.Null(data.ProgramVersion);
            Assert.Null(data.DataVersion);
            Assert.True(ModuleDataEntity.IsValidVersion("Program_Version=;Data_Version="));
            Assert.True(ModuleDataEntity.IsValidDataSheetUrl("https://localhost/"));
        }

        /// <summary>
        /// Reads the sample file with the element at xPath removed (text null) or given that text.
        /// </summary>
        private static bool ReadChanged(string xPath, string text)
        {
            var document = new XmlDocument();
            document.Load(TestData.SamplePath);
            // SelectNodes may match several nodes (position() > 1 does), and each match is removed
            // or rewritten.
            foreach (XmlNode node in document.SelectNodes(xPath))
            {
                if (text == null)
                {
                    node.ParentNode.RemoveChild(node);
                }
                else
                {
                    node.InnerText = text;
                }
            }
            // The change goes to a fresh temp file, so the shared sample stays intact for the
            // other tests.
            var path = TestData.TempFile();
            try
            {
                document.Save(path);
                return new ModuleDataFileReader().Read(path, new ModuleDataEntity());
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static string GetReaderPassword()
        {
            // GetPassword is private, so reflection calls it on a new reader. If the method is
            // renamed, these tests fail at run time, not at compile time.
            var method = typeof(ModuleDataFileReader).GetMethod("GetPassword", BindingFlags.NonPublic | BindingFlags.Instance);
            return (string)method.Invoke(new ModuleDataFileReader(), null);
        }

        /// <summary>
        /// Encrypts the sample file in the stand-in's format: salt, IV, AES-CBC ciphertext.
        /// </summary>
        private static string Encrypt(string password)
        {
            // The file is laid out as the 16-byte salt, then the 16-byte AES IV, then the
            // ciphertext. Random(1) makes the salt the same on every run. The key is 32 bytes from
            // PBKDF2 with 10000 iterations, so AES-256 is used.
            var salt = new byte[16];
            new Random(1).NextBytes(salt);
            byte[] cipher;
            byte[] iv;
            using (var key = new Rfc2898DeriveBytes(password, salt, 10000))
            using (var aes = Aes.Create())
            {
                aes.Key = key.GetBytes(32);
                // A fresh IV is generated on each call and stored in the file, so the reader takes
                // it from the data.
                aes.GenerateIV();
                iv = aes.IV;
                // The sample is re-encoded as UTF-8 and encrypted with the Aes defaults, CBC mode
                // and PKCS7 padding.
                var plain = Encoding.UTF8.GetBytes(File.ReadAllText(TestData.SamplePath));
                using (var encryptor = aes.CreateEncryptor())
                {
                    cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                }
            }
            var path = TestData.TempFile();
            File.WriteAllBytes(path, salt.Concat(iv).Concat(cipher).ToArray());
            return path;
        }
    }
}
