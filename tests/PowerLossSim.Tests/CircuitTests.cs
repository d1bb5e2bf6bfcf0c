/*
 * Tests CircuitFactory and the module slots of the three circuit types, using modules from the
 * sample data. The tests cover which slots a module fills, which slots are enabled or locked, how
 * elements are grouped, and which element each one refers to. Each test builds a fresh circuit,
 * sets modules in the order the circuit requires, and checks how clearing a slot undoes what
 * setting it did.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// Job 6: circuits built from modules through CircuitFactory.
    /// </summary>
    public class CircuitTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the sample data is read again for every
        /// test.
        /// </summary>
        private readonly ModuleDataEntity _data = TestData.ReadSample();

        private ModuleEntity OneInOne { get { return _data.FindModule("M1IN1"); } }

        private ModuleEntity TwoInOne { get { return _data.FindModule("M2IN1"); } }

        private ModuleEntity ChopperP { get { return _data.FindModule("MCHP"); } }

        private ModuleEntity ChopperN { get { return _data.FindModule("MCHN"); } }

        /// <summary>
        /// Element names come in order: transistors 1 to 4, then diodes 1 to 4. NotSet gives null,
        /// and a value outside the enum throws.
        /// </summary>
        [Fact]
        public void Create_GivesCircuitOfType()
        {
            Assert.IsType<ThreePhaseNpcType1CircuitEntity>(CircuitFactory.Create(CircuitType.ThreePhaseNpcType1));
            Assert.IsType<ThreePhaseNpcType2CircuitEntity>(CircuitFactory.Create(CircuitType.ThreePhaseNpcType2));
            var anpc = CircuitFactory.Create(CircuitType.ThreePhaseAnpc);
            Assert.Equal(CircuitType.ThreePhaseAnpc, anpc.Type);
            Assert.Equal(new[] { "Tr1", "Tr2", "Tr3", "Tr4", "Di1", "Di2", "Di3", "Di4" }, anpc.Elements.Select(item => item.Name));
            Assert.Null(CircuitFactory.Create(CircuitType.NotSet));
            Assert.Throws<InvalidEnumArgumentException>(() => CircuitFactory.Create((CircuitType)99));
        }

        /// <summary>
        /// Before any module is set, slots 2 and 6 are disabled. Setting module 1 fills slots 1 to
        /// 4 and setting module 5 fills slots 5 and 6. With 1-in-1 modules each element is alone in
        /// its group, and elements 4, 3 and 6 refer to 1, 2 and 5, while element 1 refers to none.
        /// Putting a 2-in-1 into slot 2 then joins elements 2 and 3 in one group.
        /// </summary>
        [Fact]
        public void NpcType1_OneInOne_FillsModules1To4WithOwnGroups()
        {
            var circuit = (ThreePhaseNpcType1CircuitEntity)CircuitFactory.Create(CircuitType.ThreePhaseNpcType1);
            Assert.False(circuit.Module2Enabled);
            Assert.False(circuit.Module6Enabled);

            circuit.SetModule1(OneInOne);
            circuit.SetModule5(OneInOne);

            Assert.Equal(new[] { OneInOne, OneInOne, OneInOne, OneInOne, OneInOne, OneInOne }, circuit.Modules);
            Assert.Same(OneInOne, circuit.Transistor4.Module);
            Assert.True(circuit.Module2Enabled);
            Assert.True(circuit.Module3Enabled);
            Assert.True(circuit.Module6Enabled);
            Assert.Equal(new[] { 1 }, circuit.GetElementGroupMemberNumbers(1));
            Assert.Equal(new[] { 3 }, circuit.GetElementGroupMemberNumbers(3));
            Assert.Equal(new[] { 6 }, circuit.GetElementGroupMemberNumbers(6));
            Assert.Null(circuit.GetRefElementNumber(1));
            Assert.Equal(1, circuit.GetRefElementNumber(4));
            Assert.Equal(2, circuit.GetRefElementNumber(3));
            Assert.Equal(5, circuit.GetRefElementNumber(6));
            Assert.True(circuit.TrySetModule2(TwoInOne));
            Assert.Equal(new[] { 2, 3 }, circuit.GetElementGroupMemberNumbers(3));
        }

        /// <summary>
        /// A 2-in-1 pairs elements 1 and 4, 2 and 3, and 5 and 6, and locks slot 2 so that
        /// TrySetModule2 returns false and SetModule2 throws. Chopper modules are refused in slots
        /// 1 and 5.
        /// </summary>
        [Fact]
        public void NpcType1_TwoInOne_SharesGroupsAndLocksModule2()
        {
            var circuit = (ThreePhaseNpcType1CircuitEntity)CircuitFactory.Create(CircuitType.ThreePhaseNpcType1);
            circuit.SetModule1(TwoInOne);
            circuit.SetModule5(TwoInOne);

            Assert.Equal(new[] { 1, 4 }, circuit.GetElementGroupMemberNumbers(4));
            Assert.Equal(new[] { 2, 3 }, circuit.GetElementGroupMemberNumbers(2));
            Assert.Equal(new[] { 5, 6 }, circuit.GetElementGroupMemberNumbers(5));
            Assert.Equal(1, circuit.GetRefElementNumber(2));
            Assert.False(circuit.Module2Enabled);
            Assert.False(circuit.TrySetModule2(OneInOne));
            Assert.Throws<InvalidOperationException>(() => circuit.SetModule2(OneInOne));
            Assert.False(circuit.TrySetModule1(ChopperP));
            Assert.Throws<InvalidOperationException>(() => circuit.SetModule5(ChopperN));

            // Clearing module 1 empties slots 1 to 4 and their groups and references, but slots 5
            // and 6 keep their module.
            circuit.SetModule1(null);

            Assert.Equal(new ModuleEntity[] { null, null, null, null, TwoInOne, TwoInOne }, circuit.Modules);
            Assert.Empty(circuit.GetElementGroupMemberNumbers(1));
            Assert.Null(circuit.GetRefElementNumber(4));
        }

        /// <summary>
        /// Slot 1 refuses a chopper alone, a chopper paired with a 2-in-1, and a 1-in-1. A P and N
        /// chopper pair fills slots 1 and 4, gives diodes 5 and 6 those modules, groups elements 1
        /// with 5 and 4 with 6, and only then enables slot 2.
        /// </summary>
        [Fact]
        public void NpcType2_ChopperPair_FillsModules1And4()
        {
            var circuit = (ThreePhaseNpcType2CircuitEntity)CircuitFactory.Create(CircuitType.ThreePhaseNpcType2);
            Assert.False(circuit.TrySetModule1(ChopperP));
            Assert.False(circuit.TrySetModule1(ChopperP, TwoInOne));
            Assert.Throws<InvalidOperationException>(() => circuit.SetModule1(ChopperP));
            Assert.False(circuit.TrySetModule1(OneInOne));
            Assert.False(circuit.Module2Enabled);

            circuit.SetModule1(ChopperP, ChopperN);

            Assert.Equal(new[] { ChopperP, null, null, ChopperN }, circuit.Modules);
            Assert.Same(ChopperP, circuit.Diode5.Module);
            Assert.Same(ChopperN, circuit.Diode6.Module);
            Assert.Equal(new[] { 1, 5 }, circuit.GetElementGroupMemberNumbers(5));
            Assert.Equal(new[] { 4, 6 }, circuit.GetElementGroupMemberNumbers(4));
            Assert.Null(circuit.GetRefElementNumber(4));
            Assert.True(circuit.Module2Enabled);
            Assert.False(circuit.Module3Enabled);

            // A 1-in-1 in slot 2 also fills slot 3, which becomes enabled, and element 3 refers to
            // element 2.
            circuit.SetModule2(OneInOne);

            Assert.Equal(new[] { ChopperP, OneInOne, OneInOne, ChopperN }, circuit.Modules);
            Assert.True(circuit.Module3Enabled);
            Assert.Equal(new[] { 3 }, circuit.GetElementGroupMemberNumbers(3));
            Assert.Equal(2, circuit.GetRefElementNumber(3));
            Assert.False(circuit.TrySetModule2(ChopperN));

            // Clearing module 1 removes only the chopper pair, leaves slots 2 and 3 filled, and
            // disables slot 2 again.
            circuit.SetModule1(null);

            Assert.Equal(new[] { null, OneInOne, OneInOne, null }, circuit.Modules);
            Assert.False(circuit.Module2Enabled);
        }

        /// <summary>
        /// A single 2-in-1 in slot 1 fills all four slots at once, groups elements 2 and 3, and
        /// locks slot 3.
        /// </summary>
        [Fact]
        public void NpcType2_TwoInOne_FillsEmptySlots2And3()
        {
            var circuit = (ThreePhaseNpcType2CircuitEntity)CircuitFactory.Create(CircuitType.ThreePhaseNpcType2);

            Assert.True(circuit.TrySetModule1(TwoInOne));

            Assert.Equal(new[] { TwoInOne, TwoInOne, TwoInOne, TwoInOne }, circuit.Modules);
            Assert.Equal(new[] { 2, 3 }, circuit.GetElementGroupMemberNumbers(3));
            Assert.Equal(1, circuit.GetRefElementNumber(3));
            Assert.False(circuit.Module3Enabled);
        }

        /// <summary>
        /// Slot 3 cannot be set before slot 1. With 1-in-1 modules, elements 2 and 4 refer to
        /// elements 1 and 3.
        /// </summary>
        [Fact]
        public void Anpc_OneInOne_KeepsEachElementInItsGroup()
        {
            var circuit = (ThreePhaseAnpcCircuitEntity)CircuitFactory.Create(CircuitType.ThreePhaseAnpc);
            Assert.False(circuit.TrySetModule3(OneInOne));
            Assert.Throws<InvalidOperationException>(() => circuit.SetModule3(OneInOne));

            circuit.SetModule1(OneInOne);
            circuit.SetModule3(OneInOne);

            Assert.Equal(new[] { OneInOne, OneInOne, OneInOne, OneInOne }, circuit.Modules);
            Assert.True(circuit.Module2Enabled);
            Assert.True(circuit.Module4Enabled);
            Assert.Equal(new[] { 2 }, circuit.GetElementGroupMemberNumbers(2));
            Assert.Equal(new[] { 3 }, circuit.GetElementGroupMemberNumbers(3));
            Assert.Equal(new[] { 4 }, circuit.GetElementGroupMemberNumbers(4));
            Assert.Equal(1, circuit.GetRefElementNumber(2));
            Assert.Equal(3, circuit.GetRefElementNumber(4));
        }

        /// <summary>
        /// With a 2-in-1 in slot 1, slot 2 is locked and slot 3 refuses another plain 2-in-1, but
        /// accepts a common-collector module. Slot 1 still throws on a chopper.
        /// </summary>
        [Fact]
        public void Anpc_TwoInOne_SharesGroups()
        {
            var circuit = (ThreePhaseAnpcCircuitEntity)CircuitFactory.Create(CircuitType.ThreePhaseAnpc);
            // Builds a module outside the sample data through the division, series and module
            // chain, so that its segment can be set to TwoInOneCCommon.
            var commonCollector = new ModuleDivisionEntity("D").AddSeries("S").AddModule("CU");
            commonCollector.Segment = ModuleSegment.TwoInOneCCommon;

            circuit.SetModule1(TwoInOne);

            Assert.False(circuit.Module2Enabled);
            Assert.True(circuit.Module3Enabled);
            Assert.False(circuit.TrySetModule3(TwoInOne));
            Assert.Throws<InvalidOperationException>(() => circuit.SetModule1(ChopperP));

            circuit.SetModule3(commonCollector);

            Assert.Equal(new[] { 1, 2 }, circuit.GetElementGroupMemberNumbers(2));
            Assert.Equal(new[] { 3, 4 }, circuit.GetElementGroupMemberNumbers(4));

            // Slot 3 is cleared before slot 1. Afterwards every slot is empty and slot 3 is
            // disabled again.
            circuit.SetModule3(null);
            circuit.SetModule1(null);

            Assert.Equal(new ModuleEntity[] { null, null, null, null }, circuit.Modules);
            Assert.False(circuit.Module3Enabled);
            Assert.Empty(circuit.GetElementGroupMemberNumbers(1));
        }
    }
}
