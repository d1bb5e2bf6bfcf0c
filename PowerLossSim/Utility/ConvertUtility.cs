/*
 * Parses and formats double, decimal and int under one fixed set of rules. It uses the en-US
 * culture unless the caller asks for the current culture, and number styles that allow only a
 * leading sign plus, for the non-integer types, a decimal point. Each type has a Parse that
 * throws, a TryParse that returns false, and ToString overloads that all lead into one full
 * overload, with nullable inputs turning null into an empty string. GetCultureInfo is the single
 * place that picks the culture.
 */
namespace Jp.Co.GalleRex.PowerLossSim.Utility
{
    public static class ConvertUtility
    {
        /// <summary>
        /// A fixed culture keeps "." as the decimal separator whatever the regional settings; "1.5"
        /// parses as 1.5 even where the local separator is ",".
        /// </summary>
        public static readonly System.Globalization.CultureInfo DefaultNumberFormatCulture = new System.Globalization.CultureInfo("en-US");
        /// <summary>
        /// Only a leading sign and a decimal point are allowed. Whitespace, thousands separators,
        /// exponents and currency symbols all fail, so " 1", "1,000" and "1e3" are rejected.
        /// </summary>
        public static readonly System.Globalization.NumberStyles DefaultDecimalNumberStyles = System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint;
        /// <summary>
        /// Integers allow only the sign, so "3.0" fails even though it is a whole number.
        /// </summary>
        public static readonly System.Globalization.NumberStyles DefaultIntegerNumberStyles = System.Globalization.NumberStyles.AllowLeadingSign;

        #region [double]

        public static double ParseAsDouble(string value)
        {
            return ParseAsDouble(value, false);
        }

        public static double ParseAsDouble(string value, bool useCurrentCulture)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            return double.Parse(value, DefaultDecimalNumberStyles, culture);
        }

        public static bool TryParseAsDouble(string value, out double result)
        {
            return TryParseAsDouble(value, false, out result);
        }

