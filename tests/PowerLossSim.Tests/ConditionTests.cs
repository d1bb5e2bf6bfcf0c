/*
 * Tests ConditionEntity.IsInRange against circuits built from the sample M1IN1 module, and the
 * fixed-bound validity flags of each condition value. Each range row sets one value exactly on a
 * rating bound, which must pass, and 0.1 past it, which must fail.
 */
using System;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Job 7: a simulation condition checked against the circuit's modules.
    /// </summary>
    public class ConditionTests
    {
        /// <summary>
        /// NPC Type1 of M1IN1 (Vcc 100 to 900 doubled, Io to 400, Fc 1 to 30, Rg 1 to 30), or ANPC
        /// (Vcc not doubled for modules 1 and 2).
        /// </summary>
        private static CircuitEntity CreateCircuit(CircuitType type)
        {
            // NPC Type1 is filled through slots 1 and 5; otherwise the circuit is taken as ANPC
            // and filled through slots 1 and 3.
            var module = TestData.ReadSample().FindModule("M1IN1");
            var circuit = CircuitFactory.Create(type);
            var npc = circuit as ThreePhaseNpcType1CircuitEntity;
            if (npc != null)
            {
                npc.SetModule1(module);
                npc.SetModule5(module);
            }
            else
            {
                ((ThreePhaseAnpcCircuitEntity)circuit).SetModule1(module);
                ((ThreePhaseAnpcCircuitEntity)circuit).SetModule3(module);
            }
            return circuit;
        }

        [Fact]
        public void IsInRange_InsideRatings_IsTrue()
        {
            // An NPC Type2 circuit with no modules still passes, because it has no ratings to
            // break.
            var condition = TestData.CreateCondition(100, 0.9m);

            Assert.True(condition.IsInRange(CreateCircuit(CircuitType.ThreePhaseNpcType1)));
            Assert.True(condition.IsInRange(CreateCircuit(CircuitType.ThreePhaseAnpc)));
            Assert.True(condition.IsInRange(CircuitFactory.Create(CircuitType.ThreePhaseNpcType2)));
        }

        /// <summary>
        /// NPC Type1 accepts Vcc up to 1800, twice the module's 900, while ANPC stops at 900.
        /// </summary>
        [Theory]
        [InlineData(CircuitType.ThreePhaseNpcType1, "Vcc", 100, 99.9)]
        [InlineData(CircuitType.ThreePhaseNpcType1, "Vcc", 1800, 1800.1)]
        [InlineData(CircuitType.ThreePhaseAnpc, "Vcc", 900, 900.1)]
        [InlineData(CircuitType.ThreePhaseNpcType1, "Io", 400, 400.1)]
        [InlineData(CircuitType.ThreePhaseNpcType1, "Fc", 1, 0.9)]
        [InlineData(CircuitType.ThreePhaseNpcType1, "Fc", 30, 30.1)]
        [InlineData(CircuitType.ThreePhaseNpcType1, "RgOn", 1, 0.9)]
        [InlineData(CircuitType.ThreePhaseNpcType1, "RgOn", 30, 30.1)]
        [InlineData(CircuitType.ThreePhaseAnpc, "RgOff", 1, 0.9)]
        [InlineData(CircuitType.ThreePhaseAnpc, "RgOff", 30, 30.1)]
        public void IsInRange_PastABound_IsFalse(CircuitType type, string name, double bound, double past)
        {
            var circuit = CreateCircuit(type);

            // The double bounds are cast to decimal, so 99.9 and 1800.1 are compared as decimal
            // values.
            Assert.True(Change(name, (decimal)bound).IsInRange(circuit));
            Assert.False(Change(name, (decimal)past).IsInRange(circuit));
        }

        /// <summary>
        /// An extra transistor condition has no matching transistor in the ANPC circuit, so
        /// ArgumentException is thrown; a null circuit gives ArgumentNullException.
        /// </summary>
        [Fact]
        public void IsInRange_NullCircuitOrUnknownTransistor_Throws()
        {
            var condition = TestData.CreateCondition(100, 0.9m);
            condition.AddTransistorCondition();

            Assert.Throws<ArgumentNullException>(() => condition.IsInRange(null));
            Assert.Throws<ArgumentException>(() => condition.IsInRange(CreateCircuit(CircuitType.ThreePhaseAnpc)));
        }

        [Fact]
        public void IsXValueValid_ChecksFixedBounds()
        {
            // PF -1 and M 1 are accepted edge values, and the other values left at their defaults
            // are valid too.
            var condition = new ConditionEntity { PfValue = -1, MValue = 1 };
            Assert.True(condition.IsVccValueValid && condition.IsIoValueValid && condition.IsPfValueValid && condition.IsMValueValid && condition.IsFcValueValid && condition.IsFoValueValid);

            Assert.False(new ConditionEntity { VccValue = -0.1m }.IsVccValueValid);
            Assert.False(new ConditionEntity { IoValue = -0.1m }.IsIoValueValid);
            Assert.False(new ConditionEntity { PfValue = 1.1m }.IsPfValueValid);
            Assert.False(new ConditionEntity { PfValue = -1.1m }.IsPfValueValid);
            Assert.False(new ConditionEntity { MValue = 1.01m }.IsMValueValid);
            Assert.False(new ConditionEntity { MValue = -0.1m }.IsMValueValid);
            Assert.False(new ConditionEntity { FcValue = -0.1m }.IsFcValueValid);
            Assert.False(new ConditionEntity { FoValue = -0.1m }.IsFoValueValid);
        }

        /// <summary>
        /// The default condition with one value changed; Rg on or off only for transistor 2.
        /// </summary>
        private static ConditionEntity Change(string name, decimal value)
        {
            // TransistorConditions is zero-based, so index 1 changes the second transistor.
            var condition = TestData.CreateCondition(100, 0.9m);
            switch (name)
            {
                case "Vcc": condition.VccValue = value; break;
                case "Io": condition.IoValue = value; break;
                case "Fc": condition.FcValue = value; break;
                case "RgOn": condition.TransistorConditions[1].RgOnValue = value; break;
                case "RgOff": condition.TransistorConditions[1].RgOffValue = value; break;
            }
            return condition;
        }
    }
}
