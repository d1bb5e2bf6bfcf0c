/*
 * Runs whole-circuit simulations through DesignEntity.Simulate and checks their shape and trends.
 * Losses split into switching and conduction parts, junction temperatures exceed the 80 case
 * temperature, and more current gives more loss. Each circuit is built from modules written to a
 * file and read back. Lower-level tests call NPCCalculation and TNPCCalculation directly: they
 * capture the per-degree log, check that paired elements get equal temperature bounds, and check
 * that a wrong module array gives false.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Jp.Co.GalleRex.PowerLossSim.IO;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Jp.Co.GalleRex.PowerLossSim.ThreeLevel.Calc;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Jobs 8 to 11: DesignEntity.Simulate over NPCCalculation and TNPCCalculation, the result's
    /// range check and the calculation log.
    /// </summary>
    public class SimulationTests
    {
        /// <summary>
        /// A circuit of the named modules from a module file written and read back.
        /// </summary>
        private static CircuitEntity CreateCircuit(string kind)
        {
            var path = TestData.TempFile();
            var data = new ModuleDataEntity();
            try
            {
                // Write and read happen first, so each circuit uses modules as the reader produces
                // them from a freshly written file.
                new ModuleDataFileWriter().Write(path, TestData.ReadSample());
                Assert.True(new ModuleDataFileReader().Read(path, data));
            }
            finally
            {
                File.Delete(path);
            }

            // Any kind other than the three named ones gives an ANPC circuit.
            switch (kind)
            {
                case "NpcType1":
                    var npc1 = new ThreePhaseNpcType1CircuitEntity();
                    npc1.SetModule1(data.FindModule("M1IN1"));
                    npc1.SetModule5(data.FindModule("M2IN1"));
                    return npc1;
                case "NpcType2":
                    var npc2 = new ThreePhaseNpcType2CircuitEntity();
                    npc2.SetModule1(data.FindModule("M2IN1"));
                    return npc2;
                case "NpcType2Chopper":
                    var chopper = new ThreePhaseNpcType2CircuitEntity();
                    // The chopper slot takes both halves: MCHP and the lower module found through
                    // its Lower name.
                    chopper.SetModule1(data.FindModule("MCHP"), data.FindChopperLower("MCHP"));
                    chopper.SetModule2(data.FindModule("M1IN1"));
                    return chopper;
                default:
                    var anpc = new ThreePhaseAnpcCircuitEntity();
                    anpc.SetModule1(data.FindModule("M1IN1"));
                    anpc.SetModule3(data.FindModule("M1IN1"));
                    return anpc;
            }
        }

        private static SimulationResult Simulate(CircuitEntity circuit, decimal io, decimal pf)
        {
            // Every run uses TestData's condition, so only the current and power factor differ
            // between calls here.
            return new DesignEntity { Circuit = circuit, Condition = TestData.CreateCondition(io, pf) }.Simulate();
        }

        [Theory]
        [InlineData("NpcType1", 4, 6)]
        [InlineData("NpcType2", 4, 6)]
        [InlineData("NpcType2Chopper", 4, 6)]
        [InlineData("Anpc", 4, 4)]
        public void Simulate_GivesLossesAndTemperaturesOfEveryElement(string kind, int transistors, int diodes)
        {
            var circuit = CreateCircuit(kind);

            var result = Simulate(circuit, 100, 0.9m);

            Assert.Equal(transistors, result.TransistorResults.Count);
            Assert.Equal(diodes, result.DiodeResults.Count);
            foreach (var item in result.TransistorResults)
            {
                // Total loss equals switching plus conduction loss to six decimal places, and
                // switching loss is itself turn-on plus turn-off.
                Assert.Equal(item.SwValue + item.DcValue, item.PValue, 6);
                Assert.Equal(item.SwOnValue + item.SwOffValue, item.SwValue, 6);
                Assert.True(item.PValue > 0, item.Name);
                // An average above 80 means every element runs hotter than the case temperature in
                // the condition. The maximum must also exceed the average.
                Assert.True(item.TjAveValue > 80 && item.TjMaxValue > item.TjAveValue, item.Name);
            }
            foreach (var item in result.DiodeResults)
            {
                Assert.Equal(item.SwValue + item.DcValue, item.PValue, 6);
                Assert.True(item.PValue > 0, item.Name);
                Assert.True(item.TjAveValue > 80 && item.TjMaxValue > item.TjAveValue, item.Name);
            }
            // Each result has 720 rows per angle table and 11 and 13 current steps, and the last
            // step is the requested Io of 100.
            Assert.Equal(720, result.AngleDetails.Count);
            Assert.Equal(720, result.AngleDetails2.Count);
            Assert.Equal(11, result.IoDetails.Count);
            Assert.Equal(13, result.IoDetails2.Count);
            Assert.Equal(100m, result.IoDetails.Last().IoValue);
            Assert.Equal(100m, result.IoDetails2.Last().IoValue);
            foreach (var item in result.CircuitElementResults)
            {
                Assert.Equal(720, item.AngleDetails.Count);
                Assert.Equal(720, item.AngleDetails2.Count);
                Assert.Equal(11, item.IoDetails.Count);
                Assert.Equal(13, item.IoDetails2.Count);
                // Loss must rise from the first current step to the last for every element.
                Assert.True(item.IoDetails.Last().PowerLossRgValue > item.IoDetails.First().PowerLossRgValue, item.Name);
            }
            // IsInRange compares the result's temperatures with the Tf limits of the circuit's
            // modules.
            Assert.True(result.IsInRange(circuit));
        }

        [Fact]
        public void Simulate_HigherCurrent_GivesHigherLosses()
        {
            var circuit = CreateCircuit("NpcType1");

            // Io goes from 50 to 150 on the same circuit. Results are compared by index, so
            // element order must be the same between runs.
            var low = Simulate(circuit, 50, 0.9m);
            var high = Simulate(circuit, 150, 0.9m);

            for (var i = 0; i < low.TransistorResults.Count; i++)
            {
                Assert.True(high.TransistorResults[i].PValue > low.TransistorResults[i].PValue);
                Assert.True(high.TransistorResults[i].TjAveValue > low.TransistorResults[i].TjAveValue);
            }
            for (var i = 0; i < low.DiodeResults.Count; i++)
            {
                Assert.True(high.DiodeResults[i].PValue > low.DiodeResults[i].PValue);
            }
        }

        [Fact]
        public void Simulate_Anpc_Diodes3And4AreAlike()
        {
            var result = Simulate(CreateCircuit("Anpc"), 100, 0.8m);

            var diode3 = result.DiodeResults[2].IoDetails;
            var diode4 = result.DiodeResults[3].IoDetails;
            for (var i = 0; i < diode3.Count; i++)
            {
                // In ANPC, diodes 3 and 4 (indexes 2 and 3) must have equal losses at each current
                // step and equal peak temperatures.
                Assert.Equal(diode3[i].PowerLossRgValue, diode4[i].PowerLossRgValue, 6);
            }
            Assert.Equal(result.DiodeResults[2].TjMaxValue, result.DiodeResults[3].TjMaxValue);
        }

        [Fact]
        public void Simulate_NpcType1_Diode5FollowsTr1TurnOnResistance()
        {
            var circuit = CreateCircuit("NpcType1");
            var condition = TestData.CreateCondition(100, 0.9m);
            // The closure builds a new design on each call while the condition object is changed
            // in between, so each run sees the latest gate resistances.
            Func<decimal> diode5Sw = () => new DesignEntity { Circuit = circuit, Condition = condition }.Simulate().DiodeResults[4].SwValue;
            var baseline = diode5Sw();

            // Raising Tr4's turn-on resistance (index 3) leaves diode 5's switching loss as it
            // was. Raising Tr1's (index 0) changes it.
            condition.TransistorConditions[3].RgOnValue = 20;
            var tr4Changed = diode5Sw();
            condition.TransistorConditions[0].RgOnValue = 20;
            var tr1Changed = diode5Sw();

            Assert.Equal(baseline, tr4Changed);
            Assert.NotEqual(baseline, tr1Changed);
        }

        [Fact]
        public async Task Simulate_Anpc_ZeroCurrent_Ends()
        {
            var circuit = CreateCircuit("Anpc");

            // The run is raced against a 60-second delay, so a simulation that never ends fails
            // the test instead of stalling it.
            var simulation = Task.Run(() => Simulate(circuit, 0, 0.9m));

            Assert.Same(simulation, await Task.WhenAny(simulation, Task.Delay(TimeSpan.FromSeconds(60))));
            // With Io 0 the current sweep has a single step of 0.1.
            Assert.Equal(new[] { 0.1m }, (await simulation).IoDetails.Select(item => item.IoValue));
        }

        [Fact]
        public void Simulate_WithoutCircuitOrCondition_Throws()
        {
            var condition = TestData.CreateCondition(100, 0.9m);

            // Simulate throws InvalidOperationException in four cases: no circuit, a NotSet
            // circuit type, no condition, or a circuit without modules.
            Assert.Throws<InvalidOperationException>(() => new DesignEntity { Condition = condition }.Simulate());
            Assert.Throws<InvalidOperationException>(() => new DesignEntity { Circuit = new NotSetCircuit(), Condition = condition }.Simulate());
            Assert.Throws<InvalidOperationException>(() => new DesignEntity { Circuit = CreateCircuit("Anpc") }.Simulate());
            Assert.Throws<InvalidOperationException>(() => new DesignEntity { Circuit = new ThreePhaseAnpcCircuitEntity(), Condition = condition }.Simulate());
        }

        [Fact]
        public void IsInRange_TjOutsideTfRange_IsFalse()
        {
            var circuit = CreateCircuit("Anpc");
            var result = Simulate(circuit, 100, 0.9m);
            var module = circuit.Modules[0];

            // A TfMax of 85 lies below the computed Tj, and a TfMin of 90 lies above part of it,
            // so IsInRange fails at either end.
            module.BaseInfo.TfMaxValue = 85;
            Assert.False(result.IsInRange(circuit));

            module.BaseInfo.TfMaxValue = 175;
            module.BaseInfo.TfMinValue = 90;
            Assert.False(result.IsInRange(circuit));

            // An element without a module has no limits.
            var empty = new ThreePhaseAnpcCircuitEntity();
            // This circuit has no modules, so there are no limits to break and the result counts
            // as in range.
            Assert.True(result.IsInRange(empty));
        }

        [Theory]
        [InlineData(CircuitType.ThreePhaseNpcType1)]
        [InlineData(CircuitType.ThreePhaseAnpc)]
        public void DoCalculationOneCycle_WithLogFlag_PrintsHeaderAndOneRowPerDegree(CircuitType type)
        {
            // The same module fills all six slots with a default SimulationCondition. The final
            // argument 1 turns the log on.
            var module = TestData.ReadSample().FindModule("M1IN1");
            var modules = Enumerable.Repeat(module, 6).ToArray();
            var results = Enumerable.Range(0, 6).Select(item => new ModuleSimulationResult()).ToArray();
            var condition = new SimulationCondition();
            var output = new StringWriter();
            // Console output goes to a StringWriter and is restored in finally, so later tests
            // write to the real console.
            var console = Console.Out;
            bool done;
            Console.SetOut(output);
            try
            {
                done = (type == CircuitType.ThreePhaseAnpc)
                    ? TNPCCalculation.doCalculationOneCycle(condition, modules, results, 1)
                    : NPCCalculation.doCalculationOneCycle(condition, modules, results, 1);
                results[0].toConsoleFromData();
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.True(done);
            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // The line count is the header plus one row per degree, with row 360 starting
            // 360.00000, then six lines from toConsoleFromData. Empty lines are dropped by the
            // split.
            Assert.Equal(361 + 6, lines.Length);
            Assert.StartsWith("分割No\t", lines[0]);
            // Data rows must have as many tab-separated columns as the header.
            Assert.Equal(lines[0].Split('\t').Length, lines[1].Split('\t').Length);
            Assert.StartsWith("360.00000\t", lines[360]);
            Assert.StartsWith("dtPVCE_fout:\t", lines[361]);
            Assert.StartsWith("dtPVCE_rg:\t", lines[365]);
            Assert.Equal(15, lines[366].Split('\t').Length);
        }

        [Fact]
        public void DoCalculationTempUpper_Npc_GivesBothElementsOfAPairTheirMean()
        {
            var modules = Enumerable.Repeat(TestData.ReadSample().FindModule("M1IN1"), 6).ToArray();
            var results = Enumerable.Range(0, 6).Select(item => new ModuleSimulationResult()).ToArray();
            // Tr3 and Tr4 get different turn-on resistances (2 and 30), yet pairs (0,3) and (1,2),
            // and diodes 4 and 5, must end with equal max and min temperatures.
            var condition = new SimulationCondition { dtInputGateRegisterTr3On = 2, dtInputGateRegisterTr4On = 30 };

            // The one-cycle pass runs first, without logging, on the same results array that the
            // temperature pass then works on.
            Assert.True(NPCCalculation.doCalculationOneCycle(condition, modules, results, 0));
            Assert.True(NPCCalculation.doCalculationTempUpper(modules, results, condition));

            foreach (var pair in new[] { new[] { 0, 3 }, new[] { 1, 2 } })
            {
                Assert.Equal(results[pair[0]].dtTrMaxTemp, results[pair[1]].dtTrMaxTemp);
                Assert.Equal(results[pair[0]].dtTrMinTemp, results[pair[1]].dtTrMinTemp);
                Assert.Equal(results[pair[0]].dtDiMaxTemp, results[pair[1]].dtDiMaxTemp);
                Assert.Equal(results[pair[0]].dtDiMinTemp, results[pair[1]].dtDiMinTemp);
            }
            Assert.Equal(results[4].dtDiMaxTemp, results[5].dtDiMaxTemp);
            Assert.Equal(results[4].dtDiMinTemp, results[5].dtDiMinTemp);
        }

        [Fact]
        public void DoCalculationOneCycle_TooFewModules_ReturnsFalse()
        {
            var results = Enumerable.Range(0, 6).Select(item => new ModuleSimulationResult()).ToArray();

            // NPC with five modules returns false. TNPC returns false for six null entries, so an
            // array of the right length is not enough on its own.
            Assert.False(NPCCalculation.doCalculationOneCycle(new SimulationCondition(), new ModuleEntity[5], results, 0));
            Assert.False(TNPCCalculation.doCalculationOneCycle(new SimulationCondition(), new ModuleEntity[6], results, 0));
        }

        /// <summary>
        /// A circuit whose type is NotSet, which no factory gives.
        /// </summary>
        private class NotSetCircuit : CircuitEntity
        {
            public NotSetCircuit()
                : base(CircuitType.NotSet)
            {
            }

            public override int ModuleCount { get { return 0; } }

            public override int TransistorCount { get { return 0; } }

            public override int DiodeCount { get { return 0; } }
        }
    }
}