        public static bool TryParseAsDouble(string value, bool useCurrentCulture, out double result)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            // Returns false, with result 0, for null, empty or unparsable text instead of
            // throwing.
            return double.TryParse(value, DefaultDecimalNumberStyles, culture, out result);
        }

        public static string DoubleToString(double? value)
        {
            return DoubleToString(value, null, false);
        }

        public static string DoubleToString(double? value, string format)
        {
            return DoubleToString(value, format, false);
        }

        public static string DoubleToString(double? value, bool useCurrentCulture)
        {
            return DoubleToString(value, null, useCurrentCulture);
        }

        public static string DoubleToString(double? value, string format, bool useCurrentCulture)
        {
            // Null becomes an empty string, so a missing value shows as a blank rather than "0".
            if (!value.HasValue) return string.Empty;

            return DoubleToString(value.Value, format, useCurrentCulture);
        }

        public static string DoubleToString(double value)
        {
            return DoubleToString(value, null, false);
        }

        public static string DoubleToString(double value, string format)
        {
            return DoubleToString(value, format, false);
        }

        public static string DoubleToString(double value, bool useCurrentCulture)
        {
            return DoubleToString(value, null, useCurrentCulture);
        }

        public static string DoubleToString(double value, string format, bool useCurrentCulture)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            // A null format means general formatting; for example, 2.5 gives "2.5" under en-US.
            return value.ToString(format, culture);
        }

        #endregion

        #region [decimal]

        public static decimal ParseAsDecimal(string value)
        {
            return ParseAsDecimal(value, false);
        }

        public static decimal ParseAsDecimal(string value, bool useCurrentCulture)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            // Throws FormatException when the text breaks the allowed styles, OverflowException
            // beyond decimal's range, and ArgumentNullException on null.
            return decimal.Parse(value, DefaultDecimalNumberStyles, culture);
        }

        public static bool TryParseAsDecimal(string value, out decimal result)
        {
            return TryParseAsDecimal(value, false, out result);
        }

        public static bool TryParseAsDecimal(string value, bool useCurrentCulture, out decimal result)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            // For example, "-0.25" succeeds with -0.25, while "." and "-" fail because they
            // contain no digits.
            return decimal.TryParse(value, DefaultDecimalNumberStyles, culture, out result);
        }

        public static string DecimalToString(decimal? value)
        {
            return DecimalToString(value, null, false);
        }

        public static string DecimalToString(decimal? value, string format)
        {
            return DecimalToString(value, format, false);
        }

        public static string DecimalToString(decimal? value, bool useCurrentCulture)
        {
            return DecimalToString(value, null, useCurrentCulture);
        }

        public static string DecimalToString(decimal? value, string format, bool useCurrentCulture)
        {
            if (!value.HasValue) return string.Empty;

            return DecimalToString(value.Value, format, useCurrentCulture);
        }

        public static string DecimalToString(decimal value)
        {
            return DecimalToString(value, null, false);
        }

        public static string DecimalToString(decimal value, string format)
        {
            return DecimalToString(value, format, false);
        }

        public static string DecimalToString(decimal value, bool useCurrentCulture)
        {
            return DecimalToString(value, null, useCurrentCulture);
        }

        public static string DecimalToString(decimal value, string format, bool useCurrentCulture)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            // Decimal keeps its scale when printed with a null format: 1.50m gives "1.50", not
            // "1.5".
            return value.ToString(format, culture);
        }

        #endregion

        #region [int]

        public static int ParseAsInt32(string value)
        {
            return ParseAsInt32(value, false);
        }

        public static int ParseAsInt32(string value, bool useCurrentCulture)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            // Throws like the decimal version; text outside Int32's range, such as "3000000000",
            // overflows.
            return int.Parse(value, DefaultIntegerNumberStyles, culture);
        }

        public static bool TryParseAsInt32(string value, out int result)
        {
            return TryParseAsInt32(value, false, out result);
        }

        public static bool TryParseAsInt32(string value, bool useCurrentCulture, out int result)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            return int.TryParse(value, DefaultIntegerNumberStyles, culture, out result);
        }

        public static string Int32ToString(int? value)
        {
            return Int32ToString(value, null, false);
        }

        public static string Int32ToString(int? value, string format)
        {
            return Int32ToString(value, format, false);
        }

        public static string Int32ToString(int? value, bool useCurrentCulture)
        {
            return Int32ToString(value, null, useCurrentCulture);
        }

        public static string Int32ToString(int? value, string format, bool useCurrentCulture)
        {
            if (!value.HasValue) return string.Empty;

            return Int32ToString(value.Value, format, useCurrentCulture);
        }

        public static string Int32ToString(int value)
        {
            return Int32ToString(value, null, false);
        }

        public static string Int32ToString(int value, string format)
        {
            return Int32ToString(value, format, false);
        }

        public static string Int32ToString(int value, bool useCurrentCulture)
        {
            return Int32ToString(value, null, useCurrentCulture);
        }

        public static string Int32ToString(int value, string format, bool useCurrentCulture)
        {
            var culture = GetCultureInfo(useCurrentCulture);

            return value.ToString(format, culture);
        }

        #endregion

        public static string ToString(object value)
        {
            return ToString(value, false);
        }

        public static string ToString(object value, bool useCurrentCulture)
        {
            // Null gives an empty string, matching the nullable overloads.
            if (value == null) return string.Empty;

            // Boxed double, decimal and int values go through the typed overloads and so honour
            // useCurrentCulture. Anything else, such as a float or a string, uses its own
            // ToString, which ignores the flag.
            if (value is double)
            {
                return DoubleToString((double)value, useCurrentCulture);
            }
            else if (value is decimal)
            {
                return DecimalToString((decimal)value, useCurrentCulture);
            }
            else if (value is int)
            {
                return Int32ToString((int)value, useCurrentCulture);
            }
            else
            {
                return value.ToString();
            }
        }

        private static System.Globalization.CultureInfo GetCultureInfo(bool currentCulture)
        {
            // A null format provider makes the .NET parse and format calls use the current
            // culture, so true means the user's settings and false means fixed en-US.
            return currentCulture ? null : DefaultNumberFormatCulture;
        }
    }
}
