/*
 * Tests how a module reads device characteristics from its curves by interpolating between points
 * and extrapolating past the last point. Gate resistance inputs are clamped to the module's
 * rating, while a reverse look-up from a value back to Rg is not. Also tests how
 * DecimalValuePairCollection moves a curve's first point to a given minimum, with each borderline
 * calculation method giving its own first value.
 */
using System;
using System.Linq;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Job 5: device characteristics read from a module's curves.
    /// </summary>
    public class CurveTests
    {
        private readonly ModuleEntity _module = TestData.ReadSample().FindModule("M1IN1");

        [Fact]
        public void GetXFromY_InterpolatesOnTheModuleCurves()
        {
            // IcVce: (0, 0.81) (10, 0.9) (100, 1.4) (200, 1.8) (400, 2.4) (800, 3.3)
            Assert.Equal(1.4m, _module.GetVceFromIcVce(100));
            // 150 lies halfway between (100, 1.4) and (200, 1.8), giving 1.4 + 0.5 × 0.4 = 1.6.
            Assert.Equal(1.6m, _module.GetVceFromIcVce(150));
            // Past the last point the last slope is kept: (3.3 - 2.4) / 400 = 0.00225, and 3.3 +
            // 200 × 0.00225 = 3.75.
            Assert.Equal(3.75m, _module.GetVceFromIcVce(1000));
            // A negative current gives 0 rather than a value extrapolated from the first segment.
            Assert.Equal(0m, _module.GetVceFromIcVce(-5));
            // The reverse look-ups return exactly the currents that gave 1.6 and 1.4.
            Assert.Equal(150m, _module.GetIcFromIcVce(1.6m));
            Assert.Equal(100m, _module.GetIcFromIcVce(1.4m));
            Assert.Equal(1.3m, _module.GetVfFromIcVf(100));
            Assert.Equal(5.5m, _module.GetEswOnFromIcEswOn(150));
            Assert.Equal(7.5m, _module.GetEswOffFromIcEswOff(150));
            Assert.Equal(4m, _module.GetErrFromIcErr(150));
            Assert.Equal(6.5m, _module.GetErrFromVccErr(450));
            Assert.Equal(17m, _module.GetEswOnFromVccEswOn(600));
            Assert.Equal(21m, _module.GetEswOffFromVccEswOff(600));
        }

        [Fact]
        public void GetXFromRg_ClampsRgToTheModuleRating()
        {
            // RgOn and RgOff range 1 to 30; RgErr uses the RgOn range.
            Assert.Equal(19m, _module.GetEswOnFromRgEswOn(7.5m));
            // Rg values of 100 and 0.5 are read as the rating ends, 30 and 1.
            Assert.Equal(36m, _module.GetEswOnFromRgEswOn(100));
            Assert.Equal(14m, _module.GetEswOnFromRgEswOn(0.5m));
            Assert.Equal(33m, _module.GetEswOffFromRgEswOff(100));
            Assert.Equal(19m, _module.GetEswOffFromRgEswOff(0.5m));
            Assert.Equal(5m, _module.GetErrFromRgErr(100));
            Assert.Equal(9m, _module.GetErrFromRgErr(0.5m));
            // The reverse look-up is not clamped.
            Assert.Equal(34m, _module.GetRgFromRgEswOn(39m));
        }

        [Theory]
        [InlineData(BorderlineValueCalculationMethod.By90PercentSlope, 8.1)]
        [InlineData(BorderlineValueCalculationMethod.By0mJSlope, 0)]
        [InlineData(BorderlineValueCalculationMethod.ByTerminalSlope, 7)]
        public void TryCorrectMinValues_InsertsTheFirstPoint(BorderlineValueCalculationMethod method, double expected)
        {
            // The minimum of 2 lies between the first two points, (1, 5) and (3, 9). The
            // terminal-slope result of 7 is the point on that segment at 2.
            var pairs = new DecimalValuePairCollection(method) { new DecimalValuePair(1, 5), new DecimalValuePair(3, 9), new DecimalValuePair(5, 13) };

            Assert.True(pairs.TryCorrectMinValues(2));

            // The point below the minimum is dropped first, then one point is put at the minimum.
            Assert.Equal(new[] { 2m, 3m, 5m }, pairs.Select(item => item.Value1));
            Assert.Equal(new[] { (decimal)expected, 9m, 13m }, pairs.Select(item => item.Value2));
            // A curve that already starts at the minimum is left as it is.
            Assert.True(pairs.TryCorrectMinValues(2));
            Assert.Equal(3, pairs.Count);
        }

        /// <summary>
        /// An empty curve or a single point cannot be corrected. TryCorrectMinValues returns false,
        /// while CorrectMinValues throws.
        /// </summary>
        [Fact]
        public void TryCorrectMinValues_TooFewPoints_ReturnsFalse()
        {
            Assert.False(new DecimalValuePairCollection(BorderlineValueCalculationMethod.By90PercentSlope).TryCorrectMinValues(0));
            Assert.False(new DecimalValuePairCollection(BorderlineValueCalculationMethod.By0mJSlope).TryCorrectMinValues(0));
            var single = new DecimalValuePairCollection(BorderlineValueCalculationMethod.ByTerminalSlope) { new DecimalValuePair(1, 5) };
            Assert.False(single.TryCorrectMinValues(0));
            Assert.Throws<InvalidOperationException>(() => single.CorrectMinValues(0));
        }
    }
}
