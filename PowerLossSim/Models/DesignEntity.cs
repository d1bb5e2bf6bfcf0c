/*
 * Runs a loss and temperature simulation for a three-level circuit. It hands the circuit's modules
 * and the set conditions to an outside calculation class, then copies that class's double results
 * into decimal result objects. Assigning Circuit picks the four calculation delegates by circuit
 * type. Simulate checks its inputs, creates one result entry per transistor and diode, and fills
 * them in five passes: summary, per-angle detail, per-angle temperature ripple, a sweep over
 * output current, and a carrier-frequency sweep over output current. Each pass builds its own
 * condition, module array and result arrays, so passes share only the SimulationResult they fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.GalleRex.PowerLossSim.ThreeLevel.Calc;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 計算を行います。
    /// </summary>
    public sealed class DesignEntity
    {
        /// <summary>
        /// 電気角別データを作成する周期数。
        /// </summary>
        private static readonly int AngleDetailCycleNumber = 2;

        /// <summary>
        /// 追加で出力する出力電流の最小値。
        /// </summary>
        private static readonly decimal AdditionalIoMinValue = new decimal(0.1);

        /// <summary>
        /// 追加で出力するキャリア周波数の最小値。
        /// </summary>
        private static readonly decimal AdditionalFcMinValue = new decimal(0);

        /// <summary>
        /// 出力電流値の上限のスケール。
        /// </summary>
        private static readonly decimal IoValueScale = new decimal(1.2);

        /// <summary>
        /// circuit 変数。
        /// </summary>
        private CircuitEntity _circuit;

        /// <summary>
        /// condition 変数。
        /// </summary>
        private ConditionEntity _condition;

        /// <summary>
        /// doCalculationOneCycle メソッド変数。
        /// </summary>
        private Action<SimulationCondition, ModuleEntity[], ModuleSimulationResult[]> _doCalculationOneCycle;

        /// <summary>
        /// doCalculationTempUpper メソッド変数。
        /// </summary>
        private Action<SimulationCondition, ModuleEntity[], ModuleSimulationResult[]> _doCalculationTempUpper;

        /// <summary>
        /// doCalculationFcPropertyFromIc メソッド変数。
        /// </summary>
        private Action<SimulationCondition, ModuleEntity[], ModuleSimulationResult[]> _doCalculationFcPropertyFromIc;

        /// <summary>
        /// doCalculationTcmax メソッド変数。
        /// </summary>
        private Action<ModuleEntity[], ModuleSimulationResult[]> _doCalculationTcmax;

        /// <summary>
        /// 回路を取得または設定します。
        /// </summary>
        public CircuitEntity Circuit
        {
            get
            {
                return _circuit;
            }
            set
            {
                // Assigning the value already held returns here, so the delegates are rebuilt only
                // when a different circuit is assigned.
                if (value == _circuit) return;

                _circuit = value;

                // The delegates reflect Circuit.Type as it is at this moment. Simulate calls them
                // without checking the type again, so a new type takes effect only when a circuit
                // is assigned through this setter.
                UpdateCalculationMethods();
            }
        }

        /// <summary>
        /// シミュレーションの設定条件を取得または設定します。
        /// </summary>
        public ConditionEntity Condition
        {
            get
            {
                return _condition;
            }
            set
            {
                // A new condition triggers nothing here. Every pass reads it afresh through
                // CreateCalcCondition, so the values current at Simulate time are the ones used.
                if (value == _condition) return;

                _condition = value;
            }
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public DesignEntity()
        {
            // _circuit is already null at this point, so the setter returns early and the
            // delegates keep their default null until a real circuit is assigned.
            Circuit = null;
            Condition = null;
        }

        /// <summary>
        /// シミュレーションを実行します。
        /// </summary>
        public SimulationResult Simulate()
        {
            // All three checks run before any result object is created, so an incomplete setup
            // throws InvalidOperationException and returns nothing partly filled.
            if (Circuit == null)
            {
                throw new InvalidOperationException("Circuit プロパティの値が null です。");
            }
            // NotSet type leaves every calculation delegate null in UpdateCalculationMethods, so
            // it is rejected here instead of failing later with a null delegate call.
            if (Circuit.Type == CircuitType.NotSet)
            {
                throw new InvalidOperationException("Circuit.Type プロパティの値が null です。");
            }
            if (Condition == null)
            {
                throw new InvalidOperationException("Condition プロパティの値が null です。");
            }
            var result = new SimulationResult();

            // Adds one transistor result and one diode result per circuit element, in list order.
            // Later passes address them by this position; the summary maps the position to a
            // calculation slot through ConvertCircuitElementIndex.
            for (var i = 0; i < Circuit.Transistors.Count; i++)
            {
                result.AddTransistorResult(Circuit.Transistors[i].Number, Circuit.Transistors[i].Name);
            }
            for (var i = 0; i < Circuit.Diodes.Count; i++)
            {
                result.AddDiodeResult(Circuit.Diodes[i].Number, Circuit.Diodes[i].Name);
            }
            // Each pass writes to its own fields or lists of the same result, so they don't depend
            // on each other's output. An exception in any pass aborts Simulate, and the partly
            // filled result is never returned.
            SimulateSummary(result);
            SimulateAngle(result);
            SimulateAngle2(result);
            SimulateIo(result);
            SimulateIo2(result);

            return result;
        }

        /// <summary>
        /// 計算クラスに渡すシミュレーションの設定条件インスタンスを作成します。
        /// </summary>
        private SimulationCondition CreateCalcCondition()
        {
            // Copies the decimal conditions into the calculation class's double fields, which may
            // round values that double can't hold exactly. Exactly the first four transistor
            // conditions are read, so TransistorConditions needs at least four entries or the
            // indexing fails.
            return new SimulationCondition
            {
                dtInputV = (double)Condition.VccValue,
                dtInputArms = (double)Condition.IoValue,
                dtInputPF = (double)Condition.PfValue,
                dtInputM = (double)Condition.MValue,
                dtInputFc = (double)Condition.FcValue,
                dtInputFo = (double)Condition.FoValue,
                dtInputCaseTemp = (double)Condition.TcValue,
                dtInputGateRegisterTr1On = (double)Condition.TransistorConditions[0].RgOnValue,
                dtInputGateRegisterTr1Off = (double)Condition.TransistorConditions[0].RgOffValue,
                dtInputGateRegisterTr2On = (double)Condition.TransistorConditions[1].RgOnValue,
                dtInputGateRegisterTr2Off = (double)Condition.TransistorConditions[1].RgOffValue,
                dtInputGateRegisterTr3On = (double)Condition.TransistorConditions[2].RgOnValue,
                dtInputGateRegisterTr3Off = (double)Condition.TransistorConditions[2].RgOffValue,
                dtInputGateRegisterTr4On = (double)Condition.TransistorConditions[3].RgOnValue,
                dtInputGateRegisterTr4Off = (double)Condition.TransistorConditions[3].RgOffValue,
            };
        }

        /// <summary>
        /// 計算クラスに渡すモジュールを格納した配列を作成します。
        /// </summary>
        private ModuleEntity[] CreateModuleArray()
        {
            // Six slots are allocated whatever the circuit type, to line up with the six result
            // objects from CreateCalcResultArray.
            var moduleCount = 6;
            var modules = new ModuleEntity[moduleCount];

            switch (Circuit.Type)
            {
                // Both of these types take the module of each of the first six diodes, one per
                // slot, so Diodes needs at least six entries.
                case CircuitType.ThreePhaseNpcType1:
                case CircuitType.ThreePhaseNpcType2:
                    modules[0] = Circuit.Diodes[0].Module;
                    modules[1] = Circuit.Diodes[1].Module;
                    modules[2] = Circuit.Diodes[2].Module;
                    modules[3] = Circuit.Diodes[3].Module;
                    modules[4] = Circuit.Diodes[4].Module;
                    modules[5] = Circuit.Diodes[5].Module;
                    break;
                // This type reads only diodes 0 to 3. Slots 4 and 5 repeat the modules of diodes 1
                // and 3, so the same module object appears twice in the array.
                case CircuitType.ThreePhaseAnpc:
                    modules[0] = Circuit.Diodes[0].Module;
                    modules[1] = Circuit.Diodes[1].Module;
                    modules[2] = Circuit.Diodes[2].Module;
                    modules[3] = Circuit.Diodes[3].Module;
                    modules[4] = Circuit.Diodes[1].Module;
                    modules[5] = Circuit.Diodes[3].Module;
                    break;
            }
            // Any type not listed above leaves all six slots null. Simulate has already rejected
            // NotSet.
            return modules;
        }

        /// <summary>
        /// 計算クラスで使用する結果を格納するインスタンスを作成します。
        /// </summary>
        private ModuleSimulationResult[] CreateCalcResultArray()
        {
            var moduleCount = 6;
            var calcResults = new ModuleSimulationResult[moduleCount];
            // Each slot gets its own new instance, and the calculations leave their output in
            // these objects. Every call site asks for a fresh array so that no values carry over
            // from an earlier run.
            for (var i = 0; i < calcResults.Length; i++)
            {
                calcResults[i] = new ModuleSimulationResult();
            }
            return calcResults;
        }

        /// <summary>
        /// 概要結果を取得します。
        /// </summary>
        private void SimulateSummary(SimulationResult result)
        {
            // Inputs and outputs are created for this pass only.
            var calcCondition = CreateCalcCondition();
            var modules = CreateModuleArray();
            var calcResults = CreateCalcResultArray();
            // The one-cycle and upper-temperature calculations run in this order on the same
            // arrays, so the second one receives the arrays already filled by the first. Each
            // wrapper throws InvalidOperationException if its calculation reports failure.
            _doCalculationOneCycle(calcCondition, modules, calcResults);
            _doCalculationTempUpper(calcCondition, modules, calcResults);

            //--- トランジスタの概要結果を作成する。 ---
            for (var i = 0; i < result.TransistorResults.Count; i++)
            {
                // Element position i is mapped to a calculation slot inside the setter, so several
                // elements can read the same slot.
                SetTransistorResultSummary(result.TransistorResults[i], i, calcResults);
            }
            //--- ダイオードの概要結果を作成する。 ---
            for (var i = 0; i < result.DiodeResults.Count; i++)
            {
                SetDiodeResultSummary(result.DiodeResults[i], i, calcResults);
            }
        }

        /// <summary>
        /// 概要結果のプロパティを値を取得し設定します。
        /// </summary>
        private void SetTransistorResultSummary(TransistorSimulationResult result, int transistorIndex, ModuleSimulationResult[] calcResults)
        {
            // Turns the element position into a slot. For example, under the NPC types transistor
            // 3 reads slot 0, the same slot as transistor 0. A position without a mapping throws.
            transistorIndex = ConvertCircuitElementIndex(transistorIndex);
            var calcResult = calcResults[transistorIndex];
            result.PValue = ConvertToDecimal(calcResult.dtPIGBT_rg);
            result.SwValue = ConvertToDecimal(calcResult.dtEon_Eoff_rg);
            result.DcValue = ConvertToDecimal(calcResult.dtPVCE_rg);
            result.SwOnValue = ConvertToDecimal(calcResult.dtEon_rg);
            result.SwOffValue = ConvertToDecimal(calcResult.dtEoff_rg);
            result.TjCAveValue = ConvertToDecimal(calcResult.dtdTjIGBT_rg);
            result.TjAveValue = ConvertToDecimal(calcResult.dtTjIGBT_rg);
            // Derived as dtTrMaxTemp minus dtTrTcmax, after a NaN or infinity on either side has
            // become 0. For example, 125 and 95 give 30.
            result.TjCMaxValue = ConvertToDecimal(calcResult.dtTrMaxTemp) - ConvertToDecimal(calcResult.dtTrTcmax);
            result.TjMaxValue = ConvertToDecimal(calcResult.dtTrMaxTemp);
        }


        /// <summary>
        /// 概要結果のプロパティを値を取得し設定します。
        /// </summary>
        private void SetDiodeResultSummary(DiodeSimulationResult result, int diodeIndex, ModuleSimulationResult[] calcResults)
        {
            // Uses the same mapping table as the transistors, so diode 2 under the NPC types reads
            // slot 1.
            diodeIndex = ConvertCircuitElementIndex(diodeIndex);
            var calcResult = calcResults[diodeIndex];
            result.PValue = ConvertToDecimal(calcResult.dtPFRD_rg);
            result.SwValue = ConvertToDecimal(calcResult.dtEdsw_rg);
            result.DcValue = ConvertToDecimal(calcResult.dtPVF_rg);
            result.TjCAveValue = ConvertToDecimal(calcResult.dtdTjFRD_rg);
            result.TjAveValue = ConvertToDecimal(calcResult.dtTjFRD_rg);
            // The same difference as for transistors, taken from the diode fields dtDiMaxTemp and
            // dtDiTcmax.
            result.TjCMaxValue = ConvertToDecimal(calcResult.dtDiMaxTemp) - ConvertToDecimal(calcResult.dtDiTcmax);
            result.TjMaxValue = ConvertToDecimal(calcResult.dtDiMaxTemp);
        }

        /// <summary>
        /// 電気角別のデータを取得します。
        /// </summary>
        private void SimulateAngle(SimulationResult result)
        {
            var calcCondition = CreateCalcCondition();
            var modules = CreateModuleArray();
            var calcResults = CreateCalcResultArray();
            // Unlike the summary and the ripple pass, only the one-cycle calculation runs before
            // the angle data is read.
            _doCalculationOneCycle(calcCondition, modules, calcResults);

            // The shared angle, time, current and voltage axis is taken from slot 0 alone, once
            // per result.
            SetResultAngleDetails(result, calcResults);

            //--- トランジスタの電気角別データを作成する。 ---
            for (var i = 0; i < result.TransistorResults.Count; i++)
            {
                // Angle details use i directly as the slot, without ConvertCircuitElementIndex, so
                // transistor i reads calcResults[i].
                SetTransistorResultAngleDetails(result.TransistorResults[i], i, calcResults);
            }
            //--- ダイオードの電気角別データを作成する。 ---
            for (var i = 0; i < result.DiodeResults.Count; i++)
            {
                SetDiodeResultAngleDetails(result.DiodeResults[i], i, calcResults);
            }
        }

        /// <summary>
        /// 電気角別のプロパティを値を取得し設定します。
        /// </summary>
        private void SetResultAngleDetails(SimulationResult result, ModuleSimulationResult[] calcResults)
        {
            // The one computed cycle is written AngleDetailCycleNumber times (2). Each copy's
            // angle and time are shifted by the cycle's last angle and last time, multiplied by
            // the copy number. For example, with a last angle of 6.28, a point at 0.5 gives 0.5
            // and then 6.78. Current and voltage are copied without a shift.
            for (var c = 0; c < AngleDetailCycleNumber; c++)
            {
                // The length comes from ltDivRad. ltTime, ltConIout and ltConVole are read at the
                // same index, so each needs at least as many entries. Last() on an empty list is
                // never reached because the loop doesn't run.
                for (var i = 0; i < calcResults[0].ltDivRad.Count; i++)
                {
                    var detail = new SimulationResultAngleDetail();
                    detail.AngleValue = ConvertToDecimal(calcResults[0].ltDivRad[i])
                        + (ConvertToDecimal(calcResults[0].ltDivRad.Last()) * c);
                    detail.TimeValue = ConvertToDecimal(calcResults[0].ltTime[i])
                        + (ConvertToDecimal(calcResults[0].ltTime.Last()) * c);
                    detail.CurrentValue = ConvertToDecimal(calcResults[0].ltConIout[i]);
                    detail.VoltageValue = ConvertToDecimal(calcResults[0].ltConVole[i]);
                    result.AngleDetails.Add(detail);
                }
            }
        }

        /// <summary>
        /// 1周期毎の損失のプロパティを値を取得し設定します。
        /// </summary>
        private void SetTransistorResultAngleDetails(CircuitElementSimulationResult result, int transistorIndex, ModuleSimulationResult[] calcResults)
        {
            // Uses ltDivRad.Count as the length and reads lt_Tr_Io and lt_Tr_Powerloss at the same
            // index. Both cycles write identical values, giving 2 × Count entries that line up one
            // for one with result.AngleDetails.
            var calcResult = calcResults[transistorIndex];
            for (var c = 0; c < AngleDetailCycleNumber; c++)
            {
                for (var i = 0; i < calcResult.ltDivRad.Count; i++)
                {
                    var detail = new CircuitElementSimulationResultAngleDetail();
                    detail.CurrentValue = ConvertToDecimal(calcResult.lt_Tr_Io[i]);
                    detail.PowerLossValue = ConvertToDecimal(calcResult.lt_Tr_Powerloss[i]);
                    result.AngleDetails.Add(detail);
                }
            }
        }

        /// <summary>
        /// 1周期毎の損失のプロパティを値を取得し設定します。
        /// </summary>
        private void SetDiodeResultAngleDetails(CircuitElementSimulationResult result, int diodeIndex, ModuleSimulationResult[] calcResults)
        {
            // Same layout as the transistor version, reading lt_Di_Io and lt_Di_Powerloss from
            // slot i.
            var calcResult = calcResults[diodeIndex];
            for (var c = 0; c < AngleDetailCycleNumber; c++)
            {
                for (var i = 0; i < calcResult.ltDivRad.Count; i++)
                {
                    var detail = new CircuitElementSimulationResultAngleDetail();
                    detail.CurrentValue = ConvertToDecimal(calcResult.lt_Di_Io[i]);
                    detail.PowerLossValue = ConvertToDecimal(calcResult.lt_Di_Powerloss[i]);
                    result.AngleDetails.Add(detail);
                }
            }
        }

        /// <summary>
        /// 電気角別の温度リプルのデータを取得します。
        /// </summary>
        private void SimulateAngle2(SimulationResult result)
        {
            var calcCondition = CreateCalcCondition();
            var modules = CreateModuleArray();
            var calcResults = CreateCalcResultArray();
            // As in the summary, the upper-temperature calculation runs after the one-cycle
            // calculation before any ripple list is read.
            _doCalculationOneCycle(calcCondition, modules, calcResults);
            _doCalculationTempUpper(calcCondition, modules, calcResults);

            SetResultAngleDetails2(result, calcResults);

            //--- トランジスタの電気角別の温度リプルのデータを作成する。 ---
            for (var i = 0; i < result.TransistorResults.Count; i++)
            {
                SetTransistorResultAngleDetails2(result.TransistorResults[i], i, calcResults);
            }
            //--- ダイオードの電気角別の温度リプルのデータを作成する。 ---
            for (var i = 0; i < result.DiodeResults.Count; i++)
            {
                SetDiodeResultAngleDetails2(result.DiodeResults[i], i, calcResults);
            }
        }

        /// <summary>
        /// 電気角別の温度リプルのプロパティを値を取得し設定します。
        /// </summary>
        private void SetResultAngleDetails2(SimulationResult result, ModuleSimulationResult[] calcResults)
        {
            // A single cycle only, with no repetition or shift. The lt_Temp_Rad count sets the
            // length, and lt_Temp_Time must have as many entries.
            for (var i = 0; i < calcResults[0].lt_Temp_Rad.Count; i++)
            {
                var detail = new SimulationResultAngleDetail2();
                detail.AngleValue = ConvertToDecimal(calcResults[0].lt_Temp_Rad[i]);
                // Time is multiplied by 1000 in double before the conversion. For example, 0.0025
                // becomes 2.5.
                detail.TimeValue = ConvertToDecimal(calcResults[0].lt_Temp_Time[i] * 1000);
                result.AngleDetails2.Add(detail);
            }
        }

        /// <summary>
        /// 電気角別の温度リプルのプロパティを値を取得し設定します。
        /// </summary>
        private void SetTransistorResultAngleDetails2(CircuitElementSimulationResult result, int transistorIndex, ModuleSimulationResult[] calcResults)
        {
            var calcResult = calcResults[transistorIndex];
            // The length comes from lt_Temp_Rad, so each element's list matches
            // result.AngleDetails2 entry for entry. lt_Tr_Temp and lt_Tr_Temp_Powerloss need at
            // least that many values.
            for (var i = 0; i < calcResult.lt_Temp_Rad.Count; i++)
            {
                var detail = new CircuitElementSimulationResultAngleDetail2();
                detail.TemperatureValue = ConvertToDecimal(calcResult.lt_Tr_Temp[i]);
                detail.PowerLossValue = ConvertToDecimal(calcResult.lt_Tr_Temp_Powerloss[i]);
                result.AngleDetails2.Add(detail);
            }
        }

        /// <summary>
        /// 電気角別の温度リプルのプロパティを値を取得し設定します。
        /// </summary>
        private void SetDiodeResultAngleDetails2(CircuitElementSimulationResult result, int diodeIndex, ModuleSimulationResult[] calcResults)
        {
            var calcResult = calcResults[diodeIndex];
            // Same as the transistor version, reading lt_Di_Temp and lt_Di_Temp_Powerloss from
            // slot i.
            for (var i = 0; i < calcResult.lt_Temp_Rad.Count; i++)
            {
                var detail = new CircuitElementSimulationResultAngleDetail2();
                detail.TemperatureValue = ConvertToDecimal(calcResult.lt_Di_Temp[i]);
                detail.PowerLossValue = ConvertToDecimal(calcResult.lt_Di_Temp_Powerloss[i]);
                result.AngleDetails2.Add(detail);
            }
        }

        /// <summary>
        /// 出力電流傾向のデータを取得します。
        /// </summary>
        private void SimulateIo(SimulationResult result)
        {
            // The condition and modules are built once for the whole sweep. Only dtInputArms
            // changes between points.
            var calcCondition = CreateCalcCondition();
            var modules = CreateModuleArray();
            var ioValues = new List<decimal>();
            // The step is IoValue divided by the partition number. Example: IoValue 100 with 10
            // partitions gives 10, 20, ... 100. Decimal arithmetic keeps the last step exactly at
            // IoValue, so it is included. An IoValue of 0 gives a zero step and no points, so only
            // the minimum current below is calculated.
            var ioPartitionPoint = Condition.IoValue / SimulationResult.IoValuePartitionNumber;
            // A negative IoValue also gives a negative step, so the loop condition fails at once
            // and only the minimum current is calculated.
            for (var ioValue = ioPartitionPoint; 0 < ioValue && ioValue <= Condition.IoValue; ioValue += ioPartitionPoint)
            {
                ioValues.Add(ioValue);
            }
            //--- 最低出力電流を追加する。 ---
            if ((ioValues.Count == 0) || (AdditionalIoMinValue < ioValues.Min()))
            {
                // 0.1 is put first only when the list is empty or its smallest point is above 0.1.
                // The Count check runs first, so Min is never called on an empty list. For
                // example, IoValue 100 in 10 steps starts at 10, so 0.1 is added; IoValue 0.5
                // starts at 0.05, so it is not.
                ioValues.Insert(0, AdditionalIoMinValue);
            }
            //--- 出力電流毎のトランジスタ・ダイオードの発熱特性データを作成する。 ---
            foreach (var ioValue in ioValues)
            {
                // Overwrites the current in the shared condition, and a new result array is made
                // for every point so that nothing carries over.
                calcCondition.dtInputArms = (double)ioValue;
                var calcResults = CreateCalcResultArray();
                _doCalculationOneCycle(calcCondition, modules, calcResults);
                // In this sweep the Tcmax calculation follows the one-cycle calculation, in place
                // of the upper-temperature calculation used by the summary.
                _doCalculationTcmax(modules, calcResults);

                // One entry per point goes to result.IoDetails, and each element adds one detail
                // per point, so entry k of every list belongs to the same current.
                SetResultIoDetail(result, ioValue);

                for (var i = 0; i < result.TransistorResults.Count; i++)
                {
                    // Slot i is read directly, as in the angle passes.
                    SetTransistorResultIoDetail(result.TransistorResults[i], i, calcResults);
                }
                for (var i = 0; i < result.DiodeResults.Count; i++)
                {
                    SetDiodeResultIoDetail(result.DiodeResults[i], i, calcResults);
                }
            }
        }

        /// <summary>
        /// 出力電流傾向のプロパティを値を取得し設定します。
        /// </summary>
        private void SetResultIoDetail(SimulationResult result, decimal ioValue)
        {
            var detail = new SimulationResultIoDetail();
            // Stores the exact decimal point, not the double that was sent to the calculation.
            detail.IoValue = ioValue;
            result.IoDetails.Add(detail);
        }

        /// <summary>
        /// 出力電流傾向のプロパティを値を取得し設定します。
        /// </summary>
        private void SetTransistorResultIoDetail(CircuitElementSimulationResult result, int transistorIndex, ModuleSimulationResult[] calcResults)
        {
            var calcResult = calcResults[transistorIndex];
            var detail = new CircuitElementSimulationResultIoDetail();
            // The power, temperature and rise values come from the _rg fields for the transistor,
            // and TcMax from dtTrTcmax, which the Tcmax calculation just produced.
            detail.PowerLossRgValue = ConvertToDecimal(calcResult.dtPIGBT_rg);
            detail.TemperatureRgValue = ConvertToDecimal(calcResult.dtTjIGBT_rg);
            detail.TemperatureRiseRgValue = ConvertToDecimal(calcResult.dtdTjIGBT_rg);
            detail.TcMaxValue = ConvertToDecimal(calcResult.dtTrTcmax);
            result.IoDetails.Add(detail);
        }

        /// <summary>
        /// 出力電流傾向のプロパティを値を取得し設定します。
        /// </summary>
        private void SetDiodeResultIoDetail(CircuitElementSimulationResult result, int diodeIndex, ModuleSimulationResult[] calcResults)
        {
            var calcResult = calcResults[diodeIndex];
            var detail = new CircuitElementSimulationResultIoDetail();
            // The diode counterpart reads the FRD fields, with TcMax taken from dtDiTcmax.
            detail.PowerLossRgValue = ConvertToDecimal(calcResult.dtPFRD_rg);
            detail.TemperatureRgValue = ConvertToDecimal(calcResult.dtTjFRD_rg);
            detail.TemperatureRiseRgValue = ConvertToDecimal(calcResult.dtdTjFRD_rg);
            detail.TcMaxValue = ConvertToDecimal(calcResult.dtDiTcmax);
            result.IoDetails.Add(detail);
        }

        /// <summary>
        /// 出力電流＆キャリア周波数傾向のデータを取得します。
        /// </summary>
        private void SimulateIo2(SimulationResult result)
        {
            var calcCondition = CreateCalcCondition();
            var modules = CreateModuleArray();
            var fcValue = 1;
            // The carrier frequency sent to the calculation is fixed at 1 for the whole sweep,
            // replacing Condition.FcValue from CreateCalcCondition.
            calcCondition.dtInputFc = fcValue;
            var ioValues = new List<decimal>();
            var ioPartitionPoint = Condition.IoValue / SimulationResult.IoValuePartitionNumber;
            // The sweep goes up to IoValue × 1.2. For example, IoValue 100 with 10 partitions
            // gives 10, 20, ... 120, twelve points. Decimal keeps 120 exact, so it is included. A
            // zero or negative IoValue gives no points.
            for (var ioValue = ioPartitionPoint; 0 < ioValue && ioValue <= (Condition.IoValue * IoValueScale); ioValue += ioPartitionPoint)
            {
                ioValues.Add(ioValue);
            }
            //--- 出力電流毎のキャリア周波数特性データを作成する。 ---
            foreach (var ioValue in ioValues)
            {
                calcCondition.dtInputArms = (double)ioValue;
                var calcResults = CreateCalcResultArray();
                // Only the one-cycle calculation runs before the frequency property calculation.
                // There is no temperature or Tcmax calculation in this sweep.
                _doCalculationOneCycle(calcCondition, modules, calcResults);

                // Points above IoValue are recorded at IoValue by SetResultIoDetail2, so 110 and
                // 120 appear as 100, while the element values are still calculated at the real
                // current.
                SetResultIoDetail2(result, ioValue);

                for (var i = 0; i < result.TransistorResults.Count; i++)
                {
                    // The frequency property calculation runs before each element is read, each
                    // time on the same arrays, so the element reads whatever the latest run left
                    // in its slot.
                    _doCalculationFcPropertyFromIc(calcCondition, modules, calcResults);
                    SetTransistorResultIoDetail2(result.TransistorResults[i], i, calcResults);
                }
                for (var i = 0; i < result.DiodeResults.Count; i++)
                {
                    _doCalculationFcPropertyFromIc(calcCondition, modules, calcResults);
                    SetDiodeResultIoDetail2(result.DiodeResults[i], i, calcResults);
                }
            }
            //--- 画面で指定した定格電流値を追加する。 ---
            SetResultIoDetail2(result, Condition.IoValue);
            //--- 最低キャリア周波数を追加する。 ---
            for (var i = 0; i < result.TransistorResults.Count; i++)
            {
                // After the sweep, one extra point is added: IoValue on result.IoDetails2 above,
                // and FcValue 0 here for each element. The lists stay the same length; for
                // example, twelve sweep points make thirteen entries in each list.
                var detail = new CircuitElementSimulationResultIoDetail2();
                detail.FcValue = AdditionalFcMinValue;
                result.TransistorResults[i].IoDetails2.Add(detail);
            }
            // The diodes get the same closing entry, so their IoDetails2 lists also stay aligned
            // with result.IoDetails2.
            for (var i = 0; i < result.DiodeResults.Count; i++)
            {
                var detail = new CircuitElementSimulationResultIoDetail2();
                detail.FcValue = AdditionalFcMinValue;
                result.DiodeResults[i].IoDetails2.Add(detail);
            }
        }

        /// <summary>
        /// 出力電流傾向のプロパティを値を取得し設定します。
        /// </summary>
        private void SetResultIoDetail2(SimulationResult result, decimal ioValue)
        {
            var detail = new SimulationResultIoDetail2();
            //--- 定格電流値(指定)以上は制限する。 ---
            if (Condition.IoValue < ioValue)
            {
                // A point above the set current is stored as the set current. For example, 120
                // with IoValue 100 stores 100.
                ioValue = Condition.IoValue;
            }
            detail.IoValue = ioValue;
            result.IoDetails2.Add(detail);
        }

        /// <summary>
        /// 出力電流傾向のプロパティを値を取得し設定します。
        /// </summary>
        private void SetTransistorResultIoDetail2(CircuitElementSimulationResult result, int transistorIndex, ModuleSimulationResult[] calcResults)
        {
            var calcResult = calcResults[transistorIndex];
            var detail = new CircuitElementSimulationResultIoDetail2();
            // dtTrFcProperty is read from slot i directly, without the summary's index mapping.
            detail.FcValue = ConvertToDecimal(calcResult.dtTrFcProperty);
            result.IoDetails2.Add(detail);
        }

        /// <summary>
        /// 出力電流傾向のプロパティを値を取得し設定します。
        /// </summary>
        private void SetDiodeResultIoDetail2(CircuitElementSimulationResult result, int diodeIndex, ModuleSimulationResult[] calcResults)
        {
            var calcResult = calcResults[diodeIndex];
            var detail = new CircuitElementSimulationResultIoDetail2();
            // The diode counterpart reads dtDiFcProperty from slot i.
            detail.FcValue = ConvertToDecimal(calcResult.dtDiFcProperty);
            result.IoDetails2.Add(detail);
        }

        /// <summary>
        /// 回路構成要素のインデックスを計算結果配列のインデックスに変換します。
        /// </summary>
        private int ConvertCircuitElementIndex(int index)
        {
            // Maps an element position to the slot whose results it shares. Under the NPC types,
            // positions 0 and 3 go to slot 0, 1 and 2 to slot 1, and 4 and 5 to slot 4. Under
            // ThreePhaseAnpc, 0 and 1 go to slot 0, and 2 and 3 to slot 2.
            switch (Circuit.Type)
            {
                case CircuitType.ThreePhaseNpcType1:
                case CircuitType.ThreePhaseNpcType2:
                    switch (index)
                    {
                        case 0: return 0;
                        case 1: return 1;
                        case 2: return 1;
                        case 3: return 0;
                        case 4: return 4;
                        case 5: return 4;
                    }
                    // A position outside the inner table breaks out to the throw below instead of
                    // returning.
                    break;
                case CircuitType.ThreePhaseAnpc:
                    switch (index)
                    {
                        case 0: return 0;
                        case 1: return 0;
                        case 2: return 2;
                        case 3: return 2;
                    }
                    break;
            }
            // Reached for any unmapped position and for any circuit type not listed. For example,
            // a seventh transistor, or a fifth under ThreePhaseAnpc, makes the summary throw.
            throw new InvalidOperationException("回路構成要素のインデックスが対応していません。");
        }

        /// <summary>
        /// 計算メソッドを回路の種類で切り替えます。
        /// </summary>
        private void UpdateCalculationMethods()
        {
            // All four are cleared first, so a null circuit or a type not listed leaves no
            // delegates from an earlier circuit.
            _doCalculationOneCycle = null;
            _doCalculationTempUpper = null;
            _doCalculationFcPropertyFromIc = null;
            _doCalculationTcmax = null;
            if (Circuit != null)
            {
                switch (Circuit.Type)
                {
                    case CircuitType.ThreePhaseNpcType1:
                    case CircuitType.ThreePhaseNpcType2:
                        // Each wrapper turns a false return from the calculation class into
                        // InvalidOperationException, so no caller has to check a return value.
                        _doCalculationOneCycle = (calcCondition, modules, calcResults) =>
                        {
                            if (!NPCCalculation.doCalculationOneCycle(calcCondition, modules, calcResults, 0))
                            {
                                throw new InvalidOperationException("計算に失敗しました。");
                            }
                        };
                        _doCalculationTempUpper = (calcCondition, modules, calcResults) =>
                        {
                            // doCalculationTempUpper takes modules, results and condition in that
                            // order. The wrapper keeps the common order for callers.
                            if (!NPCCalculation.doCalculationTempUpper(modules, calcResults, calcCondition))
                            {
                                throw new InvalidOperationException("計算に失敗しました。");
                            }
                        };
                        _doCalculationFcPropertyFromIc = (calcCondition, modules, calcResults) =>
                        {
                            if (!NPCCalculation.doCalculationFcPropertyFromIc(calcCondition, modules, calcResults))
                            {
                                throw new InvalidOperationException("計算に失敗しました。");
                            }
                        };
                        // The Tcmax calculation takes no condition, hence the two-argument
                        // delegate type.
                        _doCalculationTcmax = (modules, calcResults) =>
                        {
                            if (!NPCCalculation.doCalculationTcmax(modules, calcResults))
                            {
                                throw new InvalidOperationException("計算に失敗しました。");
                            }
                        };
                        break;
                    case CircuitType.ThreePhaseAnpc:
                        // The same four wrappers with the same exceptions, calling TNPCCalculation
                        // for this type.
                        _doCalculationOneCycle = (calcCondition, modules, calcResults) =>
                        {
                            if (!TNPCCalculation.doCalculationOneCycle(calcCondition, modules, calcResults, 0))
                            {
                                throw new InvalidOperationException("計算に失敗しました。");
                            }
                        };
                        _doCalculationTempUpper = (calcCondition, modules, calcResults) =>
                        {
                            if (!TNPCCalculation.doCalculationTempUpper(modules, calcResults, calcCondition))
                            {
                                throw new InvalidOperationException("計算に失敗しました。");
                            }
                        };
                        _doCalculationFcPropertyFromIc = (calcCondition, modules, calcResults) =>
                        {
                            if (!TNPCCalculation.doCalculationFcPropertyFromIc(calcCondition, modules, calcResults))
                            {
                                throw new InvalidOperationException("計算に失敗しました。");
                            }
                        };
                        _doCalculationTcmax = (modules, calcResults) =>
                        {
                            if (!TNPCCalculation.doCalculationTcmax(modules, calcResults))
                            {
                                throw new InvalidOperationException("計算に失敗しました。");
                            }
                        };
                        break;
                }
            }
        }

        /// <summary>
        /// double 値を decimal 型に変換します。非数と無限大は 0 にします。
        /// </summary>
        private decimal ConvertToDecimal(double value)
        {
            // NaN and both infinities become 0, so such a calculation value shows as 0 instead of
            // throwing.
            if (double.IsNaN(value))
            {
                return new decimal(0);
            }
            if (double.IsInfinity(value))
            {
                return new decimal(0);
            }
            // A finite value outside decimal's range still makes this cast throw
            // OverflowException.
            return (decimal)value;
        }
    }
}
