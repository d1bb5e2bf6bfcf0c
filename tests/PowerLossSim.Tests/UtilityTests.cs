/*
 * Checks the utility helpers. ConvertUtility is run under de-DE, where the comma is the decimal
 * separator, to show it keeps en-US parsing and formatting. MathUtility's digit flooring and
 * leading-digit position are checked, including NaN and infinity. XmlUtility's typed readers of
 * child elements are checked: they return false with a default out value instead of throwing on
 * bad text.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Xml;
using Jp.Co.GalleRex.PowerLossSim.Utility;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Job 17: numbers parsed and formatted the same whatever the current culture.
    /// </summary>
    public class UtilityTests
    {
        [Fact]
        public void ConvertUtility_UsesEnUsUnderAnotherCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // A parser that used the current culture would misread "1.5" under de-DE. The old
            // culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                decimal value;
                // TryParseAsDecimal accepts a leading minus and a dot. It refuses a comma, an
                // exponent and leading whitespace.
                Assert.True(ConvertUtility.TryParseAsDecimal("-1.5", out value));
                Assert.Equal(-1.5m, value);
                Assert.False(ConvertUtility.TryParseAsDecimal("1,5", out value));
                Assert.False(ConvertUtility.TryParseAsDecimal("1e3", out value));
                Assert.False(ConvertUtility.TryParseAsDecimal(" 1", out value));
                Assert.Equal(2.25, ConvertUtility.ParseAsDouble("2.25"));
                // The true flag makes ParseAsDecimal read a comma as the decimal point, so "1,5"
                // gives 1.5. ParseAsDouble has no such flag and throws FormatException on a comma.
                Assert.Equal(1.5m, ConvertUtility.ParseAsDecimal("1,5", true));
                int number;
                Assert.False(ConvertUtility.TryParseAsInt32("1.0", out number));
                Assert.Equal(-12, ConvertUtility.ParseAsInt32("-12"));
                Assert.Throws<FormatException>(() => ConvertUtility.ParseAsDouble("1,5"));

                Assert.Equal("1.5", ConvertUtility.ToString(1.5m));
                Assert.Equal("0.25", ConvertUtility.ToString(0.25));
                Assert.Equal("7", ConvertUtility.ToString(7));
                // Null formats as an empty string, here and in Int32ToString.
                Assert.Equal(string.Empty, ConvertUtility.ToString(null));
                // The true flag writes a comma as the separator, mirroring ParseAsDecimal.
                Assert.Equal("1,5", ConvertUtility.DecimalToString(1.5m, true));
                Assert.Equal("2.50", ConvertUtility.DoubleToString(2.5, "0.00"));
                Assert.Equal(string.Empty, ConvertUtility.Int32ToString((int?)null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MathUtility_FloorsToDigitAndFindsDigitPosition()
        {
            // Floor rounds toward negative infinity at the given decimal digit: -1.234 at one
            // digit gives -1.3, not -1.2. A negative digit count works to the left of the point,
            // so 1234 at -2 gives 1200. 0.29 at two digits stays 0.29.
            Assert.Equal(3.14, MathUtility.Floor(3.14159, 2), 10);
            Assert.Equal(0.29, MathUtility.Floor(0.29, 2), 10);
            Assert.Equal(-1.3, MathUtility.Floor(-1.234, 1), 10);
            Assert.Equal(1200, MathUtility.Floor(1234.0, -2), 10);
            Assert.Equal(3.14m, MathUtility.Floor(3.14159m, 2));
            Assert.Equal(-1.3m, MathUtility.Floor(-1.234m, 1));
            // NaN and infinity are returned unchanged.
            Assert.True(double.IsNaN(MathUtility.Floor(double.NaN, 2)));
            Assert.Equal(double.NegativeInfinity, MathUtility.Floor(double.NegativeInfinity, 2));

            // For magnitudes of 1 and above the result is the count of integer digits, and the
            // sign is ignored (123 and -123 both give 3). For fractions it is the negative place
            // of the first nonzero digit, so 0.05 gives -2. Zero and infinity give 0.
            Assert.Equal(3, MathUtility.GetMaxDigitPosition(123));
            Assert.Equal(3, MathUtility.GetMaxDigitPosition(-123));
            Assert.Equal(1, MathUtility.GetMaxDigitPosition(1));
            Assert.Equal(-2, MathUtility.GetMaxDigitPosition(0.05));
            Assert.Equal(0, MathUtility.GetMaxDigitPosition(0));
            Assert.Equal(0, MathUtility.GetMaxDigitPosition(double.PositiveInfinity));
        }

        [Fact]
        public void XmlUtility_ReadsTypedElements()
        {
            var document = new XmlDocument();
            document.LoadXml("<M><Name>A</Name><D>1.5</D><I>12</I><S>20</S><U>5</U><T>Two</T></M>");
            var root = document.DocumentElement;
            string text;
            decimal decimalValue;
            int intValue;

            Assert.True(XmlUtility.TryGetElementTextAsString(root, "Name", out text));
            Assert.Equal("A", text);
            // A missing element gives false, with text set to null.
            Assert.False(XmlUtility.TryGetElementTextAsString(root, "Missing", out text));
            Assert.Null(text);
            Assert.True(XmlUtility.TryGetElementTextAsDecimal(root, "D", out decimalValue));
            Assert.Equal(1.5m, decimalValue);
            // "1.5" is not an integer, so the Int32 reader returns false.
            Assert.False(XmlUtility.TryGetElementTextAsInt32(root, "D", out intValue));
            Assert.True(XmlUtility.TryGetElementTextAsInt32(root, "I", out intValue));
            Assert.Equal(12, intValue);
            // The enum reader takes numeric text and requires a defined member. "20" gives
            // TwoInOne, "5" fails with 0 in the out value, and the word "Two" fails as well.
            Assert.True(XmlUtility.TryGetElementTextAsEnum<ModuleSegment>(root, "S", out intValue));
            Assert.Equal((int)ModuleSegment.TwoInOne, intValue);
            Assert.False(XmlUtility.TryGetElementTextAsEnum<ModuleSegment>(root, "U", out intValue));
            Assert.Equal(0, intValue);
            Assert.False(XmlUtility.TryGetElementTextAsEnum<ModuleSegment>(root, "T", out intValue));
            // Only a null element throws; a missing child name just returns false.
            Assert.Throws<ArgumentNullException>(() => XmlUtility.TryGetElementTextAsString(null, "Name", out text));
        }
    }
}
