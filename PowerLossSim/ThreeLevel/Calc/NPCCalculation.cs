using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.GalleRex.PowerLossSim.Models;

namespace Jp.Co.GalleRex.PowerLossSim.ThreeLevel.Calc
{
    /// <summary>
    /// ThreeLevel(NPC)計算クラス
    /// </summary>
    public class NPCCalculation
    {
        /// <summary>
        /// シミュレーション条件入力値のダウンチェック処理
        /// </summary>
        /// <param name="simCon">シミュレーション条件</param>
        private static void checkSimulationCondition(SimulationCondition simCon)
        {
            // Raises fourteen inputs of the caller's SimulationCondition in place to at least
            // 0.0001, and the change is still visible to the caller after return. Because of this
            // floor, the later divisions by Fo and the gate resistances read from simCon never see
            // 0 or a negative number. dtInputPF is not among the fields. The floor also applies to
            // the case temperature, so a case temperature of −20 becomes 0.0001 before any method
            // uses it.
            simCon.dtInputV = checkLowerData(simCon.dtInputV);
            simCon.dtInputArms = checkLowerData(simCon.dtInputArms);
            simCon.dtInputM = checkLowerData(simCon.dtInputM);
            simCon.dtInputFc = checkLowerData(simCon.dtInputFc);
            simCon.dtInputFo = checkLowerData(simCon.dtInputFo);
            simCon.dtInputCaseTemp = checkLowerData(simCon.dtInputCaseTemp);
            simCon.dtInputGateRegisterTr1On = checkLowerData(simCon.dtInputGateRegisterTr1On);
            simCon.dtInputGateRegisterTr1Off = checkLowerData(simCon.dtInputGateRegisterTr1Off);
            simCon.dtInputGateRegisterTr2On = checkLowerData(simCon.dtInputGateRegisterTr2On);
            simCon.dtInputGateRegisterTr2Off = checkLowerData(simCon.dtInputGateRegisterTr2Off);
            simCon.dtInputGateRegisterTr3On = checkLowerData(simCon.dtInputGateRegisterTr3On);
            simCon.dtInputGateRegisterTr3Off = checkLowerData(simCon.dtInputGateRegisterTr3Off);
            simCon.dtInputGateRegisterTr4On = checkLowerData(simCon.dtInputGateRegisterTr4On);
            simCon.dtInputGateRegisterTr4Off = checkLowerData(simCon.dtInputGateRegisterTr4Off);
        }

        /// <summary>
        /// ダウンチェック処理
        /// </summary>
        /// <param name="dtInput">入力値</param>
        /// <returns>ダウンチェック後の入力値</returns>
        private static double checkLowerData(double dtInput)
        {
            // Any value below 0.0001, including 0 and negatives, comes back as exactly 0.0001. NaN
            // fails the comparison, so a NaN input is returned unchanged.
            if (dtInput < 0.0001)
            {
                //値が想定も得る可能性もある、0.0001を代替入力値とする。
                return 0.0001;
            }
            return dtInput;
        }

        /// <summary>
        /// 大きい数値入力取得メソッド
        /// </summary>
        /// <param name="dtIn">入力値</param>
        /// <param name="dtComp">比較対象</param>
        /// <returns></returns>
        private static double compareMax(double dtIn, double dtComp)
        {
            // On equal values dtIn is returned, which is the same number. If dtComp is NaN the
            // comparison is false and dtIn is kept, so a NaN sample is skipped; a NaN dtIn is kept
            // as it is.
            if (dtIn < dtComp)
            {
                return dtComp;
            }
            return dtIn;
        }

        /// <summary>
        /// 小さい数値入力取得メソッド
        /// </summary>
        /// <param name="dtIn">入力値</param>
        /// <param name="dtComp">比較対象</param>
        /// <returns></returns>
        private static double compareMin(double dtIn, double dtComp)
        {
            // Mirror of compareMax. Ties return dtIn, a NaN dtComp is skipped and a NaN dtIn is
            // kept.
            if (dtIn > dtComp)
            {
                return dtComp;
            }
            return dtIn;
        }

