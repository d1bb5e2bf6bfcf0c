/*
 * Tests that GraphEntity gives each GraphType its X, Y and secondary Y axis items. Also tests that
 * an undefined graph type and a null graph device are refused by their constructors.
 */
using System;
using System.ComponentModel;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Job 12: the axes of each graph type.
    /// </summary>
    public class GraphTests
    {
        /// <summary>
        /// Types without a secondary Y axis report NotSet for it, and each "WithCurrent" type puts
        /// Current on the secondary Y axis.
        /// </summary>
        [Theory]
        [InlineData(GraphType.NotSet, GraphAxisItem.NotSet, GraphAxisItem.NotSet, GraphAxisItem.NotSet)]
        [InlineData(GraphType.AngleAndVoltageWithCurrent, GraphAxisItem.Angle, GraphAxisItem.Voltage, GraphAxisItem.Current)]
        [InlineData(GraphType.TimeAndPowerLossWithCurrent, GraphAxisItem.Time, GraphAxisItem.PowerLoss, GraphAxisItem.Current)]
        [InlineData(GraphType.IoAndPowerLossRg, GraphAxisItem.Io, GraphAxisItem.PowerLossRg, GraphAxisItem.NotSet)]
        [InlineData(GraphType.FcAndIo, GraphAxisItem.Fc, GraphAxisItem.Io, GraphAxisItem.NotSet)]
        [InlineData(GraphType.IoAndTemperatureRg, GraphAxisItem.Io, GraphAxisItem.TemperatureRg, GraphAxisItem.NotSet)]
        [InlineData(GraphType.TimeAndTemperatureWithCurrent, GraphAxisItem.Time, GraphAxisItem.Temperature, GraphAxisItem.Current)]
        [InlineData(GraphType.IoAndTemperatureRiseRg, GraphAxisItem.Io, GraphAxisItem.TemperatureRiseRg, GraphAxisItem.NotSet)]
        [InlineData(GraphType.TimeAndPowerLossTemperatureWithCurrent, GraphAxisItem.Time, GraphAxisItem.PowerLossTemperature, GraphAxisItem.Current)]
        [InlineData(GraphType.AngleAndPowerLossTemperatureWithCurrent, GraphAxisItem.Angle, GraphAxisItem.PowerLossTemperature, GraphAxisItem.Current)]
        [InlineData(GraphType.IoAndTcMax, GraphAxisItem.Io, GraphAxisItem.TcMax, GraphAxisItem.NotSet)]
        public void GraphEntity_GivesAxesOfType(GraphType type, GraphAxisItem x, GraphAxisItem y, GraphAxisItem y2)
        {
            var graph = new GraphEntity(type, "graph");

            Assert.Equal(type, graph.Type);
            Assert.Equal(x, graph.AxisXItem);
            Assert.Equal(y, graph.AxisYItem);
            Assert.Equal(y2, graph.AxisY2Item);
        }

        [Fact]
        public void GraphEntity_UndefinedTypeOrNullDevice_Throws()
        {
            // The one-argument constructor also checks that the type is defined.
            Assert.Throws<InvalidEnumArgumentException>(() => new GraphEntity((GraphType)99));
            Assert.Throws<ArgumentNullException>(() => new GraphDeviceEntity(null));
        }
    }
}
