/*
 * Rounds double and decimal values down to a given number of decimal places, and finds the
 * position of a value's leading digit.
 */
using System;
using System.Globalization;

namespace Jp.Co.GalleRex.PowerLossSim.Utility
{
    public static class MathUtility
    {
        public static double Floor(double value, int digit)
        {
            if (double.IsNaN(value))
            {
                return value;
            }
            if (double.IsPositiveInfinity(value))
            {
                return value;
            }
            if (double.IsNegativeInfinity(value))
            {
                return value;
            }

            // A negative digit floors to tens or hundreds: Floor(1234.5, -2) scales to 12.345,
            // floors to 12 and returns 1200.
            double mul = Math.Pow(10, digit);

            value *= mul;
            // The scaled value is rounded to the 15 significant digits a double holds before
            // flooring, so Floor(0.29, 2) gives 0.29 and not 0.28 from 28.999999999999996.
            value = Math.Floor(double.Parse(value.ToString("G15", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            value /= mul;

            return value;
        }

        /// <summary>
        /// Math.Floor rounds toward negative infinity, so Floor(-1.25M, 1) gives -1.3. A digit
        /// above 28, or a large scaled value, throws OverflowException.
        /// </summary>
        public static decimal Floor(decimal value, int digit)
        {
            decimal mul = (decimal)Math.Pow(10, digit);

            value *= mul;
            value = Math.Floor(value);
            value /= mul;

            return value;
        }

        public static int GetMaxDigitPosition(double value)
        {
            if (double.IsNaN(value))
            {
                return 0;
            }
            if (double.IsPositiveInfinity(value))
            {
                return 0;
            }
            if (double.IsNegativeInfinity(value))
            {
                return 0;
            }

            // The sign is ignored, and zero returns 0 like NaN and the infinities.
            value = Math.Abs(value);
            if (value == 0)
            {
                return 0;
            }

            int digit = 0;

            // For values of one or more, this counts the digits before the point: 123 becomes
            // 12.3, 1.23, 0.123, and the result is 3.
            if (1 <= value)
            {
                do
                {
                    value /= 10;
                    ++digit;
                }
                while (1 <= value);
            }
            else
            {
                // Below one, the result is minus the position of the first significant digit: 0.05
                // becomes 0.5, then 5, and the result is -2.
                do
                {
                    value *= 10;
                    --digit;
                }
                while (value < 1);
            }

            return digit;
        }
    }
}