        /// <summary>
        /// 温度平均計算手続き
        /// </summary>
        /// <param name="modTmp">素子属性情報</param>
        /// <param name="modSimResult">モジュールシミュレーション情報</param>
        /// <returns>boolean</returns>
        public static bool doCalculationTempUpper(Models.ModuleEntity[] modTmp, ModuleSimulationResult[] modSimResult, SimulationCondition simCon)
        {
            // Runs before the try block, so a null simCon throws NullReferenceException to the
            // caller instead of returning false. Of the clamped inputs, this method reads only
            // dtInputCaseTemp.
            checkSimulationCondition(simCon);

            // Reads indexes 0 to 5 of both arrays and the first 360 entries of the lists that
            // doCalculationOneCycle filled. A shorter array or list throws, and the catch turns
            // that into false, possibly after the temperature lists have already been cleared.
            try
            {
                // Tr
                double dtRth_1 = double.Parse(modTmp[0].BaseInfo.R1TrPerR0Value.ToString());
                // Each value goes through ToString and double.Parse, so it must print in a form
                // that double.Parse accepts under the current culture. The eight values of a set
                // play different roles depending on InterpolationDegree. With degree 2, values 1–3
                // and 4–6 form two terms, each made of a coefficient, an exponent of time and a
                // divisor. With degree 4, values 1–4 are coefficients and 5–8 are the matching
                // time constants.
                double dtRth_2 = double.Parse(modTmp[0].BaseInfo.R2TrPerJ0Value.ToString());
                double dtRth_3 = double.Parse(modTmp[0].BaseInfo.R3TrPerT0Value.ToString());
                double dtRth_4 = double.Parse(modTmp[0].BaseInfo.R4TrPerR1Value.ToString());
                double dtRth_5 = double.Parse(modTmp[0].BaseInfo.T1TrPerJ1Value.ToString());
                double dtRth_6 = double.Parse(modTmp[0].BaseInfo.T2TrPerT1Value.ToString());
                double dtRth_7 = double.Parse(modTmp[0].BaseInfo.T3TrValue.ToString());
                double dtRth_8 = double.Parse(modTmp[0].BaseInfo.T4TrValue.ToString());

                // Di
                double dtRth_1a = double.Parse(modTmp[0].BaseInfo.R1aDiPerRd0Value.ToString());
                // Diode set of position 0. It follows the same eight roles, but its curve is later
                // multiplied by dtRthDi instead of dtRthTr.
                double dtRth_2a = double.Parse(modTmp[0].BaseInfo.R2aDiPerJd0Value.ToString());
                double dtRth_3a = double.Parse(modTmp[0].BaseInfo.R3aDiPerTd0Value.ToString());
                double dtRth_4a = double.Parse(modTmp[0].BaseInfo.R4aDiPerRd1Value.ToString());
                double dtRth_5a = double.Parse(modTmp[0].BaseInfo.T1aDiPerJd1Value.ToString());
                double dtRth_6a = double.Parse(modTmp[0].BaseInfo.T2aDiPerTd1Value.ToString());
                double dtRth_7a = double.Parse(modTmp[0].BaseInfo.T3aDiValue.ToString());
                double dtRth_8a = double.Parse(modTmp[0].BaseInfo.T4aDiValue.ToString());

                // Tr
                double dtRth_1_2 = double.Parse(modTmp[1].BaseInfo.R1TrPerR0Value.ToString());
                // Position 1 uses suffix _2; the transistor sets of positions 2 and 3 follow with
                // suffixes _3 and _4.
                double dtRth_2_2 = double.Parse(modTmp[1].BaseInfo.R2TrPerJ0Value.ToString());
                double dtRth_3_2 = double.Parse(modTmp[1].BaseInfo.R3TrPerT0Value.ToString());
                double dtRth_4_2 = double.Parse(modTmp[1].BaseInfo.R4TrPerR1Value.ToString());
                double dtRth_5_2 = double.Parse(modTmp[1].BaseInfo.T1TrPerJ1Value.ToString());
                double dtRth_6_2 = double.Parse(modTmp[1].BaseInfo.T2TrPerT1Value.ToString());
                double dtRth_7_2 = double.Parse(modTmp[1].BaseInfo.T3TrValue.ToString());
                double dtRth_8_2 = double.Parse(modTmp[1].BaseInfo.T4TrValue.ToString());

                // Di
                double dtRth_1a_2 = double.Parse(modTmp[1].BaseInfo.R1aDiPerRd0Value.ToString());
                double dtRth_2a_2 = double.Parse(modTmp[1].BaseInfo.R2aDiPerJd0Value.ToString());
                double dtRth_3a_2 = double.Parse(modTmp[1].BaseInfo.R3aDiPerTd0Value.ToString());
                double dtRth_4a_2 = double.Parse(modTmp[1].BaseInfo.R4aDiPerRd1Value.ToString());
                double dtRth_5a_2 = double.Parse(modTmp[1].BaseInfo.T1aDiPerJd1Value.ToString());
                double dtRth_6a_2 = double.Parse(modTmp[1].BaseInfo.T2aDiPerTd1Value.ToString());
                double dtRth_7a_2 = double.Parse(modTmp[1].BaseInfo.T3aDiValue.ToString());
                double dtRth_8a_2 = double.Parse(modTmp[1].BaseInfo.T4aDiValue.ToString());

                // Tr
                double dtRth_1_3 = double.Parse(modTmp[2].BaseInfo.R1TrPerR0Value.ToString());
                double dtRth_2_3 = double.Parse(modTmp[2].BaseInfo.R2TrPerJ0Value.ToString());
                double dtRth_3_3 = double.Parse(modTmp[2].BaseInfo.R3TrPerT0Value.ToString());
                double dtRth_4_3 = double.Parse(modTmp[2].BaseInfo.R4TrPerR1Value.ToString());
                double dtRth_5_3 = double.Parse(modTmp[2].BaseInfo.T1TrPerJ1Value.ToString());
                double dtRth_6_3 = double.Parse(modTmp[2].BaseInfo.T2TrPerT1Value.ToString());
                double dtRth_7_3 = double.Parse(modTmp[2].BaseInfo.T3TrValue.ToString());
                double dtRth_8_3 = double.Parse(modTmp[2].BaseInfo.T4TrValue.ToString());

                // Di
                double dtRth_1a_3 = double.Parse(modTmp[2].BaseInfo.R1aDiPerRd0Value.ToString());
                double dtRth_2a_3 = double.Parse(modTmp[2].BaseInfo.R2aDiPerJd0Value.ToString());
                double dtRth_3a_3 = double.Parse(modTmp[2].BaseInfo.R3aDiPerTd0Value.ToString());
                double dtRth_4a_3 = double.Parse(modTmp[2].BaseInfo.R4aDiPerRd1Value.ToString());
                double dtRth_5a_3 = double.Parse(modTmp[2].BaseInfo.T1aDiPerJd1Value.ToString());
                double dtRth_6a_3 = double.Parse(modTmp[2].BaseInfo.T2aDiPerTd1Value.ToString());
                double dtRth_7a_3 = double.Parse(modTmp[2].BaseInfo.T3aDiValue.ToString());
                double dtRth_8a_3 = double.Parse(modTmp[2].BaseInfo.T4aDiValue.ToString());

                // Tr
                double dtRth_1_4 = double.Parse(modTmp[3].BaseInfo.R1TrPerR0Value.ToString());
                double dtRth_2_4 = double.Parse(modTmp[3].BaseInfo.R2TrPerJ0Value.ToString());
                double dtRth_3_4 = double.Parse(modTmp[3].BaseInfo.R3TrPerT0Value.ToString());
                double dtRth_4_4 = double.Parse(modTmp[3].BaseInfo.R4TrPerR1Value.ToString());
                double dtRth_5_4 = double.Parse(modTmp[3].BaseInfo.T1TrPerJ1Value.ToString());
                double dtRth_6_4 = double.Parse(modTmp[3].BaseInfo.T2TrPerT1Value.ToString());
                double dtRth_7_4 = double.Parse(modTmp[3].BaseInfo.T3TrValue.ToString());
                double dtRth_8_4 = double.Parse(modTmp[3].BaseInfo.T4TrValue.ToString());

                // Di
                double dtRth_1_5 = double.Parse(modTmp[3].BaseInfo.R1aDiPerRd0Value.ToString());
                // The diode set of position 3 is named with suffix _5, not _4, and the diode-only
                // positions 4 and 5 use _6 and _7. A suffix is therefore not a position number;
                // the formulas for dtZthDi4, dtZthDi5 and dtZthDi6 refer to these names.
                double dtRth_2_5 = double.Parse(modTmp[3].BaseInfo.R2aDiPerJd0Value.ToString());
                double dtRth_3_5 = double.Parse(modTmp[3].BaseInfo.R3aDiPerTd0Value.ToString());
                double dtRth_4_5 = double.Parse(modTmp[3].BaseInfo.R4aDiPerRd1Value.ToString());
                double dtRth_5_5 = double.Parse(modTmp[3].BaseInfo.T1aDiPerJd1Value.ToString());
                double dtRth_6_5 = double.Parse(modTmp[3].BaseInfo.T2aDiPerTd1Value.ToString());
                double dtRth_7_5 = double.Parse(modTmp[3].BaseInfo.T3aDiValue.ToString());
                double dtRth_8_5 = double.Parse(modTmp[3].BaseInfo.T4aDiValue.ToString());

                // 5
                double dtRth_1_6 = double.Parse(modTmp[4].BaseInfo.R1aDiPerRd0Value.ToString());
                // Positions 4 and 5 read only diode parameters, matching result objects that carry
                // only diode temperature lists.
                double dtRth_2_6 = double.Parse(modTmp[4].BaseInfo.R2aDiPerJd0Value.ToString());
                double dtRth_3_6 = double.Parse(modTmp[4].BaseInfo.R3aDiPerTd0Value.ToString());
                double dtRth_4_6 = double.Parse(modTmp[4].BaseInfo.R4aDiPerRd1Value.ToString());
                double dtRth_5_6 = double.Parse(modTmp[4].BaseInfo.T1aDiPerJd1Value.ToString());
                double dtRth_6_6 = double.Parse(modTmp[4].BaseInfo.T2aDiPerTd1Value.ToString());
                double dtRth_7_6 = double.Parse(modTmp[4].BaseInfo.T3aDiValue.ToString());
                double dtRth_8_6 = double.Parse(modTmp[4].BaseInfo.T4aDiValue.ToString());

                // 6
                double dtRth_1_7 = double.Parse(modTmp[5].BaseInfo.R1aDiPerRd0Value.ToString());
                double dtRth_2_7 = double.Parse(modTmp[5].BaseInfo.R2aDiPerJd0Value.ToString());
                double dtRth_3_7 = double.Parse(modTmp[5].BaseInfo.R3aDiPerTd0Value.ToString());
                double dtRth_4_7 = double.Parse(modTmp[5].BaseInfo.R4aDiPerRd1Value.ToString());
                double dtRth_5_7 = double.Parse(modTmp[5].BaseInfo.T1aDiPerJd1Value.ToString());
                double dtRth_6_7 = double.Parse(modTmp[5].BaseInfo.T2aDiPerTd1Value.ToString());
                double dtRth_7_7 = double.Parse(modTmp[5].BaseInfo.T3aDiValue.ToString());
                double dtRth_8_7 = double.Parse(modTmp[5].BaseInfo.T4aDiValue.ToString());

                // RthTrValue and RthDiValue scale the whole curve. For long times a degree-4 curve
                // approaches this factor times the sum of its four coefficients. The baseline
                // temperature below uses these values alone, multiplied by the mean loss.
                double dtRthTr = double.Parse(modTmp[0].BaseInfo.RthTrValue.ToString());
                double dtRthDi = double.Parse(modTmp[0].BaseInfo.RthDiValue.ToString());

                double dtRthTr_2 = double.Parse(modTmp[1].BaseInfo.RthTrValue.ToString());
                double dtRthDi_2 = double.Parse(modTmp[1].BaseInfo.RthDiValue.ToString());

                double dtRthTr_3 = double.Parse(modTmp[2].BaseInfo.RthTrValue.ToString());
                double dtRthDi_3 = double.Parse(modTmp[2].BaseInfo.RthDiValue.ToString());

                double dtRthTr_4 = double.Parse(modTmp[3].BaseInfo.RthTrValue.ToString());
                double dtRthDi_4 = double.Parse(modTmp[3].BaseInfo.RthDiValue.ToString());
                double dtRthDi_5 = double.Parse(modTmp[4].BaseInfo.RthDiValue.ToString());
                double dtRthDi_6 = double.Parse(modTmp[5].BaseInfo.RthDiValue.ToString());
                // The contact resistance of each position enters only the constant baseline
                // temperature, where it is multiplied by the position's summed mean loss. The
                // transient sum below does not use it.
                double dtRthSi = double.Parse(modTmp[0].BaseInfo.ThermalContactResistanceValue.ToString());
                double dtRthSi_2 = double.Parse(modTmp[1].BaseInfo.ThermalContactResistanceValue.ToString());
                double dtRthSi_3 = double.Parse(modTmp[2].BaseInfo.ThermalContactResistanceValue.ToString());
                double dtRthSi_4 = double.Parse(modTmp[3].BaseInfo.ThermalContactResistanceValue.ToString());
                double dtRthSi_5 = double.Parse(modTmp[4].BaseInfo.ThermalContactResistanceValue.ToString());
                double dtRthSi_6 = double.Parse(modTmp[5].BaseInfo.ThermalContactResistanceValue.ToString());

                // Only degrees 2 and 4 select a formula below. Any other value leaves that
                // position's Zth at 0 for every step, so its temperature stays at the baseline for
                // all 720 steps.
                int intInterpolationDegree = modTmp[0].BaseInfo.InterpolationDegree;
                int intInterpolationDegree_2 = modTmp[1].BaseInfo.InterpolationDegree;
                int intInterpolationDegree_3 = modTmp[2].BaseInfo.InterpolationDegree;
                int intInterpolationDegree_4 = modTmp[3].BaseInfo.InterpolationDegree;
                int intInterpolationDegree_5 = modTmp[4].BaseInfo.InterpolationDegree;
                int intInterpolationDegree_6 = modTmp[5].BaseInfo.InterpolationDegree;

                // The time, loss and Zth lists each end with 720 entries, indexed by step,
                // covering two copies of the one-period data.
                List<double> ltTime = new List<double>();
                List<double> ltTrPowerLoss1 = new List<double>();
                List<double> ltDiPowerLoss1 = new List<double>();
                List<double> ltTrPowerLoss2 = new List<double>();
                List<double> ltDiPowerLoss2 = new List<double>();
                List<double> ltTrPowerLoss3 = new List<double>();
                List<double> ltDiPowerLoss3 = new List<double>();
                List<double> ltTrPowerLoss4 = new List<double>();
                List<double> ltDiPowerLoss4 = new List<double>();
                List<double> ltDiPowerLoss5 = new List<double>();
                List<double> ltDiPowerLoss6 = new List<double>();
                List<double> ltZthTr1 = new List<double>();
                List<double> ltZthDi1 = new List<double>();
                List<double> ltZthTr2 = new List<double>();
                List<double> ltZthDi2 = new List<double>();
                List<double> ltZthTr3 = new List<double>();
                List<double> ltZthDi3 = new List<double>();
                List<double> ltZthTr4 = new List<double>();
                List<double> ltZthDi4 = new List<double>();
                List<double> ltZthDi5 = new List<double>();
                List<double> ltZthDi6 = new List<double>();

                // All ten start temperatures equal the clamped case temperature, and no later line
                // changes them.
                double dtTempBaseTrTr1 = simCon.dtInputCaseTemp;
                double dtTempBaseTrDi1 = simCon.dtInputCaseTemp;
                double dtTempBaseTrTr2 = simCon.dtInputCaseTemp;
                double dtTempBaseTrDi2 = simCon.dtInputCaseTemp;
                double dtTempBaseTrTr3 = simCon.dtInputCaseTemp;
                double dtTempBaseTrDi3 = simCon.dtInputCaseTemp;
                double dtTempBaseTrTr4 = simCon.dtInputCaseTemp;
                double dtTempBaseTrDi4 = simCon.dtInputCaseTemp;
                double dtTempBaseTrDi5 = simCon.dtInputCaseTemp;
                double dtTempBaseTrDi6 = simCon.dtInputCaseTemp;
                // dtTempXY holds position X, with Y = 1 for the transistor and 2 for the diode.
                // Each step recomputes them from the baseline, so nothing carries over from one
                // step to the next.
                double dtTemp11 = 0;
                double dtTemp12 = 0;
                double dtTemp21 = 0;
                double dtTemp22 = 0;
                double dtTemp31 = 0;
                double dtTemp32 = 0;
                double dtTemp41 = 0;
                double dtTemp42 = 0;
                double dtTemp52 = 0;
                double dtTemp62 = 0;

                #region 工数210130 ストレス変わりシミュレーション対応 処理修正
                // RG可変前の温度設定
                double dtPIGBTBase = modSimResult[0].dtPIGBT_rg;
                // The _rg totals left by doCalculationOneCycle equal, up to rounding, the mean of
                // the 360 per-step values in lt_Tr_Powerloss or lt_Di_Powerloss. This holds
                // because calcPowerLoss adds each step's energy times Fo/1000, which works out to
                // that step's loss divided by 360. They serve as the steady loss around which the
                // per-step changes below are superposed.
                double dtPFRDBase = modSimResult[0].dtPFRD_rg;
                double dtPIGBTBase_2 = modSimResult[1].dtPIGBT_rg;
                double dtPFRDBase_2 = modSimResult[1].dtPFRD_rg;
                double dtPIGBTBase_3 = modSimResult[2].dtPIGBT_rg;
                double dtPFRDBase_3 = modSimResult[2].dtPFRD_rg;
                double dtPIGBTBase_4 = modSimResult[3].dtPIGBT_rg;
                double dtPFRDBase_4 = modSimResult[3].dtPFRD_rg;
                double dtPFRDBase_5 = modSimResult[4].dtPFRD_rg;
                double dtPFRDBase_6 = modSimResult[5].dtPFRD_rg;
                #endregion
                // Steps 0–359 and steps 360–719 both take entries 0–359 of the one-period lists,
                // so the loss pattern repeats for a second period. Every list read here needs at
                // least 360 entries.
                for (int cnt = 0; cnt < 360 * 2; cnt++)
                {
                    // 奇数・偶数周期の同時計算する
                    int intCnt = cnt;
                    // Folds the second period back onto the first; for example, cnt 365 reads
                    // entry 5.
                    if (cnt >= 360)
                    {
                        intCnt = cnt - 360;
                    }
                    // ltTime holds each step's center time in milliseconds, and dividing by 1000
                    // gives seconds. For Fo = 50 a step lasts 55.556 µs, so entry 0 (center 0.5°)
                    // is 0.02778 ms and becomes 0.00002778 s.
                    double dtCalcTime = modSimResult[0].ltTime[intCnt] / 1000;
                    if (cnt >= 360)
                    {
                        // The second copy is shifted by the last center time, which is 359.5
                        // steps. For Fo = 50 that is 0.019972 s, so step 360 falls at 0.00002778 +
                        // 0.019972 ≈ 0.02 s.
                        dtCalcTime = dtCalcTime + modSimResult[0].ltTime[360 - 1] / 1000;
                    }
                    ltTime.Add(dtCalcTime);
                    // Losses are copied unchanged, so the second period repeats the first value
                    // for value.
                    ltTrPowerLoss1.Add(modSimResult[0].lt_Tr_Powerloss[intCnt]);
                    ltDiPowerLoss1.Add(modSimResult[0].lt_Di_Powerloss[intCnt]);
                    ltTrPowerLoss2.Add(modSimResult[1].lt_Tr_Powerloss[intCnt]);
                    ltDiPowerLoss2.Add(modSimResult[1].lt_Di_Powerloss[intCnt]);
                    ltTrPowerLoss3.Add(modSimResult[2].lt_Tr_Powerloss[intCnt]);
                    ltDiPowerLoss3.Add(modSimResult[2].lt_Di_Powerloss[intCnt]);
                    ltTrPowerLoss4.Add(modSimResult[3].lt_Tr_Powerloss[intCnt]);
                    ltDiPowerLoss4.Add(modSimResult[3].lt_Di_Powerloss[intCnt]);
                    ltDiPowerLoss5.Add(modSimResult[4].lt_Di_Powerloss[intCnt]);
                    ltDiPowerLoss6.Add(modSimResult[5].lt_Di_Powerloss[intCnt]);
                }

                // Writes the list count, 720 after the loop above, to the console on every call,
                // whatever the log flag of doCalculationOneCycle.
                Console.WriteLine(ltTime.Count);
                // Builds one Zth value per position for each index i. The convolution below reads
                // index j as the response j+1 steps after a loss change.
                for (int i = 0; i < 720; i++)
                {
                    // 経過時間
                    double dtTime = ltTime[i];
                    double dtBase = (i + 1) - 0.5;
                    // For i below 360, ltTime[i] is the center of step i, at (i + 0.5) step
                    // lengths, and scaling by (i + 1)/(i + 0.5) moves it to the step's end.
                    // Example with a 55.556 µs step: i = 0 gives 0.00002778 × 1/0.5 = 0.00005556
                    // s, and i = 9 gives 0.0005278 × 10/9.5 = 0.0005556 s.
                    dtTime = dtTime * (i + 1) / dtBase;

                    // IGBTの温度
                    double dtZthTr1 = 0;
                    double dtZthDi1 = 0;
                    double dtZthTr2 = 0;
                    double dtZthDi2 = 0;

                    if (intInterpolationDegree == 2)
                    {
                        // Sum of two stretched exponentials, each term being coefficient × (1 −
                        // exp(−t^exponent / divisor)), so both terms vanish at t = 0. Example with
                        // coefficient 0.6, exponent 1, divisor 0.01 and t = 0.01 s: 0.6 × (1 −
                        // e^−1) ≈ 0.379, before the RthTr factor.
                        dtZthTr1 =
                            (dtRth_1 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2) / dtRth_3))
                            + dtRth_4 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5) / dtRth_6)))
                            * dtRthTr;
                        dtZthDi1 =
                            (dtRth_1a * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2a) / dtRth_3a))
                            + dtRth_4a * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5a) / dtRth_6a)))
                            * dtRthDi;
                    }
                    else if (intInterpolationDegree == 4)
                    {
                        // Four terms of the form coefficient × (1 − exp(−t / time constant)). A
                        // term reaches about 63% of its coefficient when t equals its time
                        // constant. A time constant of 0 gives −Infinity inside Exp, so the term
                        // becomes the full coefficient without any exception.
                        dtZthTr1 =
                            (dtRth_1 * (1 - Math.Exp(-1 * dtTime / dtRth_5))
                            + dtRth_2 * (1 - Math.Exp(-1 * dtTime / dtRth_6))
                            + dtRth_3 * (1 - Math.Exp(-1 * dtTime / dtRth_7))
                            + dtRth_4 * (1 - Math.Exp(-1 * dtTime / dtRth_8)))
                            * dtRthTr;
                        dtZthDi1 =
                            (dtRth_1a * (1 - Math.Exp(-1 * dtTime / dtRth_5a))
                            + dtRth_2a * (1 - Math.Exp(-1 * dtTime / dtRth_6a))
                            + dtRth_3a * (1 - Math.Exp(-1 * dtTime / dtRth_7a))
                            + dtRth_4a * (1 - Math.Exp(-1 * dtTime / dtRth_8a)))
                            * dtRthDi;
                    }
                    // Position 1 makes the same choice with its own _2 values. Each position's
                    // degree is checked separately, so positions may use different formulas in one
                    // run.
                    if (intInterpolationDegree_2 == 2)
                    {
                        dtZthTr2 =
                            (dtRth_1_2 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2_2) / dtRth_3_2))
                            + dtRth_4_2 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5_2) / dtRth_6_2)))
                            * dtRthTr_2;
                        dtZthDi2 =
                            (dtRth_1a_2 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2a_2) / dtRth_3a_2))
                            + dtRth_4a_2 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5a_2) / dtRth_6a_2)))
                            * dtRthDi_2;
                    }
                    else if (intInterpolationDegree_2 == 4)
                    {
                        dtZthTr2 =
                            (dtRth_1_2 * (1 - Math.Exp(-1 * dtTime / dtRth_5_2))
                            + dtRth_2_2 * (1 - Math.Exp(-1 * dtTime / dtRth_6_2))
                            + dtRth_3_2 * (1 - Math.Exp(-1 * dtTime / dtRth_7_2))
                            + dtRth_4_2 * (1 - Math.Exp(-1 * dtTime / dtRth_8_2)))
                            * dtRthTr_2;
                        dtZthDi2 =
                            (dtRth_1a_2 * (1 - Math.Exp(-1 * dtTime / dtRth_5a_2))
                            + dtRth_2a_2 * (1 - Math.Exp(-1 * dtTime / dtRth_6a_2))
                            + dtRth_3a_2 * (1 - Math.Exp(-1 * dtTime / dtRth_7a_2))
                            + dtRth_4a_2 * (1 - Math.Exp(-1 * dtTime / dtRth_8a_2)))
                            * dtRthDi_2;
                    }

                    double dtZthTr3 = 0;
                    double dtZthDi3 = 0;
                    double dtZthTr4 = 0;
                    double dtZthDi4 = 0;

                    // Positions 2 and 3 repeat the pattern with suffixes _3 and _4 for the
                    // transistor.
                    if (intInterpolationDegree_3 == 2)
                    {
                        dtZthTr3 =
                            (dtRth_1_3 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2_3) / dtRth_3_3))
                            + dtRth_4_3 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5_3) / dtRth_6_3)))
                            * dtRthTr_3;
                        dtZthDi3 =
                            (dtRth_1a_3 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2a_3) / dtRth_3a_3))
                            + dtRth_4a_3 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5a_3) / dtRth_6a_3)))
                            * dtRthDi_3;
                    }
                    else if (intInterpolationDegree_3 == 4)
                    {
                        dtZthTr3 =
                            (dtRth_1_3 * (1 - Math.Exp(-1 * dtTime / dtRth_5_3))
                            + dtRth_2_3 * (1 - Math.Exp(-1 * dtTime / dtRth_6_3))
                            + dtRth_3_3 * (1 - Math.Exp(-1 * dtTime / dtRth_7_3))
                            + dtRth_4_3 * (1 - Math.Exp(-1 * dtTime / dtRth_8_3)))
                            * dtRthTr_3;
                        dtZthDi3 =
                            (dtRth_1a_3 * (1 - Math.Exp(-1 * dtTime / dtRth_5a_3))
                            + dtRth_2a_3 * (1 - Math.Exp(-1 * dtTime / dtRth_6a_3))
                            + dtRth_3a_3 * (1 - Math.Exp(-1 * dtTime / dtRth_7a_3))
                            + dtRth_4a_3 * (1 - Math.Exp(-1 * dtTime / dtRth_8a_3)))
                            * dtRthDi_3;
                    }
                    if (intInterpolationDegree_4 == 2)
                    {
                        dtZthTr4 =
                            (dtRth_1_4 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2_4) / dtRth_3_4))
                            + dtRth_4_4 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5_4) / dtRth_6_4)))
                            * dtRthTr_4;
                        // The diode of position 3 takes the _5 set together with dtRthDi_4.
                        dtZthDi4 =
                            (dtRth_1_5 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2_5) / dtRth_3_5))
                            + dtRth_4_5 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5_5) / dtRth_6_5)))
                            * dtRthDi_4;
                    }
                    else if (intInterpolationDegree_4 == 4)
                    {
                        dtZthTr4 =
                            (dtRth_1_4 * (1 - Math.Exp(-1 * dtTime / dtRth_5_4))
                            + dtRth_2_4 * (1 - Math.Exp(-1 * dtTime / dtRth_6_4))
                            + dtRth_3_4 * (1 - Math.Exp(-1 * dtTime / dtRth_7_4))
                            + dtRth_4_4 * (1 - Math.Exp(-1 * dtTime / dtRth_8_4)))
                            * dtRthTr_4;
                        dtZthDi4 =
                            (dtRth_1_5 * (1 - Math.Exp(-1 * dtTime / dtRth_5_5))
                            + dtRth_2_5 * (1 - Math.Exp(-1 * dtTime / dtRth_6_5))
                            + dtRth_3_5 * (1 - Math.Exp(-1 * dtTime / dtRth_7_5))
                            + dtRth_4_5 * (1 - Math.Exp(-1 * dtTime / dtRth_8_5)))
                            * dtRthDi_4;
                    }

                    double dtZthDi5 = 0;
                    double dtZthDi6 = 0;

                    // Diode-only positions 4 and 5 get a diode curve only, chosen by their own
                    // degree.
                    if (intInterpolationDegree_5 == 2)
                    {
                        dtZthDi5 =
                            (dtRth_1_6 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2_6) / dtRth_3_6))
                            + dtRth_4_6 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5_6) / dtRth_6_6)))
                            * dtRthDi_5;
                    }
                    else if (intInterpolationDegree_5 == 4)
                    {
                        dtZthDi5 =
                            (dtRth_1_6 * (1 - Math.Exp(-1 * dtTime / dtRth_5_6))
                            + dtRth_2_6 * (1 - Math.Exp(-1 * dtTime / dtRth_6_6))
                            + dtRth_3_6 * (1 - Math.Exp(-1 * dtTime / dtRth_7_6))
                            + dtRth_4_6 * (1 - Math.Exp(-1 * dtTime / dtRth_8_6)))
                            * dtRthDi_5;
                    }
                    if (intInterpolationDegree_6 == 2)
                    {
                        dtZthDi6 =
                            (dtRth_1_7 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_2_7) / dtRth_3_7))
                            + dtRth_4_7 * (1 - Math.Exp(-1 * Math.Pow(dtTime, dtRth_5_7) / dtRth_6_7)))
                            * dtRthDi_6;
                    }
                    else if (intInterpolationDegree_6 == 4)
                    {
                        dtZthDi6 =
                            (dtRth_1_7 * (1 - Math.Exp(-1 * dtTime / dtRth_5_7))
                            + dtRth_2_7 * (1 - Math.Exp(-1 * dtTime / dtRth_6_7))
                            + dtRth_3_7 * (1 - Math.Exp(-1 * dtTime / dtRth_7_7))
                            + dtRth_4_7 * (1 - Math.Exp(-1 * dtTime / dtRth_8_7)))
                            * dtRthDi_6;
                    }

                    // Appending keeps index j of every Zth list aligned with loop index i above.
                    ltZthTr1.Add(dtZthTr1);
                    ltZthDi1.Add(dtZthDi1);
                    ltZthTr2.Add(dtZthTr2);
                    ltZthDi2.Add(dtZthDi2);
                    ltZthTr3.Add(dtZthTr3);
                    ltZthDi3.Add(dtZthDi3);
                    ltZthTr4.Add(dtZthTr4);
                    ltZthDi4.Add(dtZthDi4);
                    ltZthDi5.Add(dtZthDi5);
                    ltZthDi6.Add(dtZthDi6);
                }

                // RG可変前のRGT値を初期化
                for (int cnt = 0; cnt < 6; cnt++)
                {
                    // The temperature lists are emptied before the 720 appends below, so repeated
                    // calls do not pile up entries. Positions 4 and 5 never receive transistor
                    // values, so their lt_Tr_Temp and lt_Tr_Temp_Powerloss stay empty.
                    modSimResult[cnt].lt_Tr_Temp.Clear();
                    modSimResult[cnt].lt_Di_Temp.Clear();
                    modSimResult[cnt].lt_Temp_Rad.Clear();
                    modSimResult[cnt].lt_Temp_Time.Clear();
                    modSimResult[cnt].lt_Tr_Temp_Powerloss.Clear();
                    modSimResult[cnt].lt_Di_Temp_Powerloss.Clear();
                }

                // For each step i, the temperature is the steady value from the mean loss plus the
                // superposed response to every loss change from step 0 to step i. The nested loop
                // makes about 260,000 inner passes for 720 steps.
                for (int i = 0; i < 720; i++)
                {
                    // 経過時間
                    double dtTime = ltTime[i];
                    double dtBase = (i + 1) - 0.5;
                    // Same end-of-step time as in the Zth loop; here it is only stored in
                    // lt_Temp_Time.
                    dtTime = dtTime * (i + 1) / dtBase;

                    // 計算
                    dtTemp11 = dtTempBaseTrTr1 + dtPIGBTBase * dtRthTr + dtRthSi * (dtPIGBTBase + dtPFRDBase);
                    // Baseline = case temperature + own mean loss × own Rth + contact resistance ×
                    // both mean losses of the position. Example: case 80, mean transistor loss
                    // 100, mean diode loss 40, RthTr 0.2, RthDi 0.5 and contact 0.05. The
                    // transistor gets 80 + 20 + 7 = 107, and the diode gets 80 + 20 + 7 = 107 as
                    // well.
                    dtTemp12 = dtTempBaseTrDi1 + dtPFRDBase * dtRthDi + dtRthSi * (dtPIGBTBase + dtPFRDBase);
                    dtTemp21 = dtTempBaseTrTr2 + dtPIGBTBase_2 * dtRthTr_2 + dtRthSi_2 * (dtPIGBTBase_2 + dtPFRDBase_2);
                    dtTemp22 = dtTempBaseTrDi2 + dtPFRDBase_2 * dtRthDi_2 + dtRthSi_2 * (dtPIGBTBase_2 + dtPFRDBase_2);
                    dtTemp31 = dtTempBaseTrTr3 + dtPIGBTBase_3 * dtRthTr_3 + dtRthSi_3 * (dtPIGBTBase_3 + dtPFRDBase_3);
                    dtTemp32 = dtTempBaseTrDi3 + dtPFRDBase_3 * dtRthDi_3 + dtRthSi_3 * (dtPIGBTBase_3 + dtPFRDBase_3);
                    dtTemp41 = dtTempBaseTrTr4 + dtPIGBTBase_4 * dtRthTr_4 + dtRthSi_4 * (dtPIGBTBase_4 + dtPFRDBase_4);
                    dtTemp42 = dtTempBaseTrDi4 + dtPFRDBase_4 * dtRthDi_4 + dtRthSi_4 * (dtPIGBTBase_4 + dtPFRDBase_4);
                    // Diode-only positions add only their own diode loss through the contact
                    // resistance.
                    dtTemp52 = dtTempBaseTrDi5 + dtPFRDBase_5 * dtRthDi_5 + dtRthSi_5 * dtPFRDBase_5;
                    dtTemp62 = dtTempBaseTrDi6 + dtPFRDBase_6 * dtRthDi_6 + dtRthSi_6 * dtPFRDBase_6;
                    // The ten sums restart at 0 for each i and end up holding the transient part
                    // for that step.
                    double dtD1 = 0, dtD2 = 0, dtD3 = 0, dtD4 = 0, dtD5 = 0, dtD6 = 0, dtD7 = 0, dtD8 = 0, dtD9 = 0, dtD10 = 0;

                    // 遡る
                    for (int j = i; j >= 0; j--)
                    {
                        // At i = 0 the inner loop is skipped, so the first step reports the
                        // baseline alone even when entry 0 differs from the mean loss.
                        if (i == 0)
                        {
                            break;
                        }

                        double dtCastPowerLossStepChangeTr1 = 0;
                        double dtCastPowerLossStepChangeDi1 = 0;
                        double dtCastPowerLossStepChangeTr2 = 0;
                        double dtCastPowerLossStepChangeDi2 = 0;
                        double dtCastPowerLossStepChangeTr3 = 0;
                        double dtCastPowerLossStepChangeDi3 = 0;
                        double dtCastPowerLossStepChangeTr4 = 0;
                        double dtCastPowerLossStepChangeDi4 = 0;
                        double dtCastPowerLossStepChangeDi5 = 0;
                        double dtCastPowerLossStepChangeDi6 = 0;
                        // k = i − j is the step where the loss changed, and j is the number of
                        // steps elapsed since then. At k = 0 no earlier sample exists, so the
                        // change is measured from the mean loss.
                        if (i - j - 1 < 0)
                        {
                            dtCastPowerLossStepChangeTr1 = ltTrPowerLoss1[i - j] - dtPIGBTBase;
                            dtCastPowerLossStepChangeDi1 = ltDiPowerLoss1[i - j] - dtPFRDBase;
                            dtCastPowerLossStepChangeTr2 = ltTrPowerLoss2[i - j] - dtPIGBTBase_2;
                            dtCastPowerLossStepChangeDi2 = ltDiPowerLoss2[i - j] - dtPFRDBase_2;
                            dtCastPowerLossStepChangeTr3 = ltTrPowerLoss3[i - j] - dtPIGBTBase_3;
                            dtCastPowerLossStepChangeDi3 = ltDiPowerLoss3[i - j] - dtPFRDBase_3;
                            dtCastPowerLossStepChangeTr4 = ltTrPowerLoss4[i - j] - dtPIGBTBase_4;
                            dtCastPowerLossStepChangeDi4 = ltDiPowerLoss4[i - j] - dtPFRDBase_4;
                            dtCastPowerLossStepChangeDi5 = ltDiPowerLoss5[i - j] - dtPFRDBase_5;
                            dtCastPowerLossStepChangeDi6 = ltDiPowerLoss6[i - j] - dtPFRDBase_6;
                        }
                        else
                        {
                            // For later k the change is the difference to the previous sample, so
                            // a stretch of constant loss adds nothing.
                            dtCastPowerLossStepChangeTr1 = ltTrPowerLoss1[i - j] - ltTrPowerLoss1[i - j - 1];
                            dtCastPowerLossStepChangeDi1 = ltDiPowerLoss1[i - j] - ltDiPowerLoss1[i - j - 1];
                            dtCastPowerLossStepChangeTr2 = ltTrPowerLoss2[i - j] - ltTrPowerLoss2[i - j - 1];
                            dtCastPowerLossStepChangeDi2 = ltDiPowerLoss2[i - j] - ltDiPowerLoss2[i - j - 1];
                            dtCastPowerLossStepChangeTr3 = ltTrPowerLoss3[i - j] - ltTrPowerLoss3[i - j - 1];
                            dtCastPowerLossStepChangeDi3 = ltDiPowerLoss3[i - j] - ltDiPowerLoss3[i - j - 1];
                            dtCastPowerLossStepChangeTr4 = ltTrPowerLoss4[i - j] - ltTrPowerLoss4[i - j - 1];
                            dtCastPowerLossStepChangeDi4 = ltDiPowerLoss4[i - j] - ltDiPowerLoss4[i - j - 1];
                            dtCastPowerLossStepChangeDi5 = ltDiPowerLoss5[i - j] - ltDiPowerLoss5[i - j - 1];
                            dtCastPowerLossStepChangeDi6 = ltDiPowerLoss6[i - j] - ltDiPowerLoss6[i - j - 1];
                        }
                        // Each change is multiplied by the Zth for its elapsed index. Example at i
                        // = 1: j = 1 adds (P[0] − mean) × Zth[1], and j = 0 adds (P[1] − P[0]) ×
                        // Zth[0]. Because each difference is weighted from its own change point,
                        // the sum is the response to the whole loss history starting from the
                        // mean.
                        dtD1 += dtCastPowerLossStepChangeTr1 * ltZthTr1[j];
                        dtD2 += dtCastPowerLossStepChangeDi1 * ltZthDi1[j];
                        dtD3 += dtCastPowerLossStepChangeTr2 * ltZthTr2[j];
                        dtD4 += dtCastPowerLossStepChangeDi2 * ltZthDi2[j];
                        dtD5 += dtCastPowerLossStepChangeTr3 * ltZthTr3[j];
                        dtD6 += dtCastPowerLossStepChangeDi3 * ltZthDi3[j];
                        dtD7 += dtCastPowerLossStepChangeTr4 * ltZthTr4[j];
                        dtD8 += dtCastPowerLossStepChangeDi4 * ltZthDi4[j];
                        dtD9 += dtCastPowerLossStepChangeDi5 * ltZthDi5[j];
                        dtD10 += dtCastPowerLossStepChangeDi6 * ltZthDi6[j];
                    }

                    // 初回計算値
                    dtTemp11 = dtTemp11 + dtD1;
                    // Adding the transient to the baseline gives the step's temperature; every
                    // position follows the same rule.
                    dtTemp12 = dtTemp12 + dtD2;
                    dtTemp21 = dtTemp21 + dtD3;
                    dtTemp22 = dtTemp22 + dtD4;
                    dtTemp31 = dtTemp31 + dtD5;
                    dtTemp32 = dtTemp32 + dtD6;
                    dtTemp41 = dtTemp41 + dtD7;
                    dtTemp42 = dtTemp42 + dtD8;
                    dtTemp52 = dtTemp52 + dtD9;
                    dtTemp62 = dtTemp62 + dtD10;

                    // リストの設定
                    for (int j = 0; j < 6; j++)
                    {
                        // Every result object gets the same time and step number (1 to 720), so
                        // all six temperature lists share one axis.
                        modSimResult[j].lt_Temp_Time.Add(dtTime);
                        modSimResult[j].lt_Temp_Rad.Add(i + 1);
                    }
                    modSimResult[0].lt_Tr_Temp.Add(dtTemp11);
                    // Each temperature is stored beside the loss sample of the same step, so index
                    // i of both lists refers to one step.
                    modSimResult[0].lt_Tr_Temp_Powerloss.Add(ltTrPowerLoss1[i]);
                    modSimResult[0].lt_Di_Temp.Add(dtTemp12);
                    modSimResult[0].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss1[i]);

                    modSimResult[1].lt_Tr_Temp.Add(dtTemp21);
                    modSimResult[1].lt_Tr_Temp_Powerloss.Add(ltTrPowerLoss2[i]);
                    modSimResult[1].lt_Di_Temp.Add(dtTemp22);
                    modSimResult[1].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss2[i]);

                    modSimResult[2].lt_Tr_Temp.Add(dtTemp31);
                    modSimResult[2].lt_Tr_Temp_Powerloss.Add(ltTrPowerLoss3[i]);
                    modSimResult[2].lt_Di_Temp.Add(dtTemp32);
                    modSimResult[2].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss3[i]);

                    modSimResult[3].lt_Tr_Temp.Add(dtTemp41);
                    modSimResult[3].lt_Tr_Temp_Powerloss.Add(ltTrPowerLoss4[i]);
                    modSimResult[3].lt_Di_Temp.Add(dtTemp42);
                    modSimResult[3].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss4[i]);

                    // Positions 4 and 5 store diode values only.
                    modSimResult[4].lt_Di_Temp.Add(dtTemp52);
                    modSimResult[4].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss5[i]);

                    modSimResult[5].lt_Di_Temp.Add(dtTemp62);
                    modSimResult[5].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss6[i]);
                }

                // 2周期目の処理
                for (int cnt = 360; cnt < 360 * 2; cnt++)
                {
                    // Tr
                    modSimResult[0].dtTrAveTemp += modSimResult[0].lt_Tr_Temp[cnt];
                    // Only the second period, indices 360–719, enters the statistics; the first
                    // period gives the convolution a full period of history. The sums add to the
                    // fields' current values, so the averages are correct only if dtTrAveTemp and
                    // dtDiAveTemp are 0 on entry. doCalculationOneCycle does not reset them.
                    modSimResult[0].dtDiAveTemp += modSimResult[0].lt_Di_Temp[cnt];
                    modSimResult[1].dtTrAveTemp += modSimResult[1].lt_Tr_Temp[cnt];
                    modSimResult[1].dtDiAveTemp += modSimResult[1].lt_Di_Temp[cnt];
                    modSimResult[2].dtTrAveTemp += modSimResult[2].lt_Tr_Temp[cnt];
                    modSimResult[2].dtDiAveTemp += modSimResult[2].lt_Di_Temp[cnt];
                    modSimResult[3].dtTrAveTemp += modSimResult[3].lt_Tr_Temp[cnt];
                    modSimResult[3].dtDiAveTemp += modSimResult[3].lt_Di_Temp[cnt];
                    modSimResult[4].dtDiAveTemp += modSimResult[4].lt_Di_Temp[cnt];
                    modSimResult[5].dtDiAveTemp += modSimResult[5].lt_Di_Temp[cnt];

                    // Tr
                    modSimResult[0].dtTrMaxTemp = compareMax(modSimResult[0].dtTrMaxTemp, modSimResult[0].lt_Tr_Temp[cnt]);
                    // Each maximum keeps the field's starting value when that value is higher than
                    // every sample. A starting 0 therefore works only for temperatures above 0.
                    modSimResult[1].dtTrMaxTemp = compareMax(modSimResult[1].dtTrMaxTemp, modSimResult[1].lt_Tr_Temp[cnt]);
                    modSimResult[2].dtTrMaxTemp = compareMax(modSimResult[2].dtTrMaxTemp, modSimResult[2].lt_Tr_Temp[cnt]);
                    modSimResult[3].dtTrMaxTemp = compareMax(modSimResult[3].dtTrMaxTemp, modSimResult[3].lt_Tr_Temp[cnt]);
                    modSimResult[0].dtDiMaxTemp = compareMax(modSimResult[0].dtDiMaxTemp, modSimResult[0].lt_Di_Temp[cnt]);
                    modSimResult[1].dtDiMaxTemp = compareMax(modSimResult[1].dtDiMaxTemp, modSimResult[1].lt_Di_Temp[cnt]);
                    modSimResult[2].dtDiMaxTemp = compareMax(modSimResult[2].dtDiMaxTemp, modSimResult[2].lt_Di_Temp[cnt]);
                    modSimResult[3].dtDiMaxTemp = compareMax(modSimResult[3].dtDiMaxTemp, modSimResult[3].lt_Di_Temp[cnt]);
                    modSimResult[4].dtDiMaxTemp = compareMax(modSimResult[4].dtDiMaxTemp, modSimResult[4].lt_Di_Temp[cnt]);
                    modSimResult[5].dtDiMaxTemp = compareMax(modSimResult[5].dtDiMaxTemp, modSimResult[5].lt_Di_Temp[cnt]);

                    // Tr
                    modSimResult[0].dtTrMinTemp = compareMin(modSimResult[0].dtTrMinTemp, modSimResult[0].lt_Tr_Temp[cnt]);
                    // Each minimum keeps the field's starting value when that value is lower than
                    // every sample. A starting 0 stays 0 for temperatures above 0, so these fields
                    // need a starting value at or above the expected range.
                    modSimResult[1].dtTrMinTemp = compareMin(modSimResult[1].dtTrMinTemp, modSimResult[1].lt_Tr_Temp[cnt]);
                    modSimResult[2].dtTrMinTemp = compareMin(modSimResult[2].dtTrMinTemp, modSimResult[2].lt_Tr_Temp[cnt]);
                    modSimResult[3].dtTrMinTemp = compareMin(modSimResult[3].dtTrMinTemp, modSimResult[3].lt_Tr_Temp[cnt]);
                    modSimResult[0].dtDiMinTemp = compareMin(modSimResult[0].dtDiMinTemp, modSimResult[0].lt_Di_Temp[cnt]);
                    modSimResult[1].dtDiMinTemp = compareMin(modSimResult[1].dtDiMinTemp, modSimResult[1].lt_Di_Temp[cnt]);
                    modSimResult[2].dtDiMinTemp = compareMin(modSimResult[2].dtDiMinTemp, modSimResult[2].lt_Di_Temp[cnt]);
                    modSimResult[3].dtDiMinTemp = compareMin(modSimResult[3].dtDiMinTemp, modSimResult[3].lt_Di_Temp[cnt]);
                    modSimResult[4].dtDiMinTemp = compareMin(modSimResult[4].dtDiMinTemp, modSimResult[4].lt_Di_Temp[cnt]);
                    modSimResult[5].dtDiMinTemp = compareMin(modSimResult[5].dtDiMinTemp, modSimResult[5].lt_Di_Temp[cnt]);
                }

                // 平均
                modSimResult[0].dtTrAveTemp = modSimResult[0].dtTrAveTemp / 360d;
                // Divides the second-period sum by its 360 samples; for example, a sum of 36,000
                // gives 100. The averages are not paired the way the maxima and minima below are.
                modSimResult[0].dtDiAveTemp = modSimResult[0].dtDiAveTemp / 360d;
                modSimResult[1].dtTrAveTemp = modSimResult[1].dtTrAveTemp / 360d;
                modSimResult[1].dtDiAveTemp = modSimResult[1].dtDiAveTemp / 360d;
                modSimResult[2].dtTrAveTemp = modSimResult[2].dtTrAveTemp / 360d;
                modSimResult[2].dtDiAveTemp = modSimResult[2].dtDiAveTemp / 360d;
                modSimResult[3].dtTrAveTemp = modSimResult[3].dtTrAveTemp / 360d;
                modSimResult[3].dtDiAveTemp = modSimResult[3].dtDiAveTemp / 360d;
                modSimResult[4].dtDiAveTemp = modSimResult[4].dtDiAveTemp / 360d;
                modSimResult[5].dtDiAveTemp = modSimResult[5].dtDiAveTemp / 360d;

                // Tr
                modSimResult[0].dtTrMaxTemp = (modSimResult[0].dtTrMaxTemp + modSimResult[3].dtTrMaxTemp) / 2;
                // Tr1 and Tr4, and Tr2 and Tr3, are averaged in pairs, and so are Di5 and Di6
                // below. The second line of a pair copies the pair's mean from the first. Example:
                // Tr1 max 100 and Tr4 max 80 give 90 for both.
                modSimResult[1].dtTrMaxTemp = (modSimResult[1].dtTrMaxTemp + modSimResult[2].dtTrMaxTemp) / 2;
                // Order matters here. Position 1 was averaged with position 2's own value on the
                // previous line, and only now is position 2 overwritten with that mean.
                modSimResult[2].dtTrMaxTemp = modSimResult[1].dtTrMaxTemp;
                // Likewise, position 3 takes the mean stored in position 0, whose averaging read
                // position 3's own value before this overwrite.
                modSimResult[3].dtTrMaxTemp = modSimResult[0].dtTrMaxTemp;
                modSimResult[0].dtDiMaxTemp = (modSimResult[0].dtDiMaxTemp + modSimResult[3].dtDiMaxTemp) / 2;
                modSimResult[1].dtDiMaxTemp = (modSimResult[1].dtDiMaxTemp + modSimResult[2].dtDiMaxTemp) / 2;
                modSimResult[2].dtDiMaxTemp = modSimResult[1].dtDiMaxTemp;
                modSimResult[3].dtDiMaxTemp = modSimResult[0].dtDiMaxTemp;
                // Diode-only positions 4 and 5 share the mean of their two maxima; with 120 and
                // 110, both become 115.
                modSimResult[4].dtDiMaxTemp = (modSimResult[4].dtDiMaxTemp + modSimResult[5].dtDiMaxTemp) / 2;
                modSimResult[5].dtDiMaxTemp = modSimResult[4].dtDiMaxTemp;

                // Tr
                modSimResult[0].dtTrMinTemp = (modSimResult[0].dtTrMinTemp + modSimResult[3].dtTrMinTemp) / 2;
                // Minima follow the same pairing and the same order of reads and overwrites as the
                // maxima.
                modSimResult[1].dtTrMinTemp = (modSimResult[1].dtTrMinTemp + modSimResult[2].dtTrMinTemp) / 2;
                modSimResult[2].dtTrMinTemp = modSimResult[1].dtTrMinTemp;
                modSimResult[3].dtTrMinTemp = modSimResult[0].dtTrMinTemp;
                modSimResult[0].dtDiMinTemp = (modSimResult[0].dtDiMinTemp + modSimResult[3].dtDiMinTemp) / 2;
                modSimResult[1].dtDiMinTemp = (modSimResult[1].dtDiMinTemp + modSimResult[2].dtDiMinTemp) / 2;
                modSimResult[2].dtDiMinTemp = modSimResult[1].dtDiMinTemp;
                modSimResult[3].dtDiMinTemp = modSimResult[0].dtDiMinTemp;
                modSimResult[4].dtDiMinTemp = (modSimResult[4].dtDiMinTemp + modSimResult[5].dtDiMinTemp) / 2;
                modSimResult[5].dtDiMinTemp = modSimResult[4].dtDiMinTemp;

                // ケース温度の設定
                modSimResult[0].dtTrTcmax = modSimResult[0].dtTjIGBT_rg - modSimResult[0].dtdTjIGBT_rg;
                // calcPowerLoss sets dtTjIGBT_rg to dtdTjIGBT_rg + dtdTc_f_rg + case temperature,
                // so this difference is the case temperature plus the contact-resistance rise.
                // Example: case 80 and contact rise 7 give 87. Positions 4 and 5 also get a value
                // here.
                modSimResult[1].dtTrTcmax = modSimResult[1].dtTjIGBT_rg - modSimResult[1].dtdTjIGBT_rg;
                modSimResult[2].dtTrTcmax = modSimResult[2].dtTjIGBT_rg - modSimResult[2].dtdTjIGBT_rg;
                modSimResult[3].dtTrTcmax = modSimResult[3].dtTjIGBT_rg - modSimResult[3].dtdTjIGBT_rg;
                modSimResult[4].dtTrTcmax = modSimResult[4].dtTjIGBT_rg - modSimResult[4].dtdTjIGBT_rg;
                modSimResult[5].dtTrTcmax = modSimResult[5].dtTjIGBT_rg - modSimResult[5].dtdTjIGBT_rg;

                // The diode gets the same result, case temperature plus contact rise. Both fields
                // of a position therefore hold the same value here.
                modSimResult[0].dtDiTcmax = modSimResult[0].dtTjFRD_rg - modSimResult[0].dtdTjFRD_rg;
                modSimResult[1].dtDiTcmax = modSimResult[1].dtTjFRD_rg - modSimResult[1].dtdTjFRD_rg;
                modSimResult[2].dtDiTcmax = modSimResult[2].dtTjFRD_rg - modSimResult[2].dtdTjFRD_rg;
                modSimResult[3].dtDiTcmax = modSimResult[3].dtTjFRD_rg - modSimResult[3].dtdTjFRD_rg;
                modSimResult[4].dtDiTcmax = modSimResult[4].dtTjFRD_rg - modSimResult[4].dtdTjFRD_rg;
                modSimResult[5].dtDiTcmax = modSimResult[5].dtTjFRD_rg - modSimResult[5].dtdTjFRD_rg;
            }
            catch (Exception)
            {
                // Any failure returns false. Lists that were cleared or partly refilled, and
                // fields already updated, keep that state.
                return false;
            }

            // True means all 720 steps, the statistics and both Tcmax fields were written.
            return true;
        }

        /// <summary>
        /// Tcmax計算手続き
        /// </summary>
        /// <param name="modTmp">素子属性情報</param>
        /// <param name="modSimResult">モジュールシミュレーション情報</param>
        /// <returns>boolean</returns>
        public static bool doCalculationTcmax(Models.ModuleEntity[] modTmp, ModuleSimulationResult[] modSimResult)
        {
            // Takes no SimulationCondition; every value comes from the entities and from the
            // dtdTj..._rg totals of doCalculationOneCycle.
            try
            {
                // IGBTの定格接合場温度
                double dtTjmax_1 = double.Parse(modTmp[0].BaseInfo.TfMaxValue.ToString());
                // The transistor and diode of one position share that entity's TfMaxValue. So _1
                // and _2 are the same number, and so are _3/_4, _5/_6 and _7/_8.
                double dtTjmax_2 = double.Parse(modTmp[0].BaseInfo.TfMaxValue.ToString());
                double dtTjmax_3 = double.Parse(modTmp[1].BaseInfo.TfMaxValue.ToString());
                double dtTjmax_4 = double.Parse(modTmp[1].BaseInfo.TfMaxValue.ToString());
                double dtTjmax_5 = double.Parse(modTmp[2].BaseInfo.TfMaxValue.ToString());
                double dtTjmax_6 = double.Parse(modTmp[2].BaseInfo.TfMaxValue.ToString());
                double dtTjmax_7 = double.Parse(modTmp[3].BaseInfo.TfMaxValue.ToString());
                double dtTjmax_8 = double.Parse(modTmp[3].BaseInfo.TfMaxValue.ToString());
                double dtTjmax_9 = double.Parse(modTmp[4].BaseInfo.TfMaxValue.ToString());
                // Positions 4 and 5 each read one limit, which is used for the diode only.
                double dtTjmax_10 = double.Parse(modTmp[5].BaseInfo.TfMaxValue.ToString());

                // ケース温度の設定
                modSimResult[0].dtTrTcmax = -modSimResult[0].dtdTjIGBT_rg + dtTjmax_1;
                // Case limit = rated junction limit minus the junction rise at the simulated loss.
                // Example: TfMax 150 and dtdTjFRD_rg 30 give 120. These writes replace what
                // doCalculationTempUpper stored in the same fields.
                modSimResult[0].dtDiTcmax = -modSimResult[0].dtdTjFRD_rg + dtTjmax_2;
                modSimResult[1].dtTrTcmax = -modSimResult[1].dtdTjIGBT_rg + dtTjmax_3;
                modSimResult[1].dtDiTcmax = -modSimResult[1].dtdTjFRD_rg + dtTjmax_4;
                modSimResult[2].dtTrTcmax = -modSimResult[2].dtdTjIGBT_rg + dtTjmax_5;
                modSimResult[2].dtDiTcmax = -modSimResult[2].dtdTjFRD_rg + dtTjmax_6;
                modSimResult[3].dtTrTcmax = -modSimResult[3].dtdTjIGBT_rg + dtTjmax_7;
                modSimResult[3].dtDiTcmax = -modSimResult[3].dtdTjFRD_rg + dtTjmax_8;
                // Positions 4 and 5 get only a diode limit; their dtTrTcmax is left as it was.
                modSimResult[4].dtDiTcmax = -modSimResult[4].dtdTjFRD_rg + dtTjmax_9;
                modSimResult[5].dtDiTcmax = -modSimResult[5].dtdTjFRD_rg + dtTjmax_10;
            }
            catch (Exception)
            {
                // An unparsable limit or a short array ends here with false. Fields written before
                // the failure keep their new values.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fc特性計算手続き
        /// </summary>
        /// <param name="simCon">シミュレーション条件情報</param>
        /// <param name="modTmp">素子属性情報</param>
        /// <param name="retTrDi">モジュールシミュレーション情報</param>
        /// <returns>boolean</returns>
        public static bool doCalculationFcPropertyFromIc(SimulationCondition simCon, Models.ModuleEntity[] modTmp, ModuleSimulationResult[] retTrDi)
        {
            // Called before the try block, so a null simCon throws to the caller. The clamp also
            // raises a case temperature below 0.0001 to 0.0001 before it is used below.
            checkSimulationCondition(simCon);

            try
            {
                // Handles all six positions in one pass; each position needs
                // doCalculationOneCycle's _rg totals.
                for (int intCnt = 0; intCnt < 6; intCnt++)
                {
                    // 素子属性情報に任せる。
                    double dtTjmax1 = double.Parse(modTmp[intCnt].BaseInfo.TfMaxValue.ToString());
                    double dtTrRth = double.Parse(modTmp[intCnt].BaseInfo.RthTrValue.ToString());
                    double dtDiRth = double.Parse(modTmp[intCnt].BaseInfo.RthDiValue.ToString());
                    double dtRthc_f = double.Parse(modTmp[intCnt].BaseInfo.ThermalContactResistanceValue.ToString());
                    // Computes the loss the position can take before reaching TfMax with the case
                    // at the input temperature, minus the conduction total, which does not contain
                    // Fc. Example: TfMax 150, case 100, Rth 0.2 and contact 0.05 give 50/0.25 =
                    // 200. With dtPVCE_rg 80, this leaves 120.
                    double dtTrFcCalc = (dtTjmax1 - simCon.dtInputCaseTemp) / (dtTrRth + dtRthc_f) - retTrDi[intCnt].dtPVCE_rg;
                    // The diode uses the same limit with its own Rth and its own conduction total.
                    double dtDiFcCalc = (dtTjmax1 - simCon.dtInputCaseTemp) / (dtDiRth + dtRthc_f) - retTrDi[intCnt].dtPVF_rg;
                    // The remaining headroom divided by the switching total gives the factor by
                    // which the switching part could grow; for example, 120/60 = 2. A zero
                    // dtEon_Eoff_rg or dtEdsw_rg does not throw here, because double division by 0
                    // yields Infinity or NaN.
                    double dtTrFcProperty = dtTrFcCalc / retTrDi[intCnt].dtEon_Eoff_rg;
                    double dtDiFcProperty = dtDiFcCalc / retTrDi[intCnt].dtEdsw_rg;
                    // Only these two fields of each result change.
                    retTrDi[intCnt].dtTrFcProperty = dtTrFcProperty;
                    retTrDi[intCnt].dtDiFcProperty = dtDiFcProperty;
                }
            }
            catch (Exception)
            {
                // False means, for example, that a parse failed or an array had fewer than six
                // entries.
                return false;
            }
            return true;
        }

        /// <summary>
        /// ワンサイクル計算
        /// </summary>
        /// <param name="simCon">シミュレーション条件情報</param>
        /// <param name="modEnt">素子属性情報</param>
        /// <param name="modSimResult">モジュールシミュレーション情報</param>
        /// <param name="iLogShowFlag">計算ログ表示Flag 0:非表示 1:表示</param>
        /// <returns></returns>
        public static bool doCalculationOneCycle(SimulationCondition simCon, Models.ModuleEntity[] modEnt, ModuleSimulationResult[] modSimResult, int iLogShowFlag)
        {
            try
            {
                // The clamp runs inside the try here, so a null simCon makes this method return
                // false rather than throw.
                checkSimulationCondition(simCon);

                // The local copies are taken after the clamp, so each value below is already at
                // least 0.0001.
                double dtInputV = simCon.dtInputV;
                double dtInputArms = simCon.dtInputArms;
                // PF is turned into the lag angle in degrees; PF 0.8 gives about 36.87. A PF
                // outside −1..1 makes Math.Acos return NaN, so dtConOut becomes NaN. Neither
                // dtConOut > 0 nor dtConOut < 0 then holds, and every position's current stays 0.
                double dtInputPF = simCon.dtInputPF;
                double dtInputM = simCon.dtInputM;
                double dtInputFc = simCon.dtInputFc;
                double dtInputFo = simCon.dtInputFo;
                double dtInputCaseTemp = simCon.dtInputCaseTemp;

                // ゲート抵抗値 Tr1
                double dtInputGateRegisterTr1On = simCon.dtInputGateRegisterTr1On;
                double dtInputGateRegisterTr1Off = simCon.dtInputGateRegisterTr1Off;
                // ゲート抵抗値 Tr2
                double dtInputGateRegisterTr2On = simCon.dtInputGateRegisterTr2On;
                double dtInputGateRegisterTr2Off = simCon.dtInputGateRegisterTr2Off;
                // ゲート抵抗値 Tr3
                double dtInputGateRegisterTr3On = simCon.dtInputGateRegisterTr3On;
                double dtInputGateRegisterTr3Off = simCon.dtInputGateRegisterTr3Off;
                // ゲート抵抗値 Tr4
                double dtInputGateRegisterTr4On = simCon.dtInputGateRegisterTr4On;
                double dtInputGateRegisterTr4Off = simCon.dtInputGateRegisterTr4Off;

                // NULLチェック部分
                if (modEnt == null || modEnt.Length < 6)
                {
                    // The size checks come after simCon has been read. Both arrays need at least
                    // six entries, while the list resets below cover every entry the result array
                    // holds.
                    return false;
                }
                if (modSimResult == null || modSimResult.Length < 6)
                {
                    return false;
                }

                // 正弦波のピーク値
                double dtAmp = dtInputArms * Math.Sqrt(2d);
                // 力率から角度に変換
                double dtiPFRad = Math.Acos(dtInputPF) / Math.PI * 180;
                // 分割のステップ(分割時)
                double dtiDivRad = 1.0d;
                // 時間分割
                double dtiSecBase = 1d / dtInputFo / 360d * 1000 * 1000;
                // dtiSecBase above is the length of one degree step in microseconds when Fo is in
                // hertz: Fo = 50 gives 1/50/360 × 1,000,000 ≈ 55.556. dtiSpecBase scales a
                // per-event switching energy to one step: Fc = 10 and Fo = 50 give 10/50/360 ×
                // 1000 ≈ 0.5556. Fo was floored at 0.0001 by the clamp, so neither division is by
                // 0.
                double dtiSpecBase = dtInputFc / dtInputFo / 360d * 1000;

                if (iLogShowFlag == 1)
                {
                    // Prints the header of the tab-separated step table shown when iLogShowFlag is
                    // 1. Its columns follow the same order as the row written at the end of each
                    // step.
                    Console.WriteLine(
                          "分割No\t"
                        + "センター角\t"
                        + "Time(ms)\t"
                        + "平均電圧\t"
                        + "出力電流\t"
                        + "Duty-P\t"
                        + "Duty-N\t"
                        + "Tr1 Io\t"
                        + "Tr1 Vce\t"
                        + "Tr1 Pvce\t"
                        + "Tr1 Eon\t"
                        + "Tr1 Eon(fc)\t"
                        + "Tr1 Eoff\t"
                        + "Tr1 Eoff(fc)\t"
                        + "Di1 Io\t"
                        + "Di1 Vf\t"
                        + "Di1 Pvf\t"
                        + "Di1 Err\t"
                        + "Di1 Err(fc)\t"
                        + "Tr2 Io\t"
                        + "Tr2 Vce\t"
                        + "Tr2 Pvce\t"
                        + "Tr2 Eon\t"
                        + "Tr2 Eon(fc)\t"
                        + "Tr2 Eoff\t"
                        + "Tr2 Eoff(fc)\t"
                        + "Di2 Io\t"
                        + "Di2 Vf\t"
                        + "Di2 Pvf\t"
                        + "Di2 Err\t"
                        + "Di2 Err(fc)\t"
                        + "Tr3 Io\t"
                        + "Tr3 Vce\t"
                        + "Tr3 Pvce\t"
                        + "Tr3 Eon\t"
                        + "Tr3 Eon(fc)\t"
                        + "Tr3 Eoff\t"
                        + "Tr3 Eoff(fc)\t"
                        + "Di3 Io\t"
                        + "Di3 Vf\t"
                        + "Di3 Pvf\t"
                        + "Di3 Err\t"
                        + "Di3 Err(fc)\t"
                        + "Tr4 Io\t"
                        + "Tr4 Vce\t"
                        + "Tr4 Pvce\t"
                        + "Tr4 Eon\t"
                        + "Tr4 Eon(fc)\t"
                        + "Tr4 Eoff\t"
                        + "Tr4 Eoff(fc)\t"
                        + "Di4 Io\t"
                        + "Di4 Vf\t"
                        + "Di4 Pvf\t"
                        + "Di4 Err\t"
                        + "Di4 Err(fc)\t"
                        + "Di5 Io\t"
                        + "Di5 Vf\t"
                        + "Di5 Pvf\t"
                        + "Di5 Err\t"
                        + "Di5 Err(fc)\t"
                        + "Di6 Io\t"
                        + "Di6 Vf\t"
                        + "Di6 Pvf\t"
                        + "Di6 Err\t"
                        + "Di6 Err(fc)\t"
                        + "Tr1 Powerloss\t"
                        + "Di1 Powerloss\t"
                        + "Tr2 Powerloss\t"
                        + "Di2 Powerloss\t"
                        + "Tr3 Powerloss\t"
                        + "Di3 Powerloss\t"
                        + "Tr4 Powerloss\t"
                        + "Di4 Powerloss\t"
                        + "Di5 Powerloss\t"
                        + "Di6 Powerloss"
                        );
                }

                // もとのリストを初期化する
                for (int cnt = 0; cnt < modSimResult.Length; cnt++)
                {
                    // Lists are emptied for every element of the array, not only the first six,
                    // before the loop appends 360 entries to each.
                    modSimResult[cnt].ltDivRad.Clear();
                    modSimResult[cnt].ltCenterRad.Clear();
                    modSimResult[cnt].ltTime.Clear();
                    modSimResult[cnt].ltConVole.Clear();
                    modSimResult[cnt].ltConIout.Clear();
                    modSimResult[cnt].ltDuty_P.Clear();
                    modSimResult[cnt].ltDuty_N.Clear();
                    modSimResult[cnt].lt_Di_Err.Clear();
                    modSimResult[cnt].lt_Di_Err_fc.Clear();
                    modSimResult[cnt].lt_Di_Io.Clear();
                    modSimResult[cnt].lt_Di_Powerloss.Clear();
                    modSimResult[cnt].lt_Di_Pvf.Clear();
                    modSimResult[cnt].lt_Di_Vf.Clear();
                    modSimResult[cnt].lt_Tr_Eoff.Clear();
                    modSimResult[cnt].lt_Tr_Eoff_fc.Clear();
                    modSimResult[cnt].lt_Tr_Eon.Clear();
                    modSimResult[cnt].lt_Tr_Eon_fc.Clear();
                    modSimResult[cnt].lt_Tr_Io.Clear();
                    modSimResult[cnt].lt_Tr_Powerloss.Clear();
                    modSimResult[cnt].lt_Tr_Pvce.Clear();
                    modSimResult[cnt].lt_Tr_Vce.Clear();
                    // 計算結果
                    // 計算結果 IGBT
                    modSimResult[cnt].dtPVCE = 0;
                    // All running totals start from 0 because calcPowerLoss only adds to them;
                    // otherwise a second call would add a new period onto the old totals.
                    modSimResult[cnt].dtEon = 0;
                    modSimResult[cnt].dtEoff = 0;
                    modSimResult[cnt].dtEon_Eoff = 0;
                    // 計算結果 FRD
                    modSimResult[cnt].dtPVF = 0;
                    modSimResult[cnt].dtEdsw = 0;

                    // 計算結果 合算値
                    modSimResult[cnt].dtPIGBT = 0;
                    modSimResult[cnt].dtPFRD = 0;
                    modSimResult[cnt].dtParm = 0;


                    // 計算結果(Foutの値を考慮した計算を行います)
                    // 計算結果 IGBT
                    modSimResult[cnt].dtPVCE_fout = 0;
                    modSimResult[cnt].dtEon_fout = 0;
                    modSimResult[cnt].dtEoff_fout = 0;
                    modSimResult[cnt].dtEon_Eoff_fout = 0;
                    // 計算結果 FRD
                    modSimResult[cnt].dtPVF_fout = 0;
                    modSimResult[cnt].dtEdsw_fout = 0;

                    // 計算結果 合算値
                    modSimResult[cnt].dtPIGBT_fout = 0;
                    modSimResult[cnt].dtPFRD_fout = 0;
                    modSimResult[cnt].dtParm_fout = 0;
                    modSimResult[cnt].dtdTjIGBT_fout = 0;
                    modSimResult[cnt].dtdTjFRD_fout = 0;
                    modSimResult[cnt].dtdTc_f_fout = 0;
                    modSimResult[cnt].dtTjIGBT_fout = 0;
                    modSimResult[cnt].dtTjFRD_fout = 0;
                    modSimResult[cnt].dtTjmax_fout = 0;

                    // 計算結果(VccとInputVの値を考慮した計算を行います)
                    // 計算結果 IGBT
                    modSimResult[cnt].dtPVCE_vcc = 0;
                    modSimResult[cnt].dtEon_vcc = 0;
                    modSimResult[cnt].dtEoff_vcc = 0;
                    modSimResult[cnt].dtEon_Eoff_vcc = 0;
                    // 計算結果 FRD
                    modSimResult[cnt].dtPVF_vcc = 0;
                    modSimResult[cnt].dtEdsw_vcc = 0;
                    // 計算結果 合算値
                    modSimResult[cnt].dtPIGBT_vcc = 0;
                    modSimResult[cnt].dtPFRD_vcc = 0;
                    modSimResult[cnt].dtParm_vcc = 0;
                    modSimResult[cnt].dtdTjIGBT_vcc = 0;
                    modSimResult[cnt].dtdTjFRD_vcc = 0;
                    modSimResult[cnt].dtdTc_f_vcc = 0;
                    modSimResult[cnt].dtTjIGBT_vcc = 0;
                    modSimResult[cnt].dtTjFRD_vcc = 0;
                    modSimResult[cnt].dtTjmax_vcc = 0;


                    // 計算結果(ゲート抵抗の値を考慮した計算を行います)
                    // 計算結果 IGBT
                    modSimResult[cnt].dtPVCE_rg = 0;
                    // The _rg totals are what doCalculationTempUpper, doCalculationTcmax and
                    // doCalculationFcPropertyFromIc read afterwards.
                    modSimResult[cnt].dtEon_rg = 0;
                    modSimResult[cnt].dtEoff_rg = 0;
                    modSimResult[cnt].dtEon_Eoff_rg = 0;
                    // 計算結果 FRD
                    modSimResult[cnt].dtPVF_rg = 0;
                    modSimResult[cnt].dtEdsw_rg = 0;
                    // 計算結果 合算値
                    modSimResult[cnt].dtPIGBT_rg = 0;
                    modSimResult[cnt].dtPFRD_rg = 0;
                    modSimResult[cnt].dtParm_rg = 0;
                    modSimResult[cnt].dtdTjIGBT_rg = 0;
                    modSimResult[cnt].dtdTjFRD_rg = 0;
                    modSimResult[cnt].dtdTc_f_rg = 0;
                    modSimResult[cnt].dtTjIGBT_rg = 0;
                    modSimResult[cnt].dtTjFRD_rg = 0;
                    modSimResult[cnt].dtTjmax_rg = 0;
                }

                // 計算繰り返し
                for (double dtRad = 1; dtRad <= 360; dtRad = dtRad + dtiDivRad)
                {
                    // 中心角度
                    double dtCenterRad = (dtRad - ((dtiDivRad) / 2));
                    // 出力電流の瞬時値
                    double dtConOut = dtAmp * Math.Sin((dtCenterRad - dtiPFRad) * Math.PI / 180);
                    // 平均電圧計算
                    double dtDutyCTrAve = dtInputM * Math.Sin(dtCenterRad * Math.PI / 180);
                    // The loop runs dtRad = 1, 2, …, 360 and uses the step center dtRad − 0.5,
                    // from 0.5 to 359.5. The center is never exactly 180 or 360, so the
                    // half-period tests below put every step into exactly one half. Current lags
                    // the center by the PF angle. The positive duty is M × sin(center), held
                    // between 0 and 1; for example, M = 0.9 at center 90.5 gives 0.89997.
                    if (dtDutyCTrAve < 0)
                    {
                        dtDutyCTrAve = 0;
                    }
                    if (dtDutyCTrAve > 1)
                    {
                        dtDutyCTrAve = 1;
                    }
                    // The negative duty mirrors it as −M × sin(center), so it is 0 throughout the
                    // first half. With M above 1, both duties cap at 1.
                    double dtDutyCDiAve = -dtInputM * Math.Sin(dtCenterRad * Math.PI / 180);
                    if (dtDutyCDiAve < 0)
                    {
                        dtDutyCDiAve = 0;
                    }
                    if (dtDutyCDiAve > 1)
                    {
                        dtDutyCDiAve = 1;
                    }
                    // 時間
                    double dtTime = dtiSecBase * dtCenterRad / 1000;
                    // 平均電圧
                    double dtConVtAve = dtInputM * dtInputV * Math.Sin(dtCenterRad * Math.PI / 180);

                    // 加味するデューティ比
                    double dtCalTrDuty = 1;
                    // dtTime above is the step center in milliseconds (55.556 × 0.5 / 1000 ≈
                    // 0.02778 for Fo = 50), the value that doCalculationTempUpper later reads from
                    // ltTime. Both weights here are 1, so the multiplications that follow leave
                    // duties and currents unchanged.
                    double dtCalDiDuty = 1;

                    // IGBTの位相
                    dtDutyCTrAve = dtDutyCTrAve * dtCalTrDuty;
                    // FRDの位相
                    dtDutyCDiAve = dtDutyCDiAve * dtCalDiDuty;

                    // Tr，Diのための計算

                    // Tr
                    double dtCalTr1Io = 0;
                    // Every per-step value defaults to 0 and stays 0 when the element carries no
                    // current, and that 0 is what the lists and the log record.
                    double dtCalTr1Vce = 0;
                    double dtCalTr1Pvce = 0;
                    double dtCalTr1Eon = 0;
                    double dtCalTr1EonFc = 0;
                    double dtCalTr1Eoff = 0;
                    double dtCalTr1EoffFc = 0;

                    // Di
                    double dtCalDi1Io = 0;
                    double dtCalDi1Vf = 0;
                    double dtCalDi1Pvf = 0;
                    double dtCalDi1Err = 0;
                    double dtCalDi1ErrFc = 0;

                    // Tr2
                    double dtCalTr2Io = 0;
                    double dtCalTr2Vce = 0;
                    double dtCalTr2Pvce = 0;
                    double dtCalTr2Eon = 0;
                    double dtCalTr2EonFc = 0;
                    double dtCalTr2Eoff = 0;
                    double dtCalTr2EoffFc = 0;

                    // Di2
                    double dtCalDi2Io = 0;
                    double dtCalDi2Vf = 0;
                    double dtCalDi2Pvf = 0;
                    double dtCalDi2Err = 0;
                    double dtCalDi2ErrFc = 0;

                    // Tr3
                    double dtCalTr3Io = 0;
                    double dtCalTr3Vce = 0;
                    double dtCalTr3Pvce = 0;
                    double dtCalTr3Eon = 0;
                    double dtCalTr3EonFc = 0;
                    double dtCalTr3Eoff = 0;
                    double dtCalTr3EoffFc = 0;

                    // Di3
                    double dtCalDi3Io = 0;
                    double dtCalDi3Vf = 0;
                    double dtCalDi3Pvf = 0;
                    double dtCalDi3Err = 0;
                    double dtCalDi3ErrFc = 0;

                    // Tr4
                    double dtCalTr4Io = 0;
                    double dtCalTr4Vce = 0;
                    double dtCalTr4Pvce = 0;
                    double dtCalTr4Eon = 0;
                    double dtCalTr4EonFc = 0;
                    double dtCalTr4Eoff = 0;
                    double dtCalTr4EoffFc = 0;

                    // Di4
                    double dtCalDi4Io = 0;
                    double dtCalDi4Vf = 0;
                    double dtCalDi4Pvf = 0;
                    double dtCalDi4Err = 0;
                    double dtCalDi4ErrFc = 0;

                    // Di5
                    double dtCalDi5Io = 0;
                    double dtCalDi5Vf = 0;
                    double dtCalDi5Pvf = 0;
                    double dtCalDi5Err = 0;
                    double dtCalDi5ErrFc = 0;

                    // Di6
                    double dtCalDi6Io = 0;
                    double dtCalDi6Vf = 0;
                    double dtCalDi6Pvf = 0;
                    double dtCalDi6Err = 0;
                    double dtCalDi6ErrFc = 0;

                    // パターン1
                    if (dtConOut > 0)
                    {
                        // 正電流
                        dtCalTr1Io = dtConOut * dtCalTrDuty;

                        // 負電流
                        dtCalDi1Io = 0;
                    }
                    else if (dtConOut < 0)
                    {
                        // 正電流
                        dtCalTr1Io = 0;

                        // 負電流
                        dtCalDi1Io = ((-1) * (dtConOut) * dtCalTrDuty);
                    }

                    // Tr1 and Tr2 take the output current when it is positive, and Di1 and Di2
                    // take its magnitude when it is negative. At exactly 0 all four stay 0.
                    if (dtConOut > 0)
                    {
                        // 正電流
                        dtCalTr2Io = dtConOut * dtCalTrDuty;

                        // 負電流
                        dtCalDi2Io = 0;
                    }
                    else if (dtConOut < 0)
                    {
                        // 正電流
                        dtCalTr2Io = 0;

                        // 負電流
                        dtCalDi2Io = ((-1) * (dtConOut) * dtCalTrDuty);
                    }

                    // Tr3 and Tr4 are the other way round: they take the magnitude of negative
                    // current, while Di3 and Di4 take positive current.
                    if (dtConOut > 0)
                    {
                        // 正電流
                        dtCalDi3Io = dtConOut * dtCalDiDuty;

                        // 負電流
                        dtCalTr3Io = 0;
                    }
                    else if (dtConOut < 0)
                    {
                        // 正電流
                        dtCalDi3Io = 0;

                        // 負電流
                        dtCalTr3Io = ((-1) * (dtConOut) * dtCalDiDuty);
                    }

                    if (dtConOut > 0)
                    {
                        // 正電流
                        dtCalDi4Io = dtConOut * dtCalDiDuty;

                        // 負電流
                        dtCalTr4Io = 0;
                    }
                    else if (dtConOut < 0)
                    {
                        // 正電流
                        dtCalDi4Io = 0;

                        // 負電流
                        dtCalTr4Io = ((-1) * (dtConOut) * dtCalDiDuty);
                    }

                    // 後半周期は上側素子が導通しない
                    if (dtCenterRad > 180 && dtCenterRad < 360)
                    {
                        // Tr2 is not zeroed here, so it keeps any positive current it has in the
                        // second half, as Tr3 below does in the first half.
                        dtCalTr1Io = 0;
                        dtCalDi1Io = 0;
                        dtCalDi2Io = 0;
                    }
                    // 前半周期は下側素子が導通しない
                    if (dtCenterRad < 180)
                    {
                        // Tr3 is not in this list and keeps its current in the first half.
                        dtCalDi3Io = 0;
                        dtCalTr4Io = 0;
                        dtCalDi4Io = 0;
                    }

                    // 5 & 6
                    if (dtConOut > 0)
                    {
                        // 正電流
                        dtCalDi5Io = dtConOut;
                    }
                    // Di5 takes positive current and Di6 negative current in both halves; the
                    // half-period choice for them is made in the loss formulas below.
                    if (dtConOut < 0)
                    {
                        // 負電流
                        dtCalDi6Io = -dtConOut;
                    }

                    // パワーロスの算出
                    // 瞬時値Tr
                    dtCalTr1Pvce = 0;
                    // Conduction energy for the step = duty × current × step length × voltage /
                    // 1000. Example: duty 0.5, 100 A, 55.556 µs and 1.5 V give 4.1667, which is
                    // millijoules when amperes, volts and microseconds are used.
                    if (dtCalTr1Io > 0)
                    {
                        // The current goes from double to string to decimal for the table lookup.
                        // decimal.Parse with default styles rejects exponent notation, so a
                        // current small enough to print like 1.2E-06 throws, and the catch returns
                        // false.
                        dtCalTr1Vce = double.Parse(modEnt[0].GetVceFromIcVce(decimal.Parse(dtCalTr1Io.ToString())).ToString());
                        dtCalTr1Pvce = dtDutyCTrAve * dtCalTr1Io * dtiSecBase * dtCalTr1Vce / 1000;
                    }
                    dtCalTr2Pvce = 0;
                    if (dtCalTr2Io > 0)
                    {
                        dtCalTr2Vce = double.Parse(modEnt[1].GetVceFromIcVce(decimal.Parse(dtCalTr2Io.ToString())).ToString());
                        // Tr2 conducts for the whole step in the first half. In the second half it
                        // conducts for the part not covered by the negative duty, (1 − dutyN); a
                        // dutyN of 0.3 keeps 70%.
                        if (dtCenterRad < 180)
                        {
                            dtCalTr2Pvce = dtCalTr2Io * dtiSecBase * dtCalTr2Vce / 1000;
                        }
                        else
                        {
                            dtCalTr2Pvce = (1 - dtDutyCDiAve) * dtCalTr2Io * dtiSecBase * dtCalTr2Vce / 1000;
                        }
                    }
                    dtCalTr3Pvce = 0;
                    if (dtCalTr3Io > 0)
                    {
                        dtCalTr3Vce = double.Parse(modEnt[2].GetVceFromIcVce(decimal.Parse(dtCalTr3Io.ToString())).ToString());
                        // Tr3 mirrors Tr2: (1 − dutyP) in the first half and the whole step in the
                        // second.
                        if (dtCenterRad < 180)
                        {
                            dtCalTr3Pvce = (1 - dtDutyCTrAve) * dtCalTr3Io * dtiSecBase * dtCalTr3Vce / 1000;
                        }
                        else
                        {
                            dtCalTr3Pvce = dtCalTr3Io * dtiSecBase * dtCalTr3Vce / 1000;
                        }
                    }
                    dtCalTr4Pvce = 0;
                    if (dtCalTr4Io > 0)
                    {
                        dtCalTr4Vce = double.Parse(modEnt[3].GetVceFromIcVce(decimal.Parse(dtCalTr4Io.ToString())).ToString());
                        // Tr4 is weighted by the negative duty; its current is already 0 in the
                        // first half.
                        dtCalTr4Pvce = dtDutyCDiAve * dtCalTr4Io * dtiSecBase * dtCalTr4Vce / 1000;
                    }

                    // Tr1
                    dtCalTr1Eon = 0;
                    dtCalTr1EonFc = 0;
                    // The per-event energy from the table is scaled by dtiSpecBase to the events
                    // in one step; for example, 5 × 0.5556 ≈ 2.778. Tr1 needs no half test because
                    // its current is already 0 in the second half.
                    if (dtCalTr1Io > 0)
                    {
                        dtCalTr1Eon = double.Parse(modEnt[0].GetEswOnFromIcEswOn(decimal.Parse(dtCalTr1Io.ToString())).ToString());
                        dtCalTr1EonFc = dtiSpecBase * dtCalTr1Eon;
                    }
                    dtCalTr1Eoff = 0;
                    dtCalTr1EoffFc = 0;
                    if (dtCalTr1Io > 0)
                    {
                        dtCalTr1Eoff = double.Parse(modEnt[0].GetEswOffFromIcEswOff(decimal.Parse(dtCalTr1Io.ToString())).ToString());
                        dtCalTr1EoffFc = dtiSpecBase * dtCalTr1Eoff;
                    }
                    // Tr2
                    dtCalTr2Eon = 0;
                    dtCalTr2EonFc = 0;
                    if (dtCalTr2Io > 0)
                    {
                        dtCalTr2Eon = double.Parse(modEnt[1].GetEswOnFromIcEswOn(decimal.Parse(dtCalTr2Io.ToString())).ToString());
                        // Tr2 records its table energy in both halves but counts switching only in
                        // the second half, so in the first half EonFc and EoffFc stay 0.
                        if (dtCenterRad > 180 && dtCenterRad < 360)
                        {
                            dtCalTr2EonFc = dtiSpecBase * dtCalTr2Eon;
                        }
                    }
                    dtCalTr2Eoff = 0;
                    dtCalTr2EoffFc = 0;
                    if (dtCalTr2Io > 0)
                    {
                        dtCalTr2Eoff = double.Parse(modEnt[1].GetEswOffFromIcEswOff(decimal.Parse(dtCalTr2Io.ToString())).ToString());
                        if (dtCenterRad > 180 && dtCenterRad < 360)
                        {
                            dtCalTr2EoffFc = dtiSpecBase * dtCalTr2Eoff;
                        }
                    }
                    // Tr3
                    dtCalTr3Eon = 0;
                    dtCalTr3EonFc = 0;
                    if (dtCalTr3Io > 0)
                    {
                        dtCalTr3Eon = double.Parse(modEnt[2].GetEswOnFromIcEswOn(decimal.Parse(dtCalTr3Io.ToString())).ToString());
                        // Tr3 counts switching only in the first half, while its raw table value
                        // is still recorded in the second.
                        if (dtCenterRad < 180)
                        {
                            dtCalTr3EonFc = dtiSpecBase * dtCalTr3Eon;
                        }
                    }
                    dtCalTr3Eoff = 0;
                    dtCalTr3EoffFc = 0;
                    if (dtCalTr3Io > 0)
                    {
                        dtCalTr3Eoff = double.Parse(modEnt[2].GetEswOffFromIcEswOff(decimal.Parse(dtCalTr3Io.ToString())).ToString());
                        if (dtCenterRad < 180)
                        {
                            dtCalTr3EoffFc = dtiSpecBase * dtCalTr3Eoff;
                        }
                    }
                    // Tr4
                    dtCalTr4Eon = 0;
                    dtCalTr4EonFc = 0;
                    if (dtCalTr4Io > 0)
                    {
                        dtCalTr4Eon = double.Parse(modEnt[3].GetEswOnFromIcEswOn(decimal.Parse(dtCalTr4Io.ToString())).ToString());
                        // Tr4 counts switching only in the second half, the only half where its
                        // current can be nonzero.
                        if (dtCenterRad > 180 && dtCenterRad < 360)
                        {
                            dtCalTr4EonFc = dtiSpecBase * dtCalTr4Eon;
                        }
                    }
                    dtCalTr4Eoff = 0;
                    dtCalTr4EoffFc = 0;
                    if (dtCalTr4Io > 0)
                    {
                        dtCalTr4Eoff = double.Parse(modEnt[3].GetEswOffFromIcEswOff(decimal.Parse(dtCalTr4Io.ToString())).ToString());
                        if (dtCenterRad > 180 && dtCenterRad < 360)
                        {
                            dtCalTr4EoffFc = dtiSpecBase * dtCalTr4Eoff;
                        }
                    }

                    // Di瞬時値
                    dtCalDi1Pvf = 0;
                    // Di1 and Di2 are weighted by the positive duty, which is 0 throughout the
                    // second half, so they add conduction only in the first.
                    if (dtCalDi1Io > 0)
                    {
                        dtCalDi1Vf = double.Parse(modEnt[0].GetVfFromIcVf(decimal.Parse(dtCalDi1Io.ToString())).ToString());
                        dtCalDi1Pvf = dtDutyCTrAve * dtCalDi1Io * dtiSecBase * dtCalDi1Vf / 1000;
                    }
                    dtCalDi2Pvf = 0;
                    if (dtCalDi2Io > 0)
                    {
                        dtCalDi2Vf = double.Parse(modEnt[1].GetVfFromIcVf(decimal.Parse(dtCalDi2Io.ToString())).ToString());
                        dtCalDi2Pvf = dtDutyCTrAve * dtCalDi2Io * dtiSecBase * dtCalDi2Vf / 1000;
                    }
                    dtCalDi3Pvf = 0;
                    if (dtCalDi3Io > 0)
                    {
                        dtCalDi3Vf = double.Parse(modEnt[2].GetVfFromIcVf(decimal.Parse(dtCalDi3Io.ToString())).ToString());
                        // Di3 and Di4 use the negative duty, which is nonzero only in the second
                        // half.
                        dtCalDi3Pvf = dtDutyCDiAve * dtCalDi3Io * dtiSecBase * dtCalDi3Vf / 1000;
                    }
                    dtCalDi4Pvf = 0;
                    if (dtCalDi4Io > 0)
                    {
                        dtCalDi4Vf = double.Parse(modEnt[3].GetVfFromIcVf(decimal.Parse(dtCalDi4Io.ToString())).ToString());
                        dtCalDi4Pvf = dtDutyCDiAve * dtCalDi4Io * dtiSecBase * dtCalDi4Vf / 1000;
                    }
                    dtCalDi5Pvf = 0;
                    if (dtCalDi5Io > 0)
                    {
                        dtCalDi5Vf = double.Parse(modEnt[4].GetVfFromIcVf(decimal.Parse(dtCalDi5Io.ToString())).ToString());
                        // Di5 conducts for the complement of the active duty: (1 − dutyP) in the
                        // first half and (1 − dutyN) in the second. A dutyP of 0.8 leaves 20% of
                        // the step.
                        if (dtCenterRad < 180)
                        {
                            dtCalDi5Pvf = (1 - dtDutyCTrAve) * dtCalDi5Io * dtiSecBase * dtCalDi5Vf / 1000;
                        }
                        else
                        {
                            dtCalDi5Pvf = (1 - dtDutyCDiAve) * dtCalDi5Io * dtiSecBase * dtCalDi5Vf / 1000;
                        }
                    }
                    dtCalDi6Pvf = 0;
                    if (dtCalDi6Io > 0)
                    {
                        dtCalDi6Vf = double.Parse(modEnt[5].GetVfFromIcVf(decimal.Parse(dtCalDi6Io.ToString())).ToString());
                        // Di6 uses the same complement rule as Di5, applied to negative current.
                        if (dtCenterRad < 180)
                        {
                            dtCalDi6Pvf = (1 - dtDutyCTrAve) * dtCalDi6Io * dtiSecBase * dtCalDi6Vf / 1000;
                        }
                        else
                        {
                            dtCalDi6Pvf = (1 - dtDutyCDiAve) * dtCalDi6Io * dtiSecBase * dtCalDi6Vf / 1000;
                        }
                    }
                    // Di1
                    dtCalDi1Err = 0;
                    dtCalDi1ErrFc = 0;
                    // Di1 to Di4 count their GetErrFromIcErr value, scaled by dtiSpecBase, in
                    // whichever half their current flows.
                    if (dtCalDi1Io > 0)
                    {
                        dtCalDi1Err = double.Parse(modEnt[0].GetErrFromIcErr(decimal.Parse(dtCalDi1Io.ToString())).ToString());
                        dtCalDi1ErrFc = dtiSpecBase * dtCalDi1Err;
                    }
                    // Di2
                    dtCalDi2Err = 0;
                    dtCalDi2ErrFc = 0;
                    if (dtCalDi2Io > 0)
                    {
                        dtCalDi2Err = double.Parse(modEnt[1].GetErrFromIcErr(decimal.Parse(dtCalDi2Io.ToString())).ToString());
                        dtCalDi2ErrFc = dtiSpecBase * dtCalDi2Err;
                    }
                    // Di3
                    dtCalDi3Err = 0;
                    dtCalDi3ErrFc = 0;
                    if (dtCalDi3Io > 0)
                    {
                        dtCalDi3Err = double.Parse(modEnt[2].GetErrFromIcErr(decimal.Parse(dtCalDi3Io.ToString())).ToString());
                        dtCalDi3ErrFc = dtiSpecBase * dtCalDi3Err;
                    }
                    // Di4
                    dtCalDi4Err = 0;
                    dtCalDi4ErrFc = 0;
                    if (dtCalDi4Io > 0)
                    {
                        dtCalDi4Err = double.Parse(modEnt[3].GetErrFromIcErr(decimal.Parse(dtCalDi4Io.ToString())).ToString());
                        dtCalDi4ErrFc = dtiSpecBase * dtCalDi4Err;
                    }
                    // Di5
                    dtCalDi5Err = 0;
                    dtCalDi5ErrFc = 0;
                    if (dtCalDi5Io > 0)
                    {
                        dtCalDi5Err = double.Parse(modEnt[4].GetErrFromIcErr(decimal.Parse(dtCalDi5Io.ToString())).ToString());
                        // Di5 counts this energy only in the first half, and Di6 below only in the
                        // second, although both may carry current in either half.
                        if (dtCenterRad < 180)
                        {
                            dtCalDi5ErrFc = dtiSpecBase * dtCalDi5Err;
                        }
                    }
                    // Di6
                    dtCalDi6Err = 0;
                    dtCalDi6ErrFc = 0;
                    if (dtCalDi6Io > 0)
                    {
                        dtCalDi6Err = double.Parse(modEnt[5].GetErrFromIcErr(decimal.Parse(dtCalDi6Io.ToString())).ToString());
                        if (dtCenterRad > 180 && dtCenterRad < 360)
                        {
                            dtCalDi6ErrFc = dtiSpecBase * dtCalDi6Err;
                        }
                    }

                    // 補正係数用計算
                    double dtTr1RgCalcVcc = double.Parse(modEnt[0].BaseInfo.VccValue.ToString()) * 2;
                    // Twice the entity's VccValue is the reference voltage, and switching energies
                    // scale by dtInputV over it. Example: VccValue 600 and dtInputV 900 give
                    // 900/1200 = 0.75.
                    double dtTr2RgCalcVcc = double.Parse(modEnt[1].BaseInfo.VccValue.ToString()) * 2;
                    double dtTr3RgCalcVcc = double.Parse(modEnt[2].BaseInfo.VccValue.ToString()) * 2;
                    double dtTr4RgCalcVcc = double.Parse(modEnt[3].BaseInfo.VccValue.ToString()) * 2;
                    double dtDi5RgCalcVcc = double.Parse(modEnt[4].BaseInfo.VccValue.ToString()) * 2;
                    // Positions 4 and 5 use their own VccValue for the diode voltage ratio.
                    double dtDi6RgCalcVcc = double.Parse(modEnt[5].BaseInfo.VccValue.ToString()) * 2;

                    // ゲート抵抗補正をかける Tr
                    decimal decTr1RgEswOnFcoRatio = modEnt[0].GetEswOnFromRgEswOn(decimal.Parse(dtInputGateRegisterTr1On.ToString())) / modEnt[0].GetEswOnFromRgEswOn(modEnt[0].BaseInfo.RgOnValue);
                    // Each gate factor is the table value at the input resistance divided by the
                    // table value at the entity's reference RgOnValue or RgOffValue; 1.2 over 1.0
                    // gives 1.2. Decimal division by 0 throws DivideByZeroException, so a zero
                    // reference value ends the method with false. None of these factors depends on
                    // the angle, and they are recomputed in each of the 360 steps.
                    decimal decTr2RgEswOnFcoRatio = modEnt[1].GetEswOnFromRgEswOn(decimal.Parse(dtInputGateRegisterTr2On.ToString())) / modEnt[1].GetEswOnFromRgEswOn(modEnt[1].BaseInfo.RgOnValue);
                    decimal decTr3RgEswOnFcoRatio = modEnt[2].GetEswOnFromRgEswOn(decimal.Parse(dtInputGateRegisterTr3On.ToString())) / modEnt[2].GetEswOnFromRgEswOn(modEnt[2].BaseInfo.RgOnValue);
                    decimal decTr4RgEswOnFcoRatio = modEnt[3].GetEswOnFromRgEswOn(decimal.Parse(dtInputGateRegisterTr4On.ToString())) / modEnt[3].GetEswOnFromRgEswOn(modEnt[3].BaseInfo.RgOnValue);
                    decimal decTr1RgEswOffFcoRatio = modEnt[0].GetEswOffFromRgEswOff(decimal.Parse(dtInputGateRegisterTr1Off.ToString())) / modEnt[0].GetEswOffFromRgEswOff(modEnt[0].BaseInfo.RgOffValue);
                    decimal decTr2RgEswOffFcoRatio = modEnt[1].GetEswOffFromRgEswOff(decimal.Parse(dtInputGateRegisterTr2Off.ToString())) / modEnt[1].GetEswOffFromRgEswOff(modEnt[1].BaseInfo.RgOffValue);
                    decimal decTr3RgEswOffFcoRatio = modEnt[2].GetEswOffFromRgEswOff(decimal.Parse(dtInputGateRegisterTr3Off.ToString())) / modEnt[2].GetEswOffFromRgEswOff(modEnt[2].BaseInfo.RgOffValue);
                    decimal decTr4RgEswOffFcoRatio = modEnt[3].GetEswOffFromRgEswOff(decimal.Parse(dtInputGateRegisterTr4Off.ToString())) / modEnt[3].GetEswOffFromRgEswOff(modEnt[3].BaseInfo.RgOffValue);
                    decimal decTr1RgErrFcoRatio = modEnt[0].GetErrFromRgErr(decimal.Parse(dtInputGateRegisterTr1On.ToString())) / modEnt[0].GetErrFromRgErr(modEnt[0].BaseInfo.RgOnValue);
                    decimal decTr2RgErrFcoRatio = modEnt[1].GetErrFromRgErr(decimal.Parse(dtInputGateRegisterTr2On.ToString())) / modEnt[1].GetErrFromRgErr(modEnt[1].BaseInfo.RgOnValue);
                    decimal decTr3RgErrFcoRatio = modEnt[2].GetErrFromRgErr(decimal.Parse(dtInputGateRegisterTr3On.ToString())) / modEnt[2].GetErrFromRgErr(modEnt[2].BaseInfo.RgOnValue);
                    decimal decTr4RgErrFcoRatio = modEnt[3].GetErrFromRgErr(decimal.Parse(dtInputGateRegisterTr4On.ToString())) / modEnt[3].GetErrFromRgErr(modEnt[3].BaseInfo.RgOnValue);
                    // Di5 scales with the Tr1 turn-on resistance here and Di6 with Tr4's, as in the
                    // calcPowerLoss calls below.
                    decimal decDi5RgErrFcoRatio = modEnt[4].GetErrFromRgErr(decimal.Parse(dtInputGateRegisterTr1On.ToString())) / modEnt[4].GetErrFromRgErr(modEnt[4].BaseInfo.RgOnValue);
                    decimal decDi6RgErrFcoRatio = modEnt[5].GetErrFromRgErr(decimal.Parse(dtInputGateRegisterTr4On.ToString())) / modEnt[5].GetErrFromRgErr(modEnt[5].BaseInfo.RgOnValue);

                    // The decimal factors are turned into double through their string form.
                    double dtTr1RgEswOnFcoRatio = Double.Parse(decTr1RgEswOnFcoRatio.ToString());
                    double dtTr2RgEswOnFcoRatio = Double.Parse(decTr2RgEswOnFcoRatio.ToString());
                    double dtTr3RgEswOnFcoRatio = Double.Parse(decTr3RgEswOnFcoRatio.ToString());
                    double dtTr4RgEswOnFcoRatio = Double.Parse(decTr4RgEswOnFcoRatio.ToString());
                    double dtTr1RgEswOffFcoRatio = Double.Parse(decTr1RgEswOffFcoRatio.ToString());
                    double dtTr2RgEswOffFcoRatio = Double.Parse(decTr2RgEswOffFcoRatio.ToString());
                    double dtTr3RgEswOffFcoRatio = Double.Parse(decTr3RgEswOffFcoRatio.ToString());
                    double dtTr4RgEswOffFcoRatio = Double.Parse(decTr4RgEswOffFcoRatio.ToString());
                    double dtTr1RgErrFcoRatio = Double.Parse(decTr1RgErrFcoRatio.ToString());
                    double dtTr2RgErrFcoRatio = Double.Parse(decTr2RgErrFcoRatio.ToString());
                    double dtTr3RgErrFcoRatio = Double.Parse(decTr3RgErrFcoRatio.ToString());
                    double dtTr4RgErrFcoRatio = Double.Parse(decTr4RgErrFcoRatio.ToString());
                    double dtDi5RgErrFcoRatio = Double.Parse(decDi5RgErrFcoRatio.ToString());
                    double dtDi6RgErrFcoRatio = Double.Parse(decDi6RgErrFcoRatio.ToString());

                    // IGBT 瞬時パワーロス
                    double dtCaTr1PowerLossRatio = (dtCalTr1Pvce + (dtCalTr1EonFc * dtTr1RgEswOnFcoRatio + dtCalTr1EoffFc * dtTr1RgEswOffFcoRatio) * (dtInputV / dtTr1RgCalcVcc)) / dtiSecBase * 1000;
                    // Dividing by dtiSecBase and multiplying by 1000 undoes the step length. The
                    // conduction part thus reduces to duty × current × voltage, and the switching
                    // part to Fc × energy × gate factor × dtInputV/(2 × VccValue). Example: 0.5 ×
                    // 100 × 1.5 = 75, plus 10 × 5 × 1 × 0.75 = 37.5, gives 112.5.
                    double dtCaTr2PowerLossRatio = (dtCalTr2Pvce + (dtCalTr2EonFc * dtTr2RgEswOnFcoRatio + dtCalTr2EoffFc * dtTr2RgEswOffFcoRatio) * (dtInputV / dtTr2RgCalcVcc)) / dtiSecBase * 1000;
                    double dtCaTr3PowerLossRatio = (dtCalTr3Pvce + (dtCalTr3EonFc * dtTr3RgEswOnFcoRatio + dtCalTr3EoffFc * dtTr3RgEswOffFcoRatio) * (dtInputV / dtTr3RgCalcVcc)) / dtiSecBase * 1000;
                    double dtCaTr4PowerLossRatio = (dtCalTr4Pvce + (dtCalTr4EonFc * dtTr4RgEswOnFcoRatio + dtCalTr4EoffFc * dtTr4RgEswOffFcoRatio) * (dtInputV / dtTr4RgCalcVcc)) / dtiSecBase * 1000;

                    // FRD 瞬時パワーロス
                    double dtCaDi1PowerLossRatio = (dtCalDi1ErrFc * dtTr1RgErrFcoRatio * (dtInputV / dtTr1RgCalcVcc) + dtCalDi1Pvf) / dtiSecBase * 1000;
                    // Diode loss uses the same conversion: Fc × energy × gate factor × voltage
                    // ratio, plus duty-weighted current × voltage.
                    double dtCaDi2PowerLossRatio = (dtCalDi2ErrFc * dtTr2RgErrFcoRatio * (dtInputV / dtTr2RgCalcVcc) + dtCalDi2Pvf) / dtiSecBase * 1000;
                    double dtCaDi3PowerLossRatio = (dtCalDi3ErrFc * dtTr3RgErrFcoRatio * (dtInputV / dtTr3RgCalcVcc) + dtCalDi3Pvf) / dtiSecBase * 1000;
                    double dtCaDi4PowerLossRatio = (dtCalDi4ErrFc * dtTr4RgErrFcoRatio * (dtInputV / dtTr4RgCalcVcc) + dtCalDi4Pvf) / dtiSecBase * 1000;
                    double dtCaDi5PowerLossRatio = (dtCalDi5ErrFc * dtDi5RgErrFcoRatio * (dtInputV / dtDi5RgCalcVcc) + dtCalDi5Pvf) / dtiSecBase * 1000;
                    double dtCaDi6PowerLossRatio = (dtCalDi6ErrFc * dtDi6RgErrFcoRatio * (dtInputV / dtDi6RgCalcVcc) + dtCalDi6Pvf) / dtiSecBase * 1000;

                    // Powerlossの計算
                    // パターン1
                    calcPowerLoss(modSimResult[0], modEnt[0], dtCalTr1Pvce, dtCalTr1EonFc, dtCalTr1EoffFc, dtCalDi1Pvf, dtCalDi1ErrFc, dtInputFo, dtInputV, dtInputCaseTemp, dtInputGateRegisterTr1On, dtInputGateRegisterTr1Off, dtInputGateRegisterTr1On);
                    // calcPowerLoss adds this step to the period totals. The last resistance
                    // argument picks the gate factor for the diode energy, which for positions 0–3
                    // is each position's own turn-on resistance.
                    calcPowerLoss(modSimResult[1], modEnt[1], dtCalTr2Pvce, dtCalTr2EonFc, dtCalTr2EoffFc, dtCalDi2Pvf, dtCalDi2ErrFc, dtInputFo, dtInputV, dtInputCaseTemp, dtInputGateRegisterTr2On, dtInputGateRegisterTr2Off, dtInputGateRegisterTr2On);
                    calcPowerLoss(modSimResult[2], modEnt[2], dtCalTr3Pvce, dtCalTr3EonFc, dtCalTr3EoffFc, dtCalDi3Pvf, dtCalDi3ErrFc, dtInputFo, dtInputV, dtInputCaseTemp, dtInputGateRegisterTr3On, dtInputGateRegisterTr3Off, dtInputGateRegisterTr3On);
                    calcPowerLoss(modSimResult[3], modEnt[3], dtCalTr4Pvce, dtCalTr4EonFc, dtCalTr4EoffFc, dtCalDi4Pvf, dtCalDi4ErrFc, dtInputFo, dtInputV, dtInputCaseTemp, dtInputGateRegisterTr4On, dtInputGateRegisterTr4Off, dtInputGateRegisterTr4On);
                    // Diode-only positions pass 0 for every transistor input and for the on and
                    // off resistances; only their diode values and the diode resistance carry
                    // data.
                    calcPowerLoss(modSimResult[4], modEnt[4], 0, 0, 0, dtCalDi5Pvf, dtCalDi5ErrFc, dtInputFo, dtInputV, dtInputCaseTemp, 0, 0, dtInputGateRegisterTr1On);
                    calcPowerLoss(modSimResult[5], modEnt[5], 0, 0, 0, dtCalDi6Pvf, dtCalDi6ErrFc, dtInputFo, dtInputV, dtInputCaseTemp, 0, 0, dtInputGateRegisterTr4On);

                    // 共通リストの設定
                    for (int cnt = 0; cnt < modSimResult.Length; cnt++)
                    {
                        // The shared angle, time, voltage, current and duty values go to every
                        // result object, so each one holds a full copy of the common axis.
                        modSimResult[cnt].ltDivRad.Add(dtRad);
                        modSimResult[cnt].ltCenterRad.Add(dtCenterRad);
                        modSimResult[cnt].ltTime.Add(dtTime);
                        modSimResult[cnt].ltConVole.Add(dtConVtAve);
                        modSimResult[cnt].ltConIout.Add(dtConOut);
                        modSimResult[cnt].ltDuty_P.Add(dtDutyCTrAve);
                        modSimResult[cnt].ltDuty_N.Add(dtDutyCDiAve);
                    }

                    modSimResult[0].lt_Tr_Io.Add(dtCalTr1Io);
                    modSimResult[0].lt_Tr_Vce.Add(dtCalTr1Vce);
                    modSimResult[0].lt_Tr_Pvce.Add(dtCalTr1Pvce);
                    modSimResult[0].lt_Tr_Eon.Add(dtCalTr1Eon);
                    modSimResult[0].lt_Tr_Eon_fc.Add(dtCalTr1EonFc);
                    modSimResult[0].lt_Tr_Eoff.Add(dtCalTr1Eoff);
                    modSimResult[0].lt_Tr_Eoff_fc.Add(dtCalTr1EoffFc);
                    // lt_Tr_Powerloss and lt_Di_Powerloss are the per-step losses that
                    // doCalculationTempUpper repeats over two periods.
                    modSimResult[0].lt_Tr_Powerloss.Add((dtCaTr1PowerLossRatio));

                    modSimResult[0].lt_Di_Io.Add(dtCalDi1Io);
                    modSimResult[0].lt_Di_Vf.Add(dtCalDi1Vf);
                    modSimResult[0].lt_Di_Pvf.Add(dtCalDi1Pvf);
                    modSimResult[0].lt_Di_Err.Add(dtCalDi1Err);
                    modSimResult[0].lt_Di_Err_fc.Add(dtCalDi1ErrFc);
                    modSimResult[0].lt_Di_Powerloss.Add((dtCaDi1PowerLossRatio));

                    // 2
                    modSimResult[1].lt_Tr_Io.Add(dtCalTr2Io);
                    modSimResult[1].lt_Tr_Vce.Add(dtCalTr2Vce);
                    modSimResult[1].lt_Tr_Pvce.Add(dtCalTr2Pvce);
                    modSimResult[1].lt_Tr_Eon.Add(dtCalTr2Eon);
                    modSimResult[1].lt_Tr_Eon_fc.Add(dtCalTr2EonFc);
                    modSimResult[1].lt_Tr_Eoff.Add(dtCalTr2Eoff);
                    modSimResult[1].lt_Tr_Eoff_fc.Add(dtCalTr2EoffFc);
                    modSimResult[1].lt_Tr_Powerloss.Add((dtCaTr2PowerLossRatio));

                    modSimResult[1].lt_Di_Io.Add(dtCalDi2Io);
                    modSimResult[1].lt_Di_Vf.Add(dtCalDi2Vf);
                    modSimResult[1].lt_Di_Pvf.Add(dtCalDi2Pvf);
                    modSimResult[1].lt_Di_Err.Add(dtCalDi2Err);
                    modSimResult[1].lt_Di_Err_fc.Add(dtCalDi2ErrFc);
                    modSimResult[1].lt_Di_Powerloss.Add((dtCaDi2PowerLossRatio));

                    // 3
                    modSimResult[2].lt_Tr_Io.Add(dtCalTr3Io);
                    modSimResult[2].lt_Tr_Vce.Add(dtCalTr3Vce);
                    modSimResult[2].lt_Tr_Pvce.Add(dtCalTr3Pvce);
                    modSimResult[2].lt_Tr_Eon.Add(dtCalTr3Eon);
                    modSimResult[2].lt_Tr_Eon_fc.Add(dtCalTr3EonFc);
                    modSimResult[2].lt_Tr_Eoff.Add(dtCalTr3Eoff);
                    modSimResult[2].lt_Tr_Eoff_fc.Add(dtCalTr3EoffFc);
                    modSimResult[2].lt_Tr_Powerloss.Add((dtCaTr3PowerLossRatio));

                    modSimResult[2].lt_Di_Io.Add(dtCalDi3Io);
                    modSimResult[2].lt_Di_Vf.Add(dtCalDi3Vf);
                    modSimResult[2].lt_Di_Pvf.Add(dtCalDi3Pvf);
                    modSimResult[2].lt_Di_Err.Add(dtCalDi3Err);
                    modSimResult[2].lt_Di_Err_fc.Add(dtCalDi3ErrFc);
                    modSimResult[2].lt_Di_Powerloss.Add((dtCaDi3PowerLossRatio));

                    // 4
                    modSimResult[3].lt_Tr_Io.Add(dtCalTr4Io);
                    modSimResult[3].lt_Tr_Vce.Add(dtCalTr4Vce);
                    modSimResult[3].lt_Tr_Pvce.Add(dtCalTr4Pvce);
                    modSimResult[3].lt_Tr_Eon.Add(dtCalTr4Eon);
                    modSimResult[3].lt_Tr_Eon_fc.Add(dtCalTr4EonFc);
                    modSimResult[3].lt_Tr_Eoff.Add(dtCalTr4Eoff);
                    modSimResult[3].lt_Tr_Eoff_fc.Add(dtCalTr4EoffFc);
                    modSimResult[3].lt_Tr_Powerloss.Add((dtCaTr4PowerLossRatio));

                    modSimResult[3].lt_Di_Io.Add(dtCalDi4Io);
                    modSimResult[3].lt_Di_Vf.Add(dtCalDi4Vf);
                    modSimResult[3].lt_Di_Pvf.Add(dtCalDi4Pvf);
                    modSimResult[3].lt_Di_Err.Add(dtCalDi4Err);
                    modSimResult[3].lt_Di_Err_fc.Add(dtCalDi4ErrFc);
                    modSimResult[3].lt_Di_Powerloss.Add((dtCaDi4PowerLossRatio));

                    // 5
                    modSimResult[4].lt_Di_Io.Add(dtCalDi5Io);
                    // Positions 4 and 5 get diode lists only, so their transistor lists stay empty
                    // after the reset.
                    modSimResult[4].lt_Di_Vf.Add(dtCalDi5Vf);
                    modSimResult[4].lt_Di_Pvf.Add(dtCalDi5Pvf);
                    modSimResult[4].lt_Di_Err.Add(dtCalDi5Err);
                    modSimResult[4].lt_Di_Err_fc.Add(dtCalDi5ErrFc);
                    modSimResult[4].lt_Di_Powerloss.Add((dtCaDi5PowerLossRatio));

                    // 6
                    modSimResult[5].lt_Di_Io.Add(dtCalDi6Io);
                    modSimResult[5].lt_Di_Vf.Add(dtCalDi6Vf);
                    modSimResult[5].lt_Di_Pvf.Add(dtCalDi6Pvf);
                    modSimResult[5].lt_Di_Err.Add(dtCalDi6Err);
                    modSimResult[5].lt_Di_Err_fc.Add(dtCalDi6ErrFc);
                    modSimResult[5].lt_Di_Powerloss.Add((dtCaDi6PowerLossRatio));

                    if (iLogShowFlag == 1)
                    {
                        // Prints one row per step, each value with five decimals, in the header's
                        // column order.
                        Console.WriteLine(
                        dtRad.ToString("0.00000") + "\t"
                        + dtCenterRad.ToString("0.00000") + "\t"
                        + dtTime.ToString("0.00000") + "\t"
                        + dtConVtAve.ToString("0.00000") + "\t"
                        + dtConOut.ToString("0.00000") + "\t"
                        + dtDutyCTrAve.ToString("0.00000") + "\t"
                        + dtDutyCDiAve.ToString("0.00000") + "\t"
                        + dtCalTr1Io.ToString("0.00000") + "\t"
                        + dtCalTr1Vce.ToString("0.00000") + "\t"
                        + dtCalTr1Pvce.ToString("0.00000") + "\t"
                        + dtCalTr1Eon.ToString("0.00000") + "\t"
                        + dtCalTr1EonFc.ToString("0.00000") + "\t"
                        + dtCalTr1Eoff.ToString("0.00000") + "\t"
                        + dtCalTr1EoffFc.ToString("0.00000") + "\t"
                        + dtCalDi1Io.ToString("0.00000") + "\t"
                        + dtCalDi1Vf.ToString("0.00000") + "\t"
                        + dtCalDi1Pvf.ToString("0.00000") + "\t"
                        + dtCalDi1Err.ToString("0.00000") + "\t"
                        + dtCalDi1ErrFc.ToString("0.00000") + "\t"
                        + dtCalTr2Io.ToString("0.00000") + "\t"
                        + dtCalTr2Vce.ToString("0.00000") + "\t"
                        + dtCalTr2Pvce.ToString("0.00000") + "\t"
                        + dtCalTr2Eon.ToString("0.00000") + "\t"
                        + dtCalTr2EonFc.ToString("0.00000") + "\t"
                        + dtCalTr2Eoff.ToString("0.00000") + "\t"
                        + dtCalTr2EoffFc.ToString("0.00000") + "\t"
                        + dtCalDi2Io.ToString("0.00000") + "\t"
                        + dtCalDi2Vf.ToString("0.00000") + "\t"
                        + dtCalDi2Pvf.ToString("0.00000") + "\t"
                        + dtCalDi2Err.ToString("0.00000") + "\t"
                        + dtCalDi2ErrFc.ToString("0.00000") + "\t"
                        + dtCalTr3Io.ToString("0.00000") + "\t"
                        + dtCalTr3Vce.ToString("0.00000") + "\t"
                        + dtCalTr3Pvce.ToString("0.00000") + "\t"
                        + dtCalTr3Eon.ToString("0.00000") + "\t"
                        + dtCalTr3EonFc.ToString("0.00000") + "\t"
                        + dtCalTr3Eoff.ToString("0.00000") + "\t"
                        + dtCalTr3EoffFc.ToString("0.00000") + "\t"
                        + dtCalDi3Io.ToString("0.00000") + "\t"
                        + dtCalDi3Vf.ToString("0.00000") + "\t"
                        + dtCalDi3Pvf.ToString("0.00000") + "\t"
                        + dtCalDi3Err.ToString("0.00000") + "\t"
                        + dtCalDi3ErrFc.ToString("0.00000") + "\t"
                        + dtCalTr4Io.ToString("0.00000") + "\t"
                        + dtCalTr4Vce.ToString("0.00000") + "\t"
                        + dtCalTr4Pvce.ToString("0.00000") + "\t"
                        + dtCalTr4Eon.ToString("0.00000") + "\t"
                        + dtCalTr4EonFc.ToString("0.00000") + "\t"
                        + dtCalTr4Eoff.ToString("0.00000") + "\t"
                        + dtCalTr4EoffFc.ToString("0.00000") + "\t"
                        + dtCalDi4Io.ToString("0.00000") + "\t"
                        + dtCalDi4Vf.ToString("0.00000") + "\t"
                        + dtCalDi4Pvf.ToString("0.00000") + "\t"
                        + dtCalDi4Err.ToString("0.00000") + "\t"
                        + dtCalDi4ErrFc.ToString("0.00000") + "\t"
                        + dtCalDi5Io.ToString("0.00000") + "\t"
                        + dtCalDi5Vf.ToString("0.00000") + "\t"
                        + dtCalDi5Pvf.ToString("0.00000") + "\t"
                        + dtCalDi5Err.ToString("0.00000") + "\t"
                        + dtCalDi5ErrFc.ToString("0.00000") + "\t"
                        + dtCalDi6Io.ToString("0.00000") + "\t"
                        + dtCalDi6Vf.ToString("0.00000") + "\t"
                        + dtCalDi6Pvf.ToString("0.00000") + "\t"
                        + dtCalDi6Err.ToString("0.00000") + "\t"
                        + dtCalDi6ErrFc.ToString("0.00000") + "\t"
                        + dtCaTr1PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaDi1PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaTr2PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaDi2PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaTr3PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaDi3PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaTr4PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaDi4PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaDi5PowerLossRatio.ToString("0.00000") + "\t"
                        + dtCaDi6PowerLossRatio.ToString("0.00000")
                    );
                    }
                }
            }
            catch (Exception)
            {
                // A failed lookup, parse or decimal division ends the whole period with false.
                // Lists already filled for earlier steps remain.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds one step's energies for one position to that result's period totals in four
        /// variants: plain, scaled by Fo/1000, additionally scaled by the voltage ratio, and
        /// additionally scaled by gate factors. It then recomputes the derived junction
        /// temperatures from the running totals. It is called once per step for each position, so
        /// only the values after the last step are period results. The Tr1 and Di1 parameter names
        /// carry whichever position's values are passed.
        /// </summary>
        private static void calcPowerLoss(
              ModuleSimulationResult modSimResult
            , Jp.Co.GalleRex.PowerLossSim.Models.ModuleEntity modEnt
            , double dtTr1Pvce
            , double dtTr1EonFcoRatio
            , double dtTr1EoffFcoRatio
            , double dtDi1Pvce
            , double dtDi1ErrFcoRatio
            , double dtInputFo
            , double dtInputV
            , double dtInputCaseTemp
            , double dtInputGateRegisterOn
            , double dtInputGateRegisterOff
            , double dtInputGateRegisterErr
            )
        {
            // Any exception is swallowed. Fields updated before it keep their new values, fields
            // after it miss this step, and the caller is not told.
            try
            {
                // 計算結果 IGBT
                modSimResult.dtPVCE = modSimResult.dtPVCE + dtTr1Pvce;
                // The plain totals add the step values unscaled.
                modSimResult.dtEon = modSimResult.dtEon + dtTr1EonFcoRatio;
                modSimResult.dtEoff = modSimResult.dtEoff + dtTr1EoffFcoRatio;
                modSimResult.dtEon_Eoff = modSimResult.dtEon_Eoff + dtTr1EonFcoRatio + dtTr1EoffFcoRatio;
                // 計算結果 FRD
                modSimResult.dtPVF = modSimResult.dtPVF + dtDi1Pvce;
                modSimResult.dtEdsw = modSimResult.dtEdsw + dtDi1ErrFcoRatio;

                // 計算結果 合算値
                modSimResult.dtPIGBT = modSimResult.dtPIGBT + dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio;
                // dtPFRD adds the diode conduction and diode energy, and dtParm adds both parts of
                // the position.
                modSimResult.dtPFRD = modSimResult.dtPFRD + dtDi1Pvce + dtDi1ErrFcoRatio;
                modSimResult.dtParm = modSimResult.dtParm + dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio + dtDi1Pvce + dtDi1ErrFcoRatio;

                // 計算結果(Foutの値を考慮した計算を行います)
                // 計算結果 IGBT
                modSimResult.dtPVCE_fout = modSimResult.dtPVCE_fout + (dtTr1Pvce * dtInputFo / 1000);
                // Multiplying by Fo/1000 turns a step's energy into its share of the period mean.
                // For conduction, duty × current × step length/1000 × Fo/1000 works out to duty ×
                // current × voltage / 360. After 360 steps, dtPVCE_fout is therefore the mean of
                // duty × current × voltage over the period.
                modSimResult.dtEon_fout = modSimResult.dtEon_fout + (dtTr1EonFcoRatio * dtInputFo / 1000);
                modSimResult.dtEoff_fout = modSimResult.dtEoff_fout + (dtTr1EoffFcoRatio * dtInputFo / 1000);
                modSimResult.dtEon_Eoff_fout = modSimResult.dtEon_Eoff_fout + ((dtTr1EonFcoRatio + dtTr1EoffFcoRatio) * dtInputFo / 1000);
                // 計算結果 FRD
                modSimResult.dtPVF_fout = modSimResult.dtPVF_fout + (dtDi1Pvce * dtInputFo / 1000);
                modSimResult.dtEdsw_fout = modSimResult.dtEdsw_fout + (dtDi1ErrFcoRatio * dtInputFo / 1000);

                // 計算結果 合算値
                modSimResult.dtPIGBT_fout = modSimResult.dtPIGBT_fout + ((dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio) * dtInputFo / 1000);
                modSimResult.dtPFRD_fout = modSimResult.dtPFRD_fout + ((dtDi1Pvce + dtDi1ErrFcoRatio) * dtInputFo / 1000);
                modSimResult.dtParm_fout = modSimResult.dtParm_fout + ((dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio + dtDi1Pvce + dtDi1ErrFcoRatio) * dtInputFo / 1000);
                // The temperature rises use the running totals, so each call rewrites them; after
                // the last step they follow from the full-period mean. Example: mean 100 × RthTr
                // 0.2 = 20.
                modSimResult.dtdTjIGBT_fout = modSimResult.dtPIGBT_fout * double.Parse(modEnt.BaseInfo.RthTrValue.ToString());
                modSimResult.dtdTjFRD_fout = modSimResult.dtPFRD_fout * double.Parse(modEnt.BaseInfo.RthDiValue.ToString());
                modSimResult.dtdTc_f_fout = modSimResult.dtParm_fout * double.Parse(modEnt.BaseInfo.ThermalContactResistanceValue.ToString());
                // Junction temperature = own rise + contact rise from the summed loss + case
                // temperature; for example, 20 + 7 + 80 = 107.
                modSimResult.dtTjIGBT_fout = modSimResult.dtdTjIGBT_fout + modSimResult.dtdTc_f_fout + dtInputCaseTemp;
                modSimResult.dtTjFRD_fout = modSimResult.dtdTjFRD_fout + modSimResult.dtdTc_f_fout + dtInputCaseTemp;
                // The larger of the two becomes dtTjmax_fout; on a tie the diode value is taken,
                // which is the same number.
                if (modSimResult.dtTjIGBT_fout > modSimResult.dtTjFRD_fout)
                {
                    modSimResult.dtTjmax_fout = modSimResult.dtTjIGBT_fout;
                }
                else
                {
                    modSimResult.dtTjmax_fout = modSimResult.dtTjFRD_fout;
                }

                // 計算結果(VccとInputVの値を考慮した計算を行います)
                double dtVccHaritu = dtInputV / double.Parse(modEnt.BaseInfo.VccValue.ToString()) / 2;
                // 計算結果 IGBT
                modSimResult.dtPVCE_vcc = modSimResult.dtPVCE_vcc + (dtTr1Pvce * dtInputFo / 1000);
                // dtVccHaritu above is dtInputV / VccValue / 2, the same ratio as in
                // doCalculationOneCycle. In this variant the transistor conduction (dtPVCE_vcc) is
                // not multiplied by it, while the diode conduction and all switching energies are.
                modSimResult.dtEon_vcc = modSimResult.dtEon_vcc + (dtTr1EonFcoRatio * dtInputFo / 1000) * dtVccHaritu;
                modSimResult.dtEoff_vcc = modSimResult.dtEoff_vcc + (dtTr1EoffFcoRatio * dtInputFo / 1000) * dtVccHaritu;
                modSimResult.dtEon_Eoff_vcc = modSimResult.dtEon_Eoff_vcc + ((dtTr1EonFcoRatio + dtTr1EoffFcoRatio) * dtInputFo / 1000) * dtVccHaritu;
                // 計算結果 FRD
                modSimResult.dtPVF_vcc = modSimResult.dtPVF_vcc + (dtDi1Pvce * dtInputFo / 1000) * dtVccHaritu;
                // Diode energy in the _vcc variant: scaled by Fo/1000 and the voltage ratio.
                modSimResult.dtEdsw_vcc = modSimResult.dtEdsw_vcc + (dtDi1ErrFcoRatio * dtInputFo / 1000) * dtVccHaritu;

                // 計算結果 合算値
                modSimResult.dtPIGBT_vcc = modSimResult.dtPIGBT_vcc + ((dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio) * dtInputFo / 1000) * dtVccHaritu;
                modSimResult.dtPFRD_vcc = modSimResult.dtPFRD_vcc + ((dtDi1Pvce + dtDi1ErrFcoRatio) * dtInputFo / 1000) * dtVccHaritu;
                modSimResult.dtParm_vcc = modSimResult.dtParm_vcc + ((dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio + dtDi1Pvce + dtDi1ErrFcoRatio) * dtInputFo / 1000) * dtVccHaritu;
                // Same chain of rise, junction temperature and maximum as in the _fout variant,
                // built from the _vcc totals.
                modSimResult.dtdTjIGBT_vcc = modSimResult.dtPIGBT_vcc * double.Parse(modEnt.BaseInfo.RthTrValue.ToString());
                modSimResult.dtdTjFRD_vcc = modSimResult.dtPFRD_vcc * double.Parse(modEnt.BaseInfo.RthDiValue.ToString());
                modSimResult.dtdTc_f_vcc = modSimResult.dtParm_vcc * double.Parse(modEnt.BaseInfo.ThermalContactResistanceValue.ToString());
                modSimResult.dtTjIGBT_vcc = modSimResult.dtdTjIGBT_vcc + modSimResult.dtdTc_f_vcc + dtInputCaseTemp;
                modSimResult.dtTjFRD_vcc = modSimResult.dtdTjFRD_vcc + modSimResult.dtdTc_f_vcc + dtInputCaseTemp;
                if (modSimResult.dtTjIGBT_vcc > modSimResult.dtTjFRD_vcc)
                {
                    modSimResult.dtTjmax_vcc = modSimResult.dtTjIGBT_vcc;
                }
                else
                {
                    modSimResult.dtTjmax_vcc = modSimResult.dtTjFRD_vcc;
                }

                // 計算結果(ゲート抵抗の値を考慮した計算を行います)
                // ゲート抵抗補正をかける
                decimal decCalTr1EswONEswOffRatio = modEnt.GetEswOnFromRgEswOn(modEnt.BaseInfo.RgOnValue);
                // Each gate factor is the table value at the passed resistance divided by the
                // value at the reference, recomputed on every call. Doubles are divided here, so a
                // zero reference gives Infinity or NaN rather than an exception. The decimal
                // lookups and Parse calls can still throw into the swallowing catch.
                decimal decCalTr1RgEswOnFcoRatio = modEnt.GetEswOnFromRgEswOn(decimal.Parse(dtInputGateRegisterOn.ToString()));
                double dtCalTr1RgEswOnFcoRatio = Double.Parse(decCalTr1RgEswOnFcoRatio.ToString()) / Double.Parse(decCalTr1EswONEswOffRatio.ToString());

                decimal decCalTr1RgEswOffFcoRatioB = modEnt.GetEswOffFromRgEswOff(modEnt.BaseInfo.RgOffValue);
                decimal decCalTr1RgEswOffFcoRatio = modEnt.GetEswOffFromRgEswOff(decimal.Parse(dtInputGateRegisterOff.ToString()));
                // The turn-off factor uses RgOffValue as reference and the passed off resistance.
                double dtCalTr1RgEswOffFcoRatio = Double.Parse(decCalTr1RgEswOffFcoRatio.ToString()) / Double.Parse(decCalTr1RgEswOffFcoRatioB.ToString());

                decimal decCalTr1ErrFcoRatioB = modEnt.GetErrFromRgErr(modEnt.BaseInfo.RgOnValue);
                decimal decCalTr1RgErrFcoRatio = modEnt.GetErrFromRgErr(decimal.Parse(dtInputGateRegisterErr.ToString()));
                // The diode factor uses RgOnValue as reference and dtInputGateRegisterErr, the
                // last resistance argument.
                double dtCalTr1RgErrFcoRatio = Double.Parse(decCalTr1RgErrFcoRatio.ToString()) / Double.Parse(decCalTr1ErrFcoRatioB.ToString());

                // In the _rg variant neither conduction total is scaled by the voltage ratio or a
                // gate factor; only switching energies are. These totals match the per-step loss
                // lists of doCalculationOneCycle, whose mean they equal.
                modSimResult.dtPVCE_rg = modSimResult.dtPVCE_rg + (dtTr1Pvce * dtInputFo / 1000);
                modSimResult.dtEon_rg = modSimResult.dtEon_rg + (dtTr1EonFcoRatio * dtInputFo / 1000) * dtVccHaritu * dtCalTr1RgEswOnFcoRatio;
                modSimResult.dtEoff_rg = modSimResult.dtEoff_rg + (dtTr1EoffFcoRatio * dtInputFo / 1000) * dtVccHaritu * dtCalTr1RgEswOffFcoRatio;
                // The combined switching total multiplies each energy by its own gate factor, then
                // by Fo/1000 and the voltage ratio.
                modSimResult.dtEon_Eoff_rg = modSimResult.dtEon_Eoff_rg
                    + ((
                        dtTr1EonFcoRatio * dtCalTr1RgEswOnFcoRatio
                        + dtTr1EoffFcoRatio * dtCalTr1RgEswOffFcoRatio
                    ) * dtInputFo / 1000) * dtVccHaritu;
                // 計算結果 FRD
                modSimResult.dtPVF_rg = modSimResult.dtPVF_rg + (dtDi1Pvce * dtInputFo / 1000);
                // The diode energy total uses its gate factor and the voltage ratio.
                modSimResult.dtEdsw_rg = modSimResult.dtEdsw_rg + (dtDi1ErrFcoRatio * dtInputFo / 1000) * dtVccHaritu * dtCalTr1RgErrFcoRatio;

                // 計算結果 合算値
                modSimResult.dtPIGBT_rg = modSimResult.dtPIGBT_rg
                    + ((
                        dtTr1EonFcoRatio * dtCalTr1RgEswOnFcoRatio
                        + dtTr1EoffFcoRatio * dtCalTr1RgEswOffFcoRatio
                    ) * dtInputFo / 1000) * dtVccHaritu
                    + dtTr1Pvce * dtInputFo / 1000;
                // dtPFRD_rg is the diode switching part plus the diode conduction part, both per
                // Fo/1000; doCalculationTempUpper uses it as the base diode loss.
                modSimResult.dtPFRD_rg = modSimResult.dtPFRD_rg
                    + (dtDi1ErrFcoRatio * dtCalTr1RgErrFcoRatio * dtInputFo / 1000) * dtVccHaritu + dtDi1Pvce * dtInputFo / 1000;
                // dtParm_rg adds the same terms as dtPIGBT_rg and dtPFRD_rg, so after a reset it
                // equals their sum up to rounding.
                modSimResult.dtParm_rg = modSimResult.dtParm_rg
                    + ((
                        dtTr1EonFcoRatio * dtCalTr1RgEswOnFcoRatio
                        + dtTr1EoffFcoRatio * dtCalTr1RgEswOffFcoRatio
                    ) * dtInputFo / 1000) * dtVccHaritu
                    + dtTr1Pvce * dtInputFo / 1000
                    + (
                        dtDi1ErrFcoRatio * dtCalTr1RgErrFcoRatio * dtInputFo / 1000
                    ) * dtVccHaritu + dtDi1Pvce * dtInputFo / 1000;
                // These rises feed doCalculationTcmax, which subtracts them from TfMax, and
                // doCalculationTempUpper, which subtracts them from Tj.
                modSimResult.dtdTjIGBT_rg = modSimResult.dtPIGBT_rg * double.Parse(modEnt.BaseInfo.RthTrValue.ToString());
                modSimResult.dtdTjFRD_rg = modSimResult.dtPFRD_rg * double.Parse(modEnt.BaseInfo.RthDiValue.ToString());
                modSimResult.dtdTc_f_rg = modSimResult.dtParm_rg * double.Parse(modEnt.BaseInfo.ThermalContactResistanceValue.ToString());
                // Example: rise 20, contact rise 7 and case 80 give 107. The Tj − rise difference
                // read later is thus 87, the case temperature plus the contact rise.
                modSimResult.dtTjIGBT_rg = modSimResult.dtdTjIGBT_rg + modSimResult.dtdTc_f_rg + dtInputCaseTemp;
                modSimResult.dtTjFRD_rg = modSimResult.dtdTjFRD_rg + modSimResult.dtdTc_f_rg + dtInputCaseTemp;
                // dtTjmax_rg keeps the hotter of the position's transistor and diode junction
                // temperatures; on a tie the diode value is used.
                if (modSimResult.dtTjIGBT_rg > modSimResult.dtTjFRD_rg)
                {
                    modSimResult.dtTjmax_rg = modSimResult.dtTjIGBT_rg;
                }
                else
                {
                    modSimResult.dtTjmax_rg = modSimResult.dtTjFRD_rg;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
