/*
 * Simulates one sine-wave output cycle as 360 one-degree divisions for six module entries: four
 * transistor/diode pairs (indices 0 to 3) and two diode-only entries (4 and 5).
 * doCalculationOneCycle clamps the inputs and works out the output current and duties for each
 * division. It splits the current among the devices by its sign and the half-cycle, and reads Vce,
 * Vf, Eon, Eoff and Err from each ModuleEntity's curves. It then appends per-division lists and
 * calls calcPowerLoss, which adds into each ModuleSimulationResult's cycle totals and steady
 * junction temperatures. doCalculationTempUpper, doCalculationTcmax and
 * doCalculationFcPropertyFromIc then read those lists and the _rg totals, so doCalculationOneCycle
 * has to run first. The arrays are matched by position: modEnt[k] describes the devices whose
 * results go to modSimResult[k].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jp.Co.GalleRex.PowerLossSim.Models;

namespace Jp.Co.GalleRex.PowerLossSim.ThreeLevel.Calc
{
    /// <summary>
    /// TNPC用計算クラス
    /// </summary>
    public class TNPCCalculation
    {
        // 計算条件の入力データのLower値のチェック
        // (入力値が0.0以下とならないように修正する)
        // (入力値が0.0より大きい場合は何もしない)
        private static void checkSimulationCondition(SimulationCondition simCon)
        {
            // The clamped values are written back into simCon, so the caller's object changes in
            // place and every later method sees them. All of the public calculation methods call
            // this again, and that does no harm, because clamping a value that is already clamped
            // leaves it unchanged. dtInputPF is not in this list, so a power factor of zero, a
            // negative one or one above 1 passes through unchanged.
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

        // 計算条件の入力データのLower値のチェック
        // (入力値が0.0以下とならないように修正する)
        // (入力値が0.0より大きい場合は何もしない)
        private static double checkLowerData(double dtInput)
        {
            // Any value below 0.0001, including zero and negatives, becomes 0.0001, so the later
            // divisions by output frequency and similar inputs never divide by zero. For example,
            // fo = 0 becomes 0.0001 and -3 becomes 0.0001, while 0.0001 and 50 stay as they are.
            // NaN fails the comparison and is returned unchanged.
            if (dtInput < 0.0001) return 0.0001;
            return dtInput;
        }

        /// <summary>
        /// Returns the larger of the two values, and the first argument on a tie. If dtComp is NaN
        /// the comparison is false and dtIn is kept, so a running maximum is not replaced by a NaN
        /// sample. A NaN already held in dtIn stays NaN.
        /// </summary>
        private static double compareMax(double dtIn, double dtComp)
        {
            if (dtIn < dtComp) return dtComp;
            else return dtIn;
        }

        /// <summary>
        /// Returns the smaller value, keeping dtIn on a tie or when dtComp is NaN. It is used with
        /// compareMax to track the temperature range of the second simulated cycle in
        /// doCalculationTempUpper.
        /// </summary>
        private static double compareMin(double dtIn, double dtComp)
        {
            if (dtIn > dtComp) return dtComp;
            else return dtIn;
        }

        #region 1周期のSIM計算呼出し： doCalculationOneCycle メソッド
        /// <summary>
        /// 計算条件のデータ保持クラスを利用し、各分割ごとの計算を行い、モジュールの計算結果格納クラスにデータを格納する
        /// </summary>
        /// <param name="simCon">計算条件のデータ格納クラス</param>
        /// <param name="modEnt">モジュールのデータ保持クラス</param>
        /// <param name="modSimResult">計算結果の格納先(モジュールの計算結果格納クラス)</param>
        /// <param name="iLogShowFlag">ログ出力フラグ(1:出力する)</param>
        /// <returns>処理メッセージフラグ(<em>true</em>:OK、<em>false</em>:NG)</returns>
        public static bool doCalculationOneCycle(SimulationCondition simCon, ModuleEntity[] modEnt, ModuleSimulationResult[] modSimResult, int iLogShowFlag)
        {
            // Any exception raised in the body is caught and turned into a false return. Examples
            // are an index past an array end, a decimal DivideByZeroException when a base
            // gate-resistor energy is zero, or an exception from a ModuleEntity curve lookup. The
            // result objects then hold whatever was cleared and appended before the failure.
            try
            {
                // 計算条件の入力データのLower値のチェック
                checkSimulationCondition(simCon);

                // The locals are read after the clamp above, so the whole loop works with the
                // clamped inputs. dtInputPF is read as given.
                double dtInputV = simCon.dtInputV;
                double dtInputArms = simCon.dtInputArms;
                double dtInputPF = simCon.dtInputPF;
                double dtInputM = simCon.dtInputM;
                double dtInputFc = simCon.dtInputFc;
                double dtInputFo = simCon.dtInputFo;
                double dtInputCaseTemp = simCon.dtInputCaseTemp;
                double dtInputGateRegisterTr1On = simCon.dtInputGateRegisterTr1On;
                double dtInputGateRegisterTr1Off = simCon.dtInputGateRegisterTr1Off;
                double dtInputGateRegisterTr2On = simCon.dtInputGateRegisterTr2On;
                double dtInputGateRegisterTr2Off = simCon.dtInputGateRegisterTr2Off;
                double dtInputGateRegisterTr3On = simCon.dtInputGateRegisterTr3On;
                double dtInputGateRegisterTr3Off = simCon.dtInputGateRegisterTr3Off;
                double dtInputGateRegisterTr4On = simCon.dtInputGateRegisterTr4On;
                double dtInputGateRegisterTr4Off = simCon.dtInputGateRegisterTr4Off;

                // モジュールのデータ保持クラス配列の要素数の確認(4よりも小さい場合、計算不可能なためエラー終了する)
                if (modEnt == null || modEnt.Length < 4)
                {
                    return false;
                }

                // モジュールの計算結果格納用クラス配列の要素数の確認(4よりも小さい場合、計算不可能なためエラー終了する)
                if (modSimResult == null || modSimResult.Length < 4)
                {
                    // The index-based code below writes to fixed positions in both arrays, so
                    // their element order matters: position k of modEnt supplies the curves for
                    // the devices stored at position k of modSimResult.
                    return false;
                }

                // loadRadRange : 計算対象の負荷電流基準相対角 ( 0 - 360 ) [deg]
                double loadRadRange = 360.0;

                // 電流実効値から電流ピーク値に変換
                // Iarms → Iapeak
                double dtInputAPK = dtInputArms * Math.Sqrt(2);

                // 力率の逆算(PFから角度に変換)
                // 力率 → 力率角度 [度]
                double dtPFRad = Math.Acos(dtInputPF) / Math.PI * 180;

                // 分割ステップ(fixedPerVRadius)
                double step = 1.0;

                // 1分割(1度)あたりの時間 [μs]
                double dtTimePerDiv = 1.0 / dtInputFo / 360 * 1000 * 1000;

                // 1分割(1度)あたりのスイッチング回数(×1000)
                double dtSwitchPerDiv = dtInputFc / dtInputFo / 360 * 1000;

                // The derived values above drive every division. Take fo = 50, fc = 10000, Arms =
                // 100 and PF = 0.8. The peak current is 141.42 A and the phase lag is acos(0.8) =
                // 36.87 degrees. dtTimePerDiv is 1e6 / 50 / 360 = 55.556, and dtSwitchPerDiv is
                // 10000 / 50 / 360 × 1000 = 555.6. A PF outside -1..1 makes Math.Acos return NaN,
                // and that NaN then reaches every Iout. The tab-separated header is printed only
                // when the flag is exactly 1. Its column order matches the row written at the end
                // of each division.
                if (iLogShowFlag == 1)
                {
                    Console.WriteLine("分割No\tセンター角\tTime(ms)\t平均電圧\t出力電流\tDuty-P\tDuty-N\tTr1 Io\tTr1 Vce\tTr1 Pvce\tTr1 Eon\tTr1 Eon(fc)\tTr1 Eoff\tTr1 Eoff(fc)\tDi1 Io\tDi1 Vf\tDi1 Pvf\tDi1 Err\tDi1 Err(fc)\tTr2 Io\tTr2 Vce\tTr2 Pvce\tTr2 Eon\tTr2 Eon(fc)\tTr2 Eoff\tTr2 Eoff(fc)\tDi2 Io\tDi2 Vf\tDi2 Pvf\tDi2 Err\tDi2 Err(fc)\tTr3 Io\tTr3 Vce\tTr3 Pvce\tTr3 Eon\tTr3 Eon(fc)\tTr3 Eoff\tTr3 Eoff(fc)\tDi3 Io\tDi3 Vf\tDi3 Pvf\tDi3 Err\tDi3 Err(fc)\tTr4 Io\tTr4 Vce\tTr4 Pvce\tTr4 Eon\tTr4 Eon(fc)\tTr4 Eoff\tTr4 Eoff(fc)\tDi4 Io\tDi4 Vf\tDi4 Pvf\tDi4 Err\tDi4 Err(fc)\tDi5 Io\tDi5 Vf\tDi5 Pvf\tDi5 Err\tDi5 Err(fc)\tDi6 Io\tDi6 Vf\tDi6 Pvf\tDi6 Err\tDi6 Err(fc)\tTr1 Powerloss\tDi1 Powerloss\tTr2 Powerloss\tDi2 Powerloss\tTr3 Powerloss\tDi3 Powerloss\tTr4 Powerloss\tDi4 Powerloss\tDi5 Powerloss\tDi6 Powerloss");
                }

                // 計算結果格納先の初期化
                for (int iLoop = 0; iLoop < modSimResult.Length; iLoop++)
                {
                    // データの一時クリア
                    modSimResult[iLoop].ltDivRad.Clear();
                    // Every list is emptied because the loop below appends exactly one entry per
                    // division. doCalculationTempUpper later reads entries 0 to 359 by index and
                    // expects each list to hold exactly one cycle. This loop runs over
                    // modSimResult.Length, while the code below addresses indices 0 to 5 directly.
                    modSimResult[iLoop].ltCenterRad.Clear();
                    modSimResult[iLoop].ltTime.Clear();
                    modSimResult[iLoop].ltConVole.Clear();
                    modSimResult[iLoop].ltConIout.Clear();
                    modSimResult[iLoop].ltDuty_P.Clear();
                    modSimResult[iLoop].ltDuty_N.Clear();
                    modSimResult[iLoop].lt_Di_Err.Clear();
                    modSimResult[iLoop].lt_Di_Err_fc.Clear();
                    modSimResult[iLoop].lt_Di_Io.Clear();
                    modSimResult[iLoop].lt_Di_Powerloss.Clear();
                    modSimResult[iLoop].lt_Di_Pvf.Clear();
                    modSimResult[iLoop].lt_Di_Vf.Clear();
                    modSimResult[iLoop].lt_Tr_Eoff.Clear();
                    modSimResult[iLoop].lt_Tr_Eoff_fc.Clear();
                    modSimResult[iLoop].lt_Tr_Eon.Clear();
                    modSimResult[iLoop].lt_Tr_Eon_fc.Clear();
                    modSimResult[iLoop].lt_Tr_Io.Clear();
                    modSimResult[iLoop].lt_Tr_Powerloss.Clear();
                    modSimResult[iLoop].lt_Tr_Pvce.Clear();
                    modSimResult[iLoop].lt_Tr_Vce.Clear();
                    // calcPowerLoss adds into these totals with +=, so they must start from zero
                    // on each run. Without this reset, a second call on the same result objects
                    // would stack a second cycle on top of the first. The temperature fields are
                    // zeroed too, although calcPowerLoss rewrites them on every call.
                    modSimResult[iLoop].dtPVCE = 0.0;
                    modSimResult[iLoop].dtEon = 0.0;
                    modSimResult[iLoop].dtEoff = 0.0;
                    modSimResult[iLoop].dtEon_Eoff = 0.0;
                    modSimResult[iLoop].dtPVF = 0.0;
                    modSimResult[iLoop].dtEdsw = 0.0;
                    modSimResult[iLoop].dtPIGBT = 0.0;
                    modSimResult[iLoop].dtPFRD = 0.0;
                    modSimResult[iLoop].dtParm = 0.0;
                    modSimResult[iLoop].dtPVCE_fout = 0.0;
                    modSimResult[iLoop].dtEon_fout = 0.0;
                    modSimResult[iLoop].dtEoff_fout = 0.0;
                    modSimResult[iLoop].dtEon_Eoff_fout = 0.0;
                    modSimResult[iLoop].dtPVF_fout = 0.0;
                    modSimResult[iLoop].dtEdsw_fout = 0.0;
                    modSimResult[iLoop].dtPIGBT_fout = 0.0;
                    modSimResult[iLoop].dtPFRD_fout = 0.0;
                    modSimResult[iLoop].dtParm_fout = 0.0;
                    modSimResult[iLoop].dtdTjIGBT_fout = 0.0;
                    modSimResult[iLoop].dtdTjFRD_fout = 0.0;
                    modSimResult[iLoop].dtdTc_f_fout = 0.0;
                    modSimResult[iLoop].dtTjIGBT_fout = 0.0;
                    modSimResult[iLoop].dtTjFRD_fout = 0.0;
                    modSimResult[iLoop].dtTjmax_fout = 0.0;
                    modSimResult[iLoop].dtPVCE_vcc = 0.0;
                    modSimResult[iLoop].dtEon_vcc = 0.0;
                    modSimResult[iLoop].dtEoff_vcc = 0.0;
                    modSimResult[iLoop].dtEon_Eoff_vcc = 0.0;
                    modSimResult[iLoop].dtPVF_vcc = 0.0;
                    modSimResult[iLoop].dtEdsw_vcc = 0.0;
                    modSimResult[iLoop].dtPIGBT_vcc = 0.0;
                    modSimResult[iLoop].dtPFRD_vcc = 0.0;
                    modSimResult[iLoop].dtParm_vcc = 0.0;
                    modSimResult[iLoop].dtdTjIGBT_vcc = 0.0;
                    modSimResult[iLoop].dtdTjFRD_vcc = 0.0;
                    modSimResult[iLoop].dtdTc_f_vcc = 0.0;
                    modSimResult[iLoop].dtTjIGBT_vcc = 0.0;
                    modSimResult[iLoop].dtTjFRD_vcc = 0.0;
                    modSimResult[iLoop].dtTjmax_vcc = 0.0;
                    modSimResult[iLoop].dtPVCE_rg = 0.0;
                    modSimResult[iLoop].dtEon_rg = 0.0;
                    modSimResult[iLoop].dtEoff_rg = 0.0;
                    modSimResult[iLoop].dtEon_Eoff_rg = 0.0;
                    modSimResult[iLoop].dtPVF_rg = 0.0;
                    modSimResult[iLoop].dtEdsw_rg = 0.0;
                    modSimResult[iLoop].dtPIGBT_rg = 0.0;
                    modSimResult[iLoop].dtPFRD_rg = 0.0;
                    modSimResult[iLoop].dtParm_rg = 0.0;
                    modSimResult[iLoop].dtdTjIGBT_rg = 0.0;
                    modSimResult[iLoop].dtdTjFRD_rg = 0.0;
                    modSimResult[iLoop].dtdTc_f_rg = 0.0;
                    modSimResult[iLoop].dtTjIGBT_rg = 0.0;
                    modSimResult[iLoop].dtTjFRD_rg = 0.0;
                    modSimResult[iLoop].dtTjmax_rg = 0.0;
                }

                // 計算対象の「負荷電流基準中心相対角 ( 0.0 - 360.0) [deg]」で繰り返す
                for (double divRad = step; divRad <= loadRadRange; divRad += step)
                {
                    // センター角度
                    double centerRad = divRad - (step / 2);
                    // 時間[ms]
                    double dtTime = dtTimePerDiv * centerRad / 1000;

                    // 平均電圧
                    double averageV = dtInputV * dtInputM * Math.Sin(centerRad * Math.PI / 180);

                    // 出力電流[A(PEAK)]
                    double Iout = dtInputAPK * Math.Sin((centerRad - dtPFRad) * Math.PI / 180);

                    // デューティ比算出
                    // デューティ=出力波形の正負(Duty-P)  デューティ=出力波形の負正(Duty-N)
                    double duty_p = dtInputM * Math.Sin(centerRad * Math.PI / 180);
                    // The division loop steps divRad from 1 to 360 in whole degrees, so centerRad
                    // takes the values 0.5, 1.5, …, 359.5 and is never exactly 180. Both duties
                    // are clamped to 0..1. duty_p is positive only in the first half-cycle and
                    // duty_n only in the second, so at any division at least one of them is 0. For
                    // example, with M = 0.9 at centerRad 90.5, duty_p = 0.89997 and duty_n = 0. At
                    // centerRad 270.5, duty_p = 0 and duty_n ≈ 0.89997. An M above 1 saturates at
                    // 1 near the peaks.
                    if (duty_p < 0) duty_p = 0;
                    if (duty_p > 1) duty_p = 1;
                    double duty_n = -1 * dtInputM * Math.Sin(centerRad * Math.PI / 180);
                    if (duty_n < 0) duty_n = 0;
                    if (duty_n > 1) duty_n = 1;

                    // 補正無し
                    // デューティ比の値を導通比に直す（基本的に補正無しで１） 
                    double cvf_duty_p = 1;
                    // Both factors are 1, so the two multiplications leave the duties unchanged.
                    // Changing either factor would scale every conduction term that uses that
                    // duty, including the complementary (1 - duty) weights used for Tr3, D3, Tr4
                    // and D4.
                    double cvf_duty_n = 1;
                    duty_p = duty_p * cvf_duty_p;
                    duty_n = duty_n * cvf_duty_n;

                    // Each device current starts at zero and keeps that value unless a case below
                    // picks it. A zero current skips that device's curve lookups, so its Vce or
                    // Vf, its energies and its per-division losses all stay 0 for the division.
                    double Tr1Io = 0.0;
                    double Di1Io = 0.0;
                    double Tr2Io = 0.0;
                    double Di2Io = 0.0;
                    double Tr3Io = 0.0;
                    double Di3Io = 0.0;
                    double Tr4Io = 0.0;
                    double Di4Io = 0.0;
                    double Di5Io = 0.0;
                    double Di6Io = 0.0;

                    // Because centerRad is never exactly 180, the < 180 and > 180 tests split the
                    // divisions cleanly into the two half-cycles. A division where Iout is exactly
                    // 0 gives no current to any device. For example, with a 36.87-degree lag,
                    // centerRad 10.5 gives sin(-26.37°) < 0, so D1 takes -Iout. At 90.5, Iout is
                    // positive and Tr1 takes it. At 200.5, Iout is still positive, so D2 takes it.
                    if ((Iout > 0) && (centerRad < 180))
                    {
                        Tr1Io = Iout;
                    }
                    if ((Iout < 0) && (centerRad < 180))
                    {
                        Di1Io = (-Iout);
                    }
                    if ((Iout < 0) && (centerRad > 180))
                    {
                        Tr2Io = (-Iout);
                    }
                    if ((Iout > 0) && (centerRad > 180))
                    {
                        Di2Io = Iout;
                    }

                    // Tr3 and D3 are chosen by the sign of the current alone, in both halves. Tr3
                    // therefore appears in every positive-current division, beside Tr1 in the
                    // first half or D2 in the second. D3 appears in every negative-current
                    // division. How much of each division they actually conduct is set later by
                    // the (1 - duty) weights.
                    if (Iout > 0)
                    {
                        Tr3Io = Iout;
                    }
                    if (Iout < 0)
                    {
                        Di3Io = (-Iout);
                    }

                    // This is the mirror of Tr3/D3: Tr4 takes every negative-current division and
                    // D4 every positive one. The Tr3/D3 and Tr4/D4 results are therefore never
                    // non-zero in the same division for the same device role.
                    if (Iout < 0)
                    {
                        Tr4Io = (-Iout);
                    }
                    if (Iout > 0)
                    {
                        Di4Io = (Iout);
                    }

                    // The curve lookups on ModuleEntity take and return decimal, so the looked-up
                    // quantities are held as decimal. Products with duty and time are held as
                    // double. All of these are declared again in each division, so a device that
                    // does not conduct in that division is logged and stored as 0.
                    decimal decTr1Vce = 0;
                    double dbTr1Pvce = 0.0;
                    decimal decTr1Eon = 0;
                    double dtTr1EonFcoRatio = 0.0;
                    decimal decTr1Eoff = 0;
                    double dtTr1EoffFcoRatio = 0.0;
                    decimal decDi1Vf = 0;
                    double dbDi1Pvf = 0.0;
                    decimal decDi1Err = 0;
                    double dtDi1ErrFcoRatio = 0.0;


                    decimal decTr2Vce = 0;
                    double dbTr2Pvce = 0.0;
                    decimal decTr2Eon = 0;
                    double dtTr2EonFcoRatio = 0.0;
                    decimal decTr2Eoff = 0;
                    double dtTr2EoffFcoRatio = 0.0;
                    decimal decDi2Vf = 0;
                    double dbDi2Pvf = 0.0;
                    decimal decDi2Err = 0;
                    double dtDi2ErrFcoRatio = 0.0;


                    decimal decTr3Vce = 0;
                    double dbTr3Pvce = 0.0;
                    decimal decTr3Eon = 0;
                    double dtTr3EonFcoRatio = 0.0;
                    decimal decTr3Eoff = 0;
                    double dtTr3EoffFcoRatio = 0.0;
                    decimal decDi3Vf = 0;
                    double dbDi3Pvf = 0.0;
                    decimal decDi3Err = 0;
                    double dtDi3ErrFcoRatio = 0.0;


                    decimal decTr4Vce = 0;
                    double dbTr4Pvce = 0.0;
                    decimal decTr4Eon = 0;
                    double dtTr4EonFcoRatio = 0.0;
                    decimal decTr4Eoff = 0;
                    double dtTr4EoffFcoRatio = 0.0;
                    decimal decDi4Vf = 0;
                    double dbDi4Pvf = 0.0;
                    decimal decDi4Err = 0;
                    double dtDi4ErrFcoRatio = 0.0;

                    decimal decDi5Vf = 0;
                    double dbDi5Pvf = 0.0;
                    decimal decDi5Err = 0;
                    double dtDi5ErrFcoRatio = 0.0;


                    decimal decDi6Vf = 0;
                    double dbDi6Pvf = 0.0;
                    decimal decDi6Err = 0;
                    double dtDi6ErrFcoRatio = 0.0;

                    // Tr1
                    if (Tr1Io > 0)
                    {
                        // Vce comes from module 0's Ic–Vce curve at this current. The conduction
                        // energy for the division is duty × current × division time × Vce / 1000.
                        // For example, 0.9 × 100 × 55.556 × 1.5 / 1000 = 7.500. Each switching
                        // energy is multiplied by dtSwitchPerDiv, so Eon = 2 with 555.6 gives
                        // 1111.2. The Rg and voltage scaling are applied only later, in the
                        // Powerloss expression and in calcPowerLoss.
                        decTr1Vce = modEnt[0].GetVceFromIcVce((decimal)(Tr1Io));
                        dbTr1Pvce = duty_p * Tr1Io * dtTimePerDiv * (double)(decTr1Vce) / 1000;
                        decTr1Eon = modEnt[0].GetEswOnFromIcEswOn((decimal)(Tr1Io));
                        dtTr1EonFcoRatio = dtSwitchPerDiv * (double)(decTr1Eon);
                        decTr1Eoff = modEnt[0].GetEswOffFromIcEswOff((decimal)(Tr1Io));
                        dtTr1EoffFcoRatio = dtSwitchPerDiv * (double)(decTr1Eoff);
                    }

                    // D1
                    if (Di1Io > 0)
                    {
                        // D1 carries current only in the first half, where duty_n is 0, so it uses
                        // duty_p like Tr1. It reads module 0's Ic–Vf and Ic–Err curves.
                        decDi1Vf = modEnt[0].GetVfFromIcVf((decimal)(Di1Io));
                        dbDi1Pvf = duty_p * Di1Io * dtTimePerDiv * (double)(decDi1Vf) / 1000;
                        decDi1Err = modEnt[0].GetErrFromIcErr((decimal)(Di1Io));
                        dtDi1ErrFcoRatio = dtSwitchPerDiv * (double)(decDi1Err);
                    }

                    // Tr2
                    if (Tr2Io > 0)
                    {
                        // Tr2 carries current only in the second half, so its conduction is
                        // weighted by duty_n. It reads module 1's curves. Both of its switching
                        // energies are always counted when it carries current.
                        decTr2Vce = modEnt[1].GetVceFromIcVce((decimal)(Tr2Io));
                        dbTr2Pvce = duty_n * Tr2Io * dtTimePerDiv * (double)(decTr2Vce) / 1000;
                        decTr2Eon = modEnt[1].GetEswOnFromIcEswOn((decimal)(Tr2Io));
                        dtTr2EonFcoRatio = dtSwitchPerDiv * (double)(decTr2Eon);
                        decTr2Eoff = modEnt[1].GetEswOffFromIcEswOff((decimal)(Tr2Io));
                        dtTr2EoffFcoRatio = dtSwitchPerDiv * (double)(decTr2Eoff);
                    }

                    // D2
                    if (Di2Io > 0)
                    {
                        // D2 also exists only in the second half and uses duty_n with module 1's
                        // curves.
                        decDi2Vf = modEnt[1].GetVfFromIcVf((decimal)(Di2Io));
                        dbDi2Pvf = duty_n * Di2Io * dtTimePerDiv * (double)(decDi2Vf) / 1000;
                        decDi2Err = modEnt[1].GetErrFromIcErr((decimal)(Di2Io));
                        dtDi2ErrFcoRatio = dtSwitchPerDiv * (double)(decDi2Err);
                    }

                    // Tr3
                    if (Tr3Io > 0)
                    {
                        // Tr3's conduction weight is the complement of whichever outer duty is
                        // active in that half-cycle. With duty_p = 0.9 in the first half, Tr3
                        // conducts for 0.1 of the division. Its Eon and Eoff are always looked up,
                        // so the raw values are stored and logged. The fc-scaled energies,
                        // however, are filled only in the second half, so first-half switching
                        // adds nothing to its loss.
                        decTr3Vce = modEnt[2].GetVceFromIcVce((decimal)(Tr3Io));
                        if (centerRad < 180)
                        {
                            dbTr3Pvce = (1 - duty_p) * Tr3Io * dtTimePerDiv * (double)(decTr3Vce) / 1000;
                        }
                        else
                        {
                            dbTr3Pvce = (1 - duty_n) * Tr3Io * dtTimePerDiv * (double)(decTr3Vce) / 1000;
                        }
                        decTr3Eon = modEnt[2].GetEswOnFromIcEswOn((decimal)(Tr3Io));
                        decTr3Eoff = modEnt[2].GetEswOffFromIcEswOff((decimal)(Tr3Io));
                        // This gate decides which half-cycle's switching is charged to Tr3: only
                        // divisions with centerRad above 180 are counted. Tr4 below uses the
                        // opposite half.
                        if (centerRad > 180)
                        {
                            dtTr3EonFcoRatio = dtSwitchPerDiv * (double)(decTr3Eon);
                            dtTr3EoffFcoRatio = dtSwitchPerDiv * (double)(decTr3Eoff);
                        }
                    }

                    // D3
                    if (Di3Io > 0)
                    {
                        // D3 uses the same complementary conduction weights as Tr3. Its
                        // reverse-recovery energy is counted only in the second half-cycle,
                        // matching the gate on Tr3's switching.
                        decDi3Vf = modEnt[2].GetVfFromIcVf((decimal)(Di3Io));
                        if (centerRad < 180)
                        {
                            dbDi3Pvf = (1 - duty_p) * Di3Io * dtTimePerDiv * (double)(decDi3Vf) / 1000;
                        }
                        else
                        {
                            dbDi3Pvf = (1 - duty_n) * Di3Io * dtTimePerDiv * (double)(decDi3Vf) / 1000;
                        }
                        decDi3Err = modEnt[2].GetErrFromIcErr((decimal)(Di3Io));
                        if (centerRad > 180)
                        {
                            dtDi3ErrFcoRatio = dtSwitchPerDiv * (double)(decDi3Err);
                        }
                    }

                    // Tr4
                    if (Tr4Io > 0)
                    {
                        // Tr4 mirrors Tr3, with its conduction weighted by (1 - duty_p) or (1 -
                        // duty_n) depending on the half-cycle. Its switching energies are counted
                        // only when centerRad is below 180.
                        decTr4Vce = modEnt[3].GetVceFromIcVce((decimal)(Tr4Io));
                        if (centerRad < 180)
                        {
                            dbTr4Pvce = (1 - duty_p) * Tr4Io * dtTimePerDiv * (double)(decTr4Vce) / 1000;
                        }
                        else
                        {
                            dbTr4Pvce = (1 - duty_n) * Tr4Io * dtTimePerDiv * (double)(decTr4Vce) / 1000;
                        }
                        decTr4Eon = modEnt[3].GetEswOnFromIcEswOn((decimal)(Tr4Io));
                        decTr4Eoff = modEnt[3].GetEswOffFromIcEswOff((decimal)(Tr4Io));
                        if (centerRad < 180)
                        {
                            dtTr4EonFcoRatio = dtSwitchPerDiv * (double)(decTr4Eon);
                            dtTr4EoffFcoRatio = dtSwitchPerDiv * (double)(decTr4Eoff);
                        }
                    }

                    // D4
                    if (Di4Io > 0)
                    {
                        // D4 mirrors D3. Its Err is counted only in the first half-cycle, the same
                        // half in which Tr4's switching is counted.
                        decDi4Vf = modEnt[3].GetVfFromIcVf((decimal)(Di4Io));
                        if (centerRad < 180)
                        {
                            dbDi4Pvf = (1 - duty_p) * Di4Io * dtTimePerDiv * (double)(decDi4Vf) / 1000;
                        }
                        else
                        {
                            dbDi4Pvf = (1 - duty_n) * Di4Io * dtTimePerDiv * (double)(decDi4Vf) / 1000;
                        }
                        decDi4Err = modEnt[3].GetErrFromIcErr((decimal)(Di4Io));
                        if (centerRad < 180)
                        {
                            dtDi4ErrFcoRatio = dtSwitchPerDiv * (double)(decDi4Err);
                        }
                    }

                    double Vcc1 = 0.0;
                    double Vcc2 = 0.0;
                    double Vcc3 = 0.0;
                    double Vcc4 = 0.0;
                    double Vcc5 = 0.0;
                    double Vcc6 = 0.0;

                    decimal ratio_Eon_Tr1 = 0;
                    decimal ratio_Eon_Tr2 = 0;
                    decimal ratio_Eon_Tr3 = 0;
                    decimal ratio_Eon_Tr4 = 0;

                    decimal ratio_Eoff_Tr1 = 0;
                    decimal ratio_Eoff_Tr2 = 0;
                    decimal ratio_Eoff_Tr3 = 0;
                    decimal ratio_Eoff_Tr4 = 0;

                    decimal ratio_Err_Di1 = 0;
                    decimal ratio_Err_Di2 = 0;
                    decimal ratio_Err_Di3 = 0;
                    decimal ratio_Err_Di4 = 0;
                    decimal ratio_Err_Di5 = 0;
                    decimal ratio_Err_Di6 = 0;

                    double r_Eon_Tr1 = 0; ;
                    double r_Eon_Tr2 = 0; ;
                    double r_Eon_Tr3 = 0; ;
                    double r_Eon_Tr4 = 0; ;

                    double r_Eoff_Tr1 = 0; ;
                    double r_Eoff_Tr2 = 0; ;
                    double r_Eoff_Tr3 = 0; ;
                    double r_Eoff_Tr4 = 0; ;

                    double r_Err_Di1 = 0; ;
                    double r_Err_Di2 = 0; ;
                    double r_Err_Di3 = 0; ;
                    double r_Err_Di4 = 0; ;
                    double r_Err_Di5 = 0; ;
                    double r_Err_Di6 = 0; ;

                    // Each reference voltage is twice the module's VccValue. The switching and
                    // recovery energies are scaled by dtInputV / Vcc in the Powerloss expressions
                    // below. For example, VccValue = 300 gives Vcc = 600, and an input of 800 V
                    // gives a factor of 1.333. The same factor appears as dtVccRatio inside
                    // calcPowerLoss.
                    Vcc1 = (double)(modEnt[0].BaseInfo.VccValue) * 2;
                    Vcc2 = (double)(modEnt[1].BaseInfo.VccValue) * 2;
                    Vcc3 = (double)(modEnt[2].BaseInfo.VccValue) * 2;
                    Vcc4 = (double)(modEnt[3].BaseInfo.VccValue) * 2;
                    Vcc5 = (double)(modEnt[4].BaseInfo.VccValue) * 2;
                    Vcc6 = (double)(modEnt[5].BaseInfo.VccValue) * 2;

                    // Each ratio is the curve energy at the user's gate resistance divided by the
                    // energy at the module's base resistance, both read from the same Rg curve.
                    // The base resistance therefore gives exactly 1. As an example, 3.0 at the
                    // input resistance against 2.5 at the base gives 1.2. The division is done in
                    // decimal, so a zero base energy throws an exception, and the method returns
                    // false. None of these values depend on the division, so every iteration gets
                    // the same ratios.
                    ratio_Eon_Tr1 = modEnt[0].GetEswOnFromRgEswOn((decimal)(dtInputGateRegisterTr1On)) / modEnt[0].GetEswOnFromRgEswOn(modEnt[0].BaseInfo.RgOnValue);
                    ratio_Eon_Tr2 = modEnt[1].GetEswOnFromRgEswOn((decimal)(dtInputGateRegisterTr2On)) / modEnt[1].GetEswOnFromRgEswOn(modEnt[1].BaseInfo.RgOnValue);
                    ratio_Eon_Tr3 = modEnt[2].GetEswOnFromRgEswOn((decimal)(dtInputGateRegisterTr3On)) / modEnt[2].GetEswOnFromRgEswOn(modEnt[2].BaseInfo.RgOnValue);
                    ratio_Eon_Tr4 = modEnt[3].GetEswOnFromRgEswOn((decimal)(dtInputGateRegisterTr4On)) / modEnt[3].GetEswOnFromRgEswOn(modEnt[3].BaseInfo.RgOnValue);
                    
                    ratio_Eoff_Tr1 = modEnt[0].GetEswOffFromRgEswOff((decimal)(dtInputGateRegisterTr1Off)) / modEnt[0].GetEswOffFromRgEswOff(modEnt[0].BaseInfo.RgOffValue);
                    ratio_Eoff_Tr2 = modEnt[1].GetEswOffFromRgEswOff((decimal)(dtInputGateRegisterTr2Off)) / modEnt[1].GetEswOffFromRgEswOff(modEnt[1].BaseInfo.RgOffValue);
                    ratio_Eoff_Tr3 = modEnt[2].GetEswOffFromRgEswOff((decimal)(dtInputGateRegisterTr3Off)) / modEnt[2].GetEswOffFromRgEswOff(modEnt[2].BaseInfo.RgOffValue);
                    ratio_Eoff_Tr4 = modEnt[3].GetEswOffFromRgEswOff((decimal)(dtInputGateRegisterTr4Off)) / modEnt[3].GetEswOffFromRgEswOff(modEnt[3].BaseInfo.RgOffValue);

                    // The diode recovery ratios use the On gate resistance of the transistor at
                    // the same index. The two diode-only entries borrow Tr1's and Tr4's On
                    // resistances, respectively.
                    ratio_Err_Di1 = modEnt[0].GetErrFromRgErr((decimal)(dtInputGateRegisterTr1On)) / modEnt[0].GetErrFromRgErr(modEnt[0].BaseInfo.RgOnValue);
                    ratio_Err_Di2 = modEnt[1].GetErrFromRgErr((decimal)(dtInputGateRegisterTr2On)) / modEnt[1].GetErrFromRgErr(modEnt[1].BaseInfo.RgOnValue);
                    ratio_Err_Di3 = modEnt[2].GetErrFromRgErr((decimal)(dtInputGateRegisterTr3On)) / modEnt[2].GetErrFromRgErr(modEnt[2].BaseInfo.RgOnValue);
                    ratio_Err_Di4 = modEnt[3].GetErrFromRgErr((decimal)(dtInputGateRegisterTr4On)) / modEnt[3].GetErrFromRgErr(modEnt[3].BaseInfo.RgOnValue);
                    ratio_Err_Di5 = modEnt[4].GetErrFromRgErr((decimal)(dtInputGateRegisterTr1On)) / modEnt[4].GetErrFromRgErr(modEnt[4].BaseInfo.RgOnValue);
                    ratio_Err_Di6 = modEnt[5].GetErrFromRgErr((decimal)(dtInputGateRegisterTr4On)) / modEnt[5].GetErrFromRgErr(modEnt[5].BaseInfo.RgOnValue);

                    // Converted to double so they can be multiplied with the double per-division
                    // energies.
                    r_Eon_Tr1 = (double)(ratio_Eon_Tr1);
                    r_Eon_Tr2 = (double)(ratio_Eon_Tr2);
                    r_Eon_Tr3 = (double)(ratio_Eon_Tr3);
                    r_Eon_Tr4 = (double)(ratio_Eon_Tr4);
                    
                    r_Eoff_Tr1 = (double)(ratio_Eoff_Tr1);
                    r_Eoff_Tr2 = (double)(ratio_Eoff_Tr2);
                    r_Eoff_Tr3 = (double)(ratio_Eoff_Tr3);
                    r_Eoff_Tr4 = (double)(ratio_Eoff_Tr4);

                    r_Err_Di1 = (double)(ratio_Err_Di1);
                    r_Err_Di2 = (double)(ratio_Err_Di2);
                    r_Err_Di3 = (double)(ratio_Err_Di3);
                    r_Err_Di4 = (double)(ratio_Err_Di4);
                    r_Err_Di5 = (double)(ratio_Err_Di5);
                    r_Err_Di6 = (double)(ratio_Err_Di6);

                    //Tr1
                    double Tr1_dtPowerloss = 0.0;
                    // The per-division loss is (conduction energy + Rg-scaled switching energy × V
                    // / Vcc) / division time × 1000. Only the switching part is scaled by voltage
                    // and gate resistance. For example, Pvce = 7.5 with no switching gives 7.5 /
                    // 55.556 × 1000 = 135.0. Since the division time is 1e6 / (fo × 360), this
                    // equals energy × fo × 360 / 1000. That is why the mean over 360 divisions
                    // equals the cycle total calcPowerLoss builds with × fo / 1000.
                    Tr1_dtPowerloss = (dbTr1Pvce + (dtTr1EonFcoRatio * r_Eon_Tr1 + dtTr1EoffFcoRatio * r_Eoff_Tr1) * (dtInputV / Vcc1)) / dtTimePerDiv * 1000;

                    //D1
                    double Di1_dtPowerloss = 0.0;
                    // For the diode, the recovery energy is scaled by its Err ratio and by V /
                    // Vcc, while the forward conduction energy is left unscaled. It is then
                    // converted to a rate in the same way as the transistor.
                    Di1_dtPowerloss = (dtDi1ErrFcoRatio * r_Err_Di1 * (dtInputV / Vcc1) + dbDi1Pvf) / dtTimePerDiv * 1000;


                    //Tr2
                    double Tr2_dtPowerloss = 0.0;
                    Tr2_dtPowerloss = (dbTr2Pvce + (dtTr2EonFcoRatio * r_Eon_Tr2 + dtTr2EoffFcoRatio * r_Eoff_Tr2) * (dtInputV / Vcc2)) / dtTimePerDiv * 1000;

                    //D2
                    double Di2_dtPowerloss = 0.0;
                    Di2_dtPowerloss = (dtDi2ErrFcoRatio * r_Err_Di2 * (dtInputV / Vcc2) + dbDi2Pvf) / dtTimePerDiv * 1000;

                    
                    //Tr3
                    double Tr3_dtPowerloss = 0.0;
                    // Same formula as Tr1. In the first half-cycle, Tr3's fc-scaled switching
                    // terms are 0, so only conduction contributes there.
                    Tr3_dtPowerloss = (dbTr3Pvce + (dtTr3EonFcoRatio * r_Eon_Tr3 + dtTr3EoffFcoRatio * r_Eoff_Tr3) * (dtInputV / Vcc3)) / dtTimePerDiv * 1000;

                    //D3
                    double Di3_dtPowerloss = 0.0;
                    Di3_dtPowerloss = (dtDi3ErrFcoRatio * r_Err_Di3 * (dtInputV / Vcc3) + dbDi3Pvf) / dtTimePerDiv * 1000;


                    //Tr4
                    double Tr4_dtPowerloss = 0.0;
                    // Same formula for Tr4. Here the switching terms are non-zero only in the
                    // first half-cycle.
                    Tr4_dtPowerloss = (dbTr4Pvce + (dtTr4EonFcoRatio * r_Eon_Tr4 + dtTr4EoffFcoRatio * r_Eoff_Tr4) * (dtInputV / Vcc4)) / dtTimePerDiv * 1000;

                    //D4
                    double Di4_dtPowerloss = 0.0;
                    Di4_dtPowerloss = (dtDi4ErrFcoRatio * r_Err_Di4 * (dtInputV / Vcc4) + dbDi4Pvf) / dtTimePerDiv * 1000;

                    //D5
                    double Di5_dtPowerloss = 0.0;
                    Di5_dtPowerloss = (dtDi5ErrFcoRatio * r_Err_Di5 * (dtInputV / Vcc5) + dbDi5Pvf) / dtTimePerDiv * 1000;

                    //D6
                    double Di6_dtPowerloss = 0.0;
                    Di6_dtPowerloss = (dtDi6ErrFcoRatio * r_Err_Di6 * (dtInputV / Vcc6) + dbDi6Pvf) / dtTimePerDiv * 1000;

                    // 各内部データ(損失、温度)の算出
                    calcPowerLoss(modSimResult[0], modEnt[0], dbTr1Pvce, dtTr1EonFcoRatio, dtTr1EoffFcoRatio, dbDi1Pvf, dtDi1ErrFcoRatio,
                                  dtInputFo, dtInputV, dtInputCaseTemp, dtInputGateRegisterTr1On, dtInputGateRegisterTr1Off, dtInputGateRegisterTr1On);
                    // calcPowerLoss is called once per division for each result, so after 360
                    // divisions its += totals hold the whole cycle. The last argument is the
                    // resistance used for that device's diode recovery ratio. It is always the On
                    // resistance of the matching transistor, as in the ratio_Err lines above.
                    calcPowerLoss(modSimResult[1], modEnt[1], dbTr2Pvce, dtTr2EonFcoRatio, dtTr2EoffFcoRatio, dbDi2Pvf, dtDi2ErrFcoRatio,
                                  dtInputFo, dtInputV, dtInputCaseTemp, dtInputGateRegisterTr2On, dtInputGateRegisterTr2Off, dtInputGateRegisterTr2On);
                    calcPowerLoss(modSimResult[2], modEnt[2], dbTr3Pvce, dtTr3EonFcoRatio, dtTr3EoffFcoRatio, dbDi3Pvf, dtDi3ErrFcoRatio,
                                  dtInputFo, dtInputV, dtInputCaseTemp, dtInputGateRegisterTr3On, dtInputGateRegisterTr3Off, dtInputGateRegisterTr3On);
                    calcPowerLoss(modSimResult[3], modEnt[3], dbTr4Pvce, dtTr4EonFcoRatio, dtTr4EoffFcoRatio, dbDi4Pvf, dtDi4ErrFcoRatio,
                                  dtInputFo, dtInputV, dtInputCaseTemp, dtInputGateRegisterTr4On, dtInputGateRegisterTr4Off, dtInputGateRegisterTr4On);
                    // The diode-only entries pass zero transistor energies and zero On/Off
                    // resistances. Their transistor-side totals therefore only ever add
                    // zero-valued terms. Their recovery ratio uses Tr1's On resistance (index 4)
                    // and Tr4's (index 6), as above.
                    calcPowerLoss(modSimResult[4], modEnt[4], 0.0, 0.0, 0.0, dbDi5Pvf, dtDi5ErrFcoRatio,
                                  dtInputFo, dtInputV, dtInputCaseTemp, 0.0, 0.0, dtInputGateRegisterTr1On);
                    calcPowerLoss(modSimResult[5], modEnt[5], 0.0, 0.0, 0.0, dbDi6Pvf, dtDi6ErrFcoRatio,
                                  dtInputFo, dtInputV, dtInputCaseTemp, 0.0, 0.0, dtInputGateRegisterTr4On);

                    // 分割の中心角を格納
                    for (int iLoop = 0; iLoop < modSimResult.Length; iLoop++)
                    {
                        // The shared waveform values are appended to all result objects. So every
                        // entry holds identical angle, time, voltage, current and duty lists, with
                        // one item per division and in division order.
                        modSimResult[iLoop].ltDivRad.Add(divRad);
                        modSimResult[iLoop].ltCenterRad.Add(centerRad);

                        // 時間格納 [ms]
                        modSimResult[iLoop].ltTime.Add(dtTime);

                        // 平均電圧
                        modSimResult[iLoop].ltConVole.Add(averageV);

                        // 出力電流
                        modSimResult[iLoop].ltConIout.Add(Iout);

                        // Duty-Pをデータ格納
                        modSimResult[iLoop].ltDuty_P.Add(duty_p);
                        // Duty-Nをデータ格納
                        modSimResult[iLoop].ltDuty_N.Add(duty_n);
                    }

                    // Tr1
                    modSimResult[0].lt_Tr_Io.Add(Tr1Io);
                    // The per-device lists are appended in division order, so index n of any list
                    // belongs to division n + 1. doCalculationTempUpper reads lt_Tr_Powerloss and
                    // lt_Di_Powerloss at indices 0 to 359 on this basis. Vce and the energies go
                    // in as looked up, before the fc, Rg or voltage scaling.
                    modSimResult[0].lt_Tr_Vce.Add((double)(decTr1Vce));
                    modSimResult[0].lt_Tr_Pvce.Add(dbTr1Pvce);
                    modSimResult[0].lt_Tr_Eon.Add((double)(decTr1Eon));
                    modSimResult[0].lt_Tr_Eon_fc.Add(dtTr1EonFcoRatio);
                    modSimResult[0].lt_Tr_Eoff.Add((double)(decTr1Eoff));
                    modSimResult[0].lt_Tr_Eoff_fc.Add(dtTr1EoffFcoRatio);
                    modSimResult[0].lt_Tr_Powerloss.Add(Tr1_dtPowerloss);
                    // D1
                    modSimResult[0].lt_Di_Io.Add(Di1Io);
                    modSimResult[0].lt_Di_Vf.Add((double)(decDi1Vf));
                    modSimResult[0].lt_Di_Pvf.Add(dbDi1Pvf);
                    modSimResult[0].lt_Di_Err.Add((double)(decDi1Err));
                    modSimResult[0].lt_Di_Err_fc.Add(dtDi1ErrFcoRatio);
                    modSimResult[0].lt_Di_Powerloss.Add(Di1_dtPowerloss);

                    // Tr2
                    modSimResult[1].lt_Tr_Io.Add(Tr2Io);
                    // Tr2 and D2 are stored in result 1, which is paired with modEnt[1]. Their
                    // values are non-zero only in second-half divisions where the current sign
                    // selects them.
                    modSimResult[1].lt_Tr_Vce.Add((double)(decTr2Vce));
                    modSimResult[1].lt_Tr_Pvce.Add(dbTr2Pvce);
                    modSimResult[1].lt_Tr_Eon.Add((double)(decTr2Eon));
                    modSimResult[1].lt_Tr_Eon_fc.Add(dtTr2EonFcoRatio);
                    modSimResult[1].lt_Tr_Eoff.Add((double)(decTr2Eoff));
                    modSimResult[1].lt_Tr_Eoff_fc.Add(dtTr2EoffFcoRatio);
                    modSimResult[1].lt_Tr_Powerloss.Add(Tr2_dtPowerloss);
                    // D2
                    modSimResult[1].lt_Di_Io.Add(Di2Io);
                    modSimResult[1].lt_Di_Vf.Add((double)(decDi2Vf));
                    modSimResult[1].lt_Di_Pvf.Add(dbDi2Pvf);
                    modSimResult[1].lt_Di_Err.Add((double)(decDi2Err));
                    modSimResult[1].lt_Di_Err_fc.Add(dtDi2ErrFcoRatio);
                    modSimResult[1].lt_Di_Powerloss.Add(Di2_dtPowerloss);

                    // Tr3
                    modSimResult[2].lt_Tr_Io.Add(Tr3Io);
                    // For result 2, the raw Eon and Eoff go in for every division where Tr3
                    // conducts, but the fc-scaled columns stay 0 in the first half, as gated
                    // above.
                    modSimResult[2].lt_Tr_Vce.Add((double)(decTr3Vce));
                    modSimResult[2].lt_Tr_Pvce.Add(dbTr3Pvce);
                    modSimResult[2].lt_Tr_Eon.Add((double)(decTr3Eon));
                    modSimResult[2].lt_Tr_Eon_fc.Add(dtTr3EonFcoRatio);
                    modSimResult[2].lt_Tr_Eoff.Add((double)(decTr3Eoff));
                    modSimResult[2].lt_Tr_Eoff_fc.Add(dtTr3EoffFcoRatio);
                    modSimResult[2].lt_Tr_Powerloss.Add(Tr3_dtPowerloss);
                    // D3
                    modSimResult[2].lt_Di_Io.Add(Di3Io);
                    modSimResult[2].lt_Di_Vf.Add((double)(decDi3Vf));
                    modSimResult[2].lt_Di_Pvf.Add(dbDi3Pvf);
                    modSimResult[2].lt_Di_Err.Add((double)(decDi3Err));
                    modSimResult[2].lt_Di_Err_fc.Add(dtDi3ErrFcoRatio);
                    modSimResult[2].lt_Di_Powerloss.Add(Di3_dtPowerloss);

                    // Tr4
                    modSimResult[3].lt_Tr_Io.Add(Tr4Io);
                    // For result 3, the raw energies are stored whenever Tr4 conducts, while the
                    // fc-scaled columns are non-zero only in the first half.
                    modSimResult[3].lt_Tr_Vce.Add((double)(decTr4Vce));
                    modSimResult[3].lt_Tr_Pvce.Add(dbTr4Pvce);
                    modSimResult[3].lt_Tr_Eon.Add((double)(decTr4Eon));
                    modSimResult[3].lt_Tr_Eon_fc.Add(dtTr4EonFcoRatio);
                    modSimResult[3].lt_Tr_Eoff.Add((double)(decTr4Eoff));
                    modSimResult[3].lt_Tr_Eoff_fc.Add(dtTr4EoffFcoRatio);
                    modSimResult[3].lt_Tr_Powerloss.Add(Tr4_dtPowerloss);
                    // D4
                    modSimResult[3].lt_Di_Io.Add(Di4Io);
                    modSimResult[3].lt_Di_Vf.Add((double)(decDi4Vf));
                    modSimResult[3].lt_Di_Pvf.Add(dbDi4Pvf);
                    modSimResult[3].lt_Di_Err.Add((double)(decDi4Err));
                    modSimResult[3].lt_Di_Err_fc.Add(dtDi4ErrFcoRatio);
                    modSimResult[3].lt_Di_Powerloss.Add(Di4_dtPowerloss);

                    // D5
                    modSimResult[4].lt_Di_Io.Add(Di5Io);
                    modSimResult[4].lt_Di_Vf.Add((double)(decDi5Vf));
                    modSimResult[4].lt_Di_Pvf.Add(dbDi5Pvf);
                    modSimResult[4].lt_Di_Err.Add((double)(decDi5Err));
                    modSimResult[4].lt_Di_Err_fc.Add(dtDi5ErrFcoRatio);
                    modSimResult[4].lt_Di_Powerloss.Add(Di5_dtPowerloss);

                    // D6
                    modSimResult[5].lt_Di_Io.Add(Di6Io);
                    modSimResult[5].lt_Di_Vf.Add((double)(decDi6Vf));
                    modSimResult[5].lt_Di_Pvf.Add(dbDi6Pvf);
                    modSimResult[5].lt_Di_Err.Add((double)(decDi6Err));
                    modSimResult[5].lt_Di_Err_fc.Add(dtDi6ErrFcoRatio);
                    modSimResult[5].lt_Di_Powerloss.Add(Di6_dtPowerloss);
                

                    //Log表示用
                    if (iLogShowFlag == 1)
                    {
                        // 画面に切り分けごと出力
                        Console.WriteLine(  // 分割
                                            divRad.ToString("0.00000") + "\t" +
                                            // センター角度
                                            centerRad.ToString("0.00000") + "\t" +
                                            // 時間[ms]
                                            dtTime.ToString("0.00000") + "\t" +
                                            // 平均電圧
                                            averageV.ToString("0.00000") + "\t" +
                                            // 出力電流
                                            Iout.ToString("0.00000") + "\t" +
                                            // Duty-P
                                            duty_p.ToString("0.00000") + "\t" + 
                                            // Duty-N
                                            duty_n.ToString("0.00000") + "\t" + 
                                            
                                            // T1:出力電流
                                            Tr1Io.ToString("0.00000") + "\t" +
                                            // T1:Vce
                                            decTr1Vce.ToString("0.00000") + "\t" +
                                            //T1:Pvce
                                            dbTr1Pvce.ToString("0.00000") + "\t" +
                                            //T1:Eon
                                            decTr1Eon.ToString("0.00000") + "\t" +
                                            //T1:Eon(fc)
                                            dtTr1EonFcoRatio.ToString("0.00000") + "\t" +
                                            //T1:Eoff
                                            decTr1Eoff.ToString("0.00000") + "\t" +
                                            //T1:Eoff(fc)
                                            dtTr1EoffFcoRatio.ToString("0.00000") + "\t" +
                                            
                                            // D1:出力電流
                                            Di1Io.ToString("0.00000") + "\t" +
                                            // D1:Vf
                                            decDi1Vf.ToString("0.00000") + "\t" +
                                            // D1:Pvf
                                            dbDi1Pvf.ToString("0.00000") + "\t" +
                                            //D1:Err
                                            decDi1Err.ToString("0.00000") + "\t" +
                                            //D1:Err(fc)
                                            dtDi1ErrFcoRatio.ToString("0.00000") + "\t" +
                                            

                                            // T2:出力電流
                                            Tr2Io.ToString("0.00000") + "\t" +
                                            // T2:Vce
                                            decTr2Vce.ToString("0.00000") + "\t" +
                                            //T2:Pvce
                                            dbTr2Pvce.ToString("0.00000") + "\t" +
                                            //T2:Eon
                                            decTr2Eon.ToString("0.00000") + "\t" +
                                            //T2:Eon(fc)
                                            dtTr2EonFcoRatio.ToString("0.00000") + "\t" +
                                            //T2:Eoff
                                            decTr2Eoff.ToString("0.00000") + "\t" +
                                            //T2:Eoff(fc)
                                            dtTr2EoffFcoRatio.ToString("0.00000") + "\t" +
                                            
                                            // D2:出力電流
                                            Di2Io.ToString("0.00000") + "\t" +
                                            // D2:Vf
                                            decDi2Vf.ToString("0.00000") + "\t" +
                                            // D2:Pvf
                                            dbDi2Pvf.ToString("0.00000") + "\t" +
                                            //D2:Err
                                            decDi2Err.ToString("0.00000") + "\t" +
                                            //D2:Err(fc)
                                            dtDi2ErrFcoRatio.ToString("0.00000") + "\t" +


                                            // T3:出力電流
                                            Tr3Io.ToString("0.00000") + "\t" +
                                            // T3:Vce
                                            decTr3Vce.ToString("0.00000") + "\t" +
                                            //T3:Pvce
                                            dbTr3Pvce.ToString("0.00000") + "\t" +
                                            //T3:Eon
                                            decTr3Eon.ToString("0.00000") + "\t" +
                                            //T3:Eon(fc)
                                            dtTr3EonFcoRatio.ToString("0.00000") + "\t" +
                                            //T3:Eoff
                                            decTr3Eoff.ToString("0.00000") + "\t" +
                                            //T3:Eoff(fc)
                                            dtTr3EoffFcoRatio.ToString("0.00000") + "\t" +

                                            // D3:出力電流
                                            Di3Io.ToString("0.00000") + "\t" +
                                            // D3:Vf
                                            decDi3Vf.ToString("0.00000") + "\t" +
                                            // D3:Pvf
                                            dbDi3Pvf.ToString("0.00000") + "\t" +
                                            //D3:Err
                                            decDi3Err.ToString("0.00000") + "\t" +
                                            //D3:Err(fc)
                                            dtDi3ErrFcoRatio.ToString("0.00000") + "\t" +


                                            // T4:出力電流
                                            Tr4Io.ToString("0.00000") + "\t" +
                                            // T4:Vce
                                            decTr4Vce.ToString("0.00000") + "\t" +
                                            //T4:Pvce
                                            dbTr4Pvce.ToString("0.00000") + "\t" +
                                            //T4:Eon
                                            decTr4Eon.ToString("0.00000") + "\t" +
                                            //T4:Eon(fc)
                                            dtTr4EonFcoRatio.ToString("0.00000") + "\t" +
                                            //T4:Eoff
                                            decTr4Eoff.ToString("0.00000") + "\t" +
                                            //T4:Eoff(fc)
                                            dtTr4EoffFcoRatio.ToString("0.00000") + "\t" +
                                            
                                            // D4:出力電流
                                            Di4Io.ToString("0.00000") + "\t" +
                                            // D4:Vf
                                            decDi4Vf.ToString("0.00000") + "\t" +
                                            // D4:Pvf
                                            dbDi4Pvf.ToString("0.00000") + "\t" +
                                            //D4:Err
                                            decDi4Err.ToString("0.00000") + "\t" +
                                            //D4:Err(fc)
                                            dtDi4ErrFcoRatio.ToString("0.00000") + "\t" +
     
                                            // D5:出力電流
                                            Di5Io.ToString("0.00000") + "\t" +
                                            // D5:Vf
                                            decDi5Vf.ToString("0.00000") + "\t" +
                                            // D5:Pvf
                                            dbDi5Pvf.ToString("0.00000") + "\t" +
                                            //D5:Err
                                            decDi5Err.ToString("0.00000") + "\t" +
                                            //D5:Err(fc)
                                            dtDi5ErrFcoRatio.ToString("0.00000") + "\t" +

                                            // D6:出力電流
                                            Di6Io.ToString("0.00000") + "\t" +
                                            // D6:Vf
                                            decDi6Vf.ToString("0.00000") + "\t" +
                                            // D6:Pvf
                                            dbDi6Pvf.ToString("0.00000") + "\t" +
                                            //D6:Err
                                            decDi6Err.ToString("0.00000") + "\t" +
                                            //D6:Err(fc)
                                            dtDi6ErrFcoRatio.ToString("0.00000") + "\t" +

                                            //TR and Diodeのpowerloss
                                            Tr1_dtPowerloss.ToString("0.00000") + "\t" +
                                            Di1_dtPowerloss.ToString("0.00000") + "\t" +
                                            Tr2_dtPowerloss.ToString("0.00000") + "\t" +
                                            Di2_dtPowerloss.ToString("0.00000") + "\t" +
                                            Tr3_dtPowerloss.ToString("0.00000") + "\t" +
                                            Di3_dtPowerloss.ToString("0.00000") + "\t" +
                                            Tr4_dtPowerloss.ToString("0.00000") + "\t" +
                                            Di4_dtPowerloss.ToString("0.00000") + "\t" +
                                            Di5_dtPowerloss.ToString("0.00000") + "\t" +
                                            Di6_dtPowerloss.ToString("0.00000"));
                    }

                } // end of - for

            }
            catch (Exception ex)
            {
                // Reached only through an exception. Lists already appended are left in place, so
                // a caller that ignores the false return sees a partial cycle with fewer than 360
                // entries.
                return false;
            }

            // On success, every result list holds exactly 360 entries, and the cycle totals and
            // the _fout, _vcc and _rg temperature fields reflect all 360 calls to calcPowerLoss.
            return true;
        }
        #endregion

        #region 温度上昇計算呼出し： doCalculationTempUpper メソッド
        /// <summary>
        /// SET状態での「Tj 温度上昇」、「スイッチング温度上昇」、「ダイオード逆回復温度上昇」 結果を、
        /// 最終要件で作成した計算用結果格納クラス変数から取得し、
        /// 計算条件の入力結果、モジュールのデータ保持クラス、トランジスタ/ダイオードのデータ保持クラスに格納する
        /// </summary>
        /// <param name="modTmp">モジュールのデータ保持クラス</param>
        /// <param name="modSimResult">モジュールの計算結果格納クラス</param>
        /// <param name="simCon">計算条件のデータ格納クラス</param>
        /// <returns>処理メッセージフラグ(<em>true</em>:OK、<em>false</em>:NG)</returns>
        public static bool doCalculationTempUpper(ModuleEntity[] modTmp, ModuleSimulationResult[] modSimResult, SimulationCondition simCon)
        {
            // This method runs no null or length checks of its own. Fewer than six entries in
            // either array, or lists from doCalculationOneCycle with fewer than 360 items, make an
            // index throw, and the method returns false.
            try
            {
                // 計算条件の入力データのLower値のチェック
                checkSimulationCondition(simCon);

                // 1周期の分割数 [deg]
                double loadRadRange = 360.0;

                // Tr1/D1 モジュールの熱パラメータ
                double dtr1 = (double)modTmp[0].BaseInfo.R1TrPerR0Value;
                // The same eight transistor fields and eight diode fields serve two curve shapes,
                // chosen by InterpolationDegree. For degree 2, the transient impedance is r1(1 -
                // exp(-t^r2 / r3)) + r4(1 - exp(-t^j1 / t2)). For degree 4, it is a sum of four
                // terms r1..r4 × (1 - exp(-t / τ)), with τ taken from j1, t2, t3 and t4. So r2 and
                // r3 are exponent and divisor in one shape but amplitudes in the other.
                double dtr2 = (double)modTmp[0].BaseInfo.R2TrPerJ0Value;
                double dtr3 = (double)modTmp[0].BaseInfo.R3TrPerT0Value;
                double dtr4 = (double)modTmp[0].BaseInfo.R4TrPerR1Value;
                double dtj1 = (double)modTmp[0].BaseInfo.T1TrPerJ1Value;
                double dtt2 = (double)modTmp[0].BaseInfo.T2TrPerT1Value;
                double dtt3 = (double)modTmp[0].BaseInfo.T3TrValue;
                double dtt4 = (double)modTmp[0].BaseInfo.T4TrValue;

                double dtr1a = (double)modTmp[0].BaseInfo.R1aDiPerRd0Value;
                double dtr2a = (double)modTmp[0].BaseInfo.R2aDiPerJd0Value;
                double dtr3a = (double)modTmp[0].BaseInfo.R3aDiPerTd0Value;
                double dtr4a = (double)modTmp[0].BaseInfo.R4aDiPerRd1Value;
                double dtj1a = (double)modTmp[0].BaseInfo.T1aDiPerJd1Value;
                double dtt2a = (double)modTmp[0].BaseInfo.T2aDiPerTd1Value;
                double dtt3a = (double)modTmp[0].BaseInfo.T3aDiValue;
                double dtt4a = (double)modTmp[0].BaseInfo.T4aDiValue;

                // Tr2/D2 モジュールの熱パラメータ
                double dtr12 = (double)modTmp[1].BaseInfo.R1TrPerR0Value;
                double dtr22 = (double)modTmp[1].BaseInfo.R2TrPerJ0Value;
                double dtr32 = (double)modTmp[1].BaseInfo.R3TrPerT0Value;
                double dtr42 = (double)modTmp[1].BaseInfo.R4TrPerR1Value;
                double dtj12 = (double)modTmp[1].BaseInfo.T1TrPerJ1Value;
                double dtt22 = (double)modTmp[1].BaseInfo.T2TrPerT1Value;
                double dtt32 = (double)modTmp[1].BaseInfo.T3TrValue;
                double dtt42 = (double)modTmp[1].BaseInfo.T4TrValue;

                double dtr1a2 = (double)modTmp[1].BaseInfo.R1aDiPerRd0Value;
                double dtr2a2 = (double)modTmp[1].BaseInfo.R2aDiPerJd0Value;
                double dtr3a2 = (double)modTmp[1].BaseInfo.R3aDiPerTd0Value;
                double dtr4a2 = (double)modTmp[1].BaseInfo.R4aDiPerRd1Value;
                double dtj1a2 = (double)modTmp[1].BaseInfo.T1aDiPerJd1Value;
                double dtt2a2 = (double)modTmp[1].BaseInfo.T2aDiPerTd1Value;
                double dtt3a2 = (double)modTmp[1].BaseInfo.T3aDiValue;
                double dtt4a2 = (double)modTmp[1].BaseInfo.T4aDiValue;

                // Tr3/D3 モジュールの熱パラメータ
                double dtr13 = (double)modTmp[2].BaseInfo.R1TrPerR0Value;
                double dtr23 = (double)modTmp[2].BaseInfo.R2TrPerJ0Value;
                double dtr33 = (double)modTmp[2].BaseInfo.R3TrPerT0Value;
                double dtr43 = (double)modTmp[2].BaseInfo.R4TrPerR1Value;
                double dtj13 = (double)modTmp[2].BaseInfo.T1TrPerJ1Value;
                double dtt23 = (double)modTmp[2].BaseInfo.T2TrPerT1Value;
                double dtt33 = (double)modTmp[2].BaseInfo.T3TrValue;
                double dtt43 = (double)modTmp[2].BaseInfo.T4TrValue;

                double dtr1a3 = (double)modTmp[2].BaseInfo.R1aDiPerRd0Value;
                double dtr2a3 = (double)modTmp[2].BaseInfo.R2aDiPerJd0Value;
                double dtr3a3 = (double)modTmp[2].BaseInfo.R3aDiPerTd0Value;
                double dtr4a3 = (double)modTmp[2].BaseInfo.R4aDiPerRd1Value;
                double dtj1a3 = (double)modTmp[2].BaseInfo.T1aDiPerJd1Value;
                double dtt2a3 = (double)modTmp[2].BaseInfo.T2aDiPerTd1Value;
                double dtt3a3 = (double)modTmp[2].BaseInfo.T3aDiValue;
                double dtt4a3 = (double)modTmp[2].BaseInfo.T4aDiValue;

                // Tr4/D4 モジュールの熱パラメータ
                double dtr14 = (double)modTmp[3].BaseInfo.R1TrPerR0Value;
                double dtr24 = (double)modTmp[3].BaseInfo.R2TrPerJ0Value;
                double dtr34 = (double)modTmp[3].BaseInfo.R3TrPerT0Value;
                double dtr44 = (double)modTmp[3].BaseInfo.R4TrPerR1Value;
                double dtj14 = (double)modTmp[3].BaseInfo.T1TrPerJ1Value;
                double dtt24 = (double)modTmp[3].BaseInfo.T2TrPerT1Value;
                double dtt34 = (double)modTmp[3].BaseInfo.T3TrValue;
                double dtt44 = (double)modTmp[3].BaseInfo.T4TrValue;

                double dtr1a4 = (double)modTmp[3].BaseInfo.R1aDiPerRd0Value;
                double dtr2a4 = (double)modTmp[3].BaseInfo.R2aDiPerJd0Value;
                double dtr3a4 = (double)modTmp[3].BaseInfo.R3aDiPerTd0Value;
                double dtr4a4 = (double)modTmp[3].BaseInfo.R4aDiPerRd1Value;
                double dtj1a4 = (double)modTmp[3].BaseInfo.T1aDiPerJd1Value;
                double dtt2a4 = (double)modTmp[3].BaseInfo.T2aDiPerTd1Value;
                double dtt3a4 = (double)modTmp[3].BaseInfo.T3aDiValue;
                double dtt4a4 = (double)modTmp[3].BaseInfo.T4aDiValue;

                // D5、D6 の熱パラメータ
                double dtr1a5 = (double)modTmp[4].BaseInfo.R1aDiPerRd0Value;
                double dtr2a5 = (double)modTmp[4].BaseInfo.R2aDiPerJd0Value;
                double dtr3a5 = (double)modTmp[4].BaseInfo.R3aDiPerTd0Value;
                double dtr4a5 = (double)modTmp[4].BaseInfo.R4aDiPerRd1Value;
                double dtj1a5 = (double)modTmp[4].BaseInfo.T1aDiPerJd1Value;
                double dtt2a5 = (double)modTmp[4].BaseInfo.T2aDiPerTd1Value;
                double dtt3a5 = (double)modTmp[4].BaseInfo.T3aDiValue;
                double dtt4a5 = (double)modTmp[4].BaseInfo.T4aDiValue;

                double dtr1a6 = (double)modTmp[5].BaseInfo.R1aDiPerRd0Value;
                double dtr2a6 = (double)modTmp[5].BaseInfo.R2aDiPerJd0Value;
                double dtr3a6 = (double)modTmp[5].BaseInfo.R3aDiPerTd0Value;
                double dtr4a6 = (double)modTmp[5].BaseInfo.R4aDiPerRd1Value;
                double dtj1a6 = (double)modTmp[5].BaseInfo.T1aDiPerJd1Value;
                double dtt2a6 = (double)modTmp[5].BaseInfo.T2aDiPerTd1Value;
                double dtt3a6 = (double)modTmp[5].BaseInfo.T3aDiValue;
                double dtt4a6 = (double)modTmp[5].BaseInfo.T4aDiValue;

                // Each normalised curve is multiplied by the module's steady thermal resistance.
                // The resulting impedance therefore tends towards Rth × (sum of the curve
                // amplitudes) for large t.
                double dtRthTrModule1 = (double)modTmp[0].BaseInfo.RthTrValue;
                double dtRthDiModule1 = (double)modTmp[0].BaseInfo.RthDiValue;

                double dtRthTrModule2 = (double)modTmp[1].BaseInfo.RthTrValue;
                double dtRthDiModule2 = (double)modTmp[1].BaseInfo.RthDiValue;

                double dtRthTrModule3 = (double)modTmp[2].BaseInfo.RthTrValue;
                double dtRthDiModule3 = (double)modTmp[2].BaseInfo.RthDiValue;

                double dtRthTrModule4 = (double)modTmp[3].BaseInfo.RthTrValue;
                double dtRthDiModule4 = (double)modTmp[3].BaseInfo.RthDiValue;

                double dtRthDiRmodule5 = (double)modTmp[4].BaseInfo.RthDiValue;
                double dtRthDiRmodule6 = (double)modTmp[5].BaseInfo.RthDiValue;
                
                // The contact resistance belongs to the module and is shared by its transistor and
                // diode. The Di copies exist so the formulas below read symmetrically, and they
                // hold the same number.
                double dtRthTrModule1C = (double)modTmp[0].BaseInfo.ThermalContactResistanceValue;
                double dtRthDiModule1C = dtRthTrModule1C;
                
                double dtRthTrModule2C = (double)modTmp[1].BaseInfo.ThermalContactResistanceValue;
                double dtRthDiModule2C = dtRthTrModule2C;
                
                double dtRthTrModule3C = (double)modTmp[2].BaseInfo.ThermalContactResistanceValue;
                double dtRthDiModule3C = dtRthTrModule3C;
                
                double dtRthTrModule4C = (double)modTmp[3].BaseInfo.ThermalContactResistanceValue;
                double dtRthDiModule4C = dtRthTrModule4C;
             
                double dtRthDiModule5C = (double)modTmp[4].BaseInfo.ThermalContactResistanceValue;
                double dtRthDiModule6C = (double)modTmp[5].BaseInfo.ThermalContactResistanceValue;

                // Only the values 2 and 4 produce an impedance curve. Any other degree leaves that
                // module's impedance at 0 for every sample, so its temperatures collapse to the
                // steady values with no ripple. The two diode-only entries follow module 2's
                // degree.
                int interpolationDegree1 = modTmp[0].BaseInfo.InterpolationDegree;
                int interpolationDegree2 = modTmp[1].BaseInfo.InterpolationDegree;
                int interpolationDegree3 = modTmp[2].BaseInfo.InterpolationDegree;
                int interpolationDegree4 = modTmp[3].BaseInfo.InterpolationDegree;
                //補間係数には、D5、D6のデータは格納されていない必要があるので、使わない予定
                int interpolationDegree5 = modTmp[4].BaseInfo.InterpolationDegree;
                int interpolationDegree6 = modTmp[5].BaseInfo.InterpolationDegree;

                // Each list is filled to 720 entries, covering two back-to-back copies of the
                // simulated cycle.
                List<double> ltTime = new List<double>();
                List<double> ltTrPowerLoss1 = new List<double>();
                List<double> ltDiPowerLoss1 = new List<double>();
                List<double> ltTrPowerLoss2 = new List<double>();
                List<double> ltZthDi4 = new List<double>();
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
                List<double> ltZthDi6 = new List<double>();
                List<double> ltZthTr4 = new List<double>();
                List<double> ltZthDi5 = new List<double>();

                //波形データから、時間と熱抵抗から温度上昇を計算するためのデータを取得
                double dtCaseTemp = simCon.dtInputCaseTemp; 
                // These are the cycle totals from calcPowerLoss, with conduction unscaled and
                // switching scaled by Vcc and Rg. Each one equals the mean of that device's 360
                // per-division losses. They serve both as the steady operating point for the base
                // temperatures and as the reference from which the first loss step is measured.
                double dtPIGBTBase = modSimResult[0].dtPIGBT_rg; 
                double dtPFRDBase = modSimResult[0].dtPFRD_rg;  
                double dtPIGBTBase_2 = modSimResult[1].dtPIGBT_rg; 
                double dtPFRDBase_2 = modSimResult[1].dtPFRD_rg; 
                double dtPIGBTBase_3 = modSimResult[2].dtPIGBT_rg; 
                double dtPFRDBase_3 = modSimResult[2].dtPFRD_rg; 
                double dtPIGBTBase_4 = modSimResult[3].dtPIGBT_rg; 
                double dtPFRDBase_4 = modSimResult[3].dtPFRD_rg; 
                double dtPFRDBase_5 = modSimResult[4].dtPFRD_rg;
                double dtPFRDBase_6 = modSimResult[5].dtPFRD_rg;
                double Tt, Td, Ttd;

                // s wraps i back into 0..359, so the second cycle repeats the first cycle's
                // losses. Times are converted from ms to s, and the second copy is shifted by the
                // first cycle's last centre time. For example, with fo = 50, index 360 gets
                // 0.0000278 + 0.019972 = 0.0200 s.
                for (int i = 0; i < (int)(loadRadRange * 2); i++)
                {
                    int s = i;
                    if (i >= (int)(loadRadRange * 1))
                    {
                        s = i - (int)(loadRadRange * 1);
                    }
                    // 時間[s]（360以上なら、前の波を足す）
                    double CalcT = modSimResult[0].ltTime[s] / 1000;
                    if (i >= (int)(loadRadRange * 1))
                    {
                        CalcT = CalcT + (modSimResult[0].ltTime[(int)(loadRadRange * 1) - 1] / 1000);
                    }

                    ltTime.Add(CalcT); //時間
                    ltTrPowerLoss1.Add(modSimResult[0].lt_Tr_Powerloss[s]); //Tr1の損失
                    ltDiPowerLoss1.Add(modSimResult[0].lt_Di_Powerloss[s]);//D1の損失
                    ltTrPowerLoss2.Add(modSimResult[1].lt_Tr_Powerloss[s]);//Tr2の損失
                    ltDiPowerLoss2.Add(modSimResult[1].lt_Di_Powerloss[s]);//D2の損失
                    ltTrPowerLoss3.Add(modSimResult[2].lt_Tr_Powerloss[s]);//Tr3の損失
                    ltDiPowerLoss3.Add(modSimResult[2].lt_Di_Powerloss[s]);//D3の損失
                    ltTrPowerLoss4.Add(modSimResult[3].lt_Tr_Powerloss[s]);//Tr4の損失
                    ltDiPowerLoss4.Add(modSimResult[3].lt_Di_Powerloss[s]);//D4の損失
                    ltDiPowerLoss5.Add(modSimResult[4].lt_Di_Powerloss[s]);//D5の損失
                    ltDiPowerLoss6.Add(modSimResult[5].lt_Di_Powerloss[s]);//D6の損失
                }

                // Writes the sample count, 720, to the console on every call, whatever the log
                // flag passed to doCalculationOneCycle.
                Console.WriteLine(ltTime.Count);
                // 過渡熱抵抗の計算
                for (int i = 0; i < (int)(loadRadRange * 2); i++)
                {
                    // This rescale turns a division centre time into a division end time. In the
                    // first cycle, ltTime[i] is T(i + 0.5), so multiplying by (i + 1) / (i + 0.5)
                    // gives T(i + 1). For example, with fo = 50 at i = 0, 0.0000278 s becomes
                    // 0.0000556 s. The impedance at index k is therefore the response k + 1
                    // divisions after a step.
                    double dt1a = ltTime[i];
                    double dt1b = (i + 1) - 0.5;
                    dt1a = dt1a * (i + 1) / dt1b;

                    double dt2, dt3, dt4, dt5, dt6, dt7, dt8, dt9, dt10, dt11;
                    dt2 = 0.0;
                    dt3 = 0.0;
                    dt4 = 0.0;
                    dt5 = 0.0;
                    dt6 = 0.0;
                    dt7 = 0.0;
                    dt8 = 0.0;
                    dt9 = 0.0;
                    dt10 = 0.0;
                    dt11 = 0.0;

                    // The degree 2 branch uses the power-law shape. The degree 4 branch below uses
                    // the four time-constant sum. The transistor and the diode of a module both
                    // follow that module's degree, and each is scaled by its own Rth.
                    if (interpolationDegree1 == 2)
                    {
                        dt2 = (dtr1 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr2) / dtr3))) + dtr4 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj1) / dtt2)))) * dtRthTrModule1;
                        dt3 = (dtr1a * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr2a) / dtr3a))) + dtr4a * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj1a) / dtt2a)))) * dtRthDiModule1;
                    }
                    else if (interpolationDegree1 == 4)
                    {
                        dt2 = (dtr1 * (1 - Math.Exp(-1 * dt1a / dtj1)) + dtr2 * (1 - Math.Exp(-1 * dt1a / dtt2)) + dtr3 * (1 - Math.Exp(-1 * dt1a / dtt3)) + dtr4 * (1 - Math.Exp(-1 * dt1a / dtt4))) * dtRthTrModule1;
                        dt3 = (dtr1a * (1 - Math.Exp(-1 * dt1a / dtj1a)) + dtr2a * (1 - Math.Exp(-1 * dt1a / dtt2a)) + dtr3a * (1 - Math.Exp(-1 * dt1a / dtt3a)) + dtr4a * (1 - Math.Exp(-1 * dt1a / dtt4a))) * dtRthDiModule1;
                    }

                    if (interpolationDegree2 == 2)
                    {
                        dt4 = (dtr12 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr22) / dtr32))) + dtr42 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj12) / dtt22)))) * dtRthTrModule2;
                        dt5 = (dtr1a2 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr2a2) / dtr3a2))) + dtr4a2 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj1a2) / dtt2a2)))) * dtRthDiModule2;
                    }
                    else if (interpolationDegree2 == 4)
                    {
                        dt4 = (dtr12 * (1 - Math.Exp(-1 * dt1a / dtj12)) + dtr22 * (1 - Math.Exp(-1 * dt1a / dtt22)) + dtr32 * (1 - Math.Exp(-1 * dt1a / dtt32)) + dtr42 * (1 - Math.Exp(-1 * dt1a / dtt42))) * dtRthTrModule2;
                        dt5 = (dtr1a2 * (1 - Math.Exp(-1 * dt1a / dtj1a2)) + dtr2a2 * (1 - Math.Exp(-1 * dt1a / dtt2a2)) + dtr3a2 * (1 - Math.Exp(-1 * dt1a / dtt3a2)) + dtr4a2 * (1 - Math.Exp(-1 * dt1a / dtt4a2))) * dtRthDiModule2;
                    }
                    
                    if (interpolationDegree3 == 2)
                    {
                        dt6 = (dtr13 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr23) / dtr33))) + dtr43 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj13) / dtt23)))) * dtRthTrModule3;
                        dt7 = (dtr1a3 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr2a3) / dtr3a3))) + dtr4a3 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj1a3) / dtt2a3)))) * dtRthDiModule3;
                    }
                    else if (interpolationDegree3 == 4)
                    {
                        dt6 = (dtr13 * (1 - Math.Exp(-1 * dt1a / dtj13)) + dtr23 * (1 - Math.Exp(-1 * dt1a / dtt23)) + dtr33 * (1 - Math.Exp(-1 * dt1a / dtt33)) + dtr43 * (1 - Math.Exp(-1 * dt1a / dtt43))) * dtRthTrModule3;
                        dt7 = (dtr1a3 * (1 - Math.Exp(-1 * dt1a / dtj1a3)) + dtr2a3 * (1 - Math.Exp(-1 * dt1a / dtt2a3)) + dtr3a3 * (1 - Math.Exp(-1 * dt1a / dtt3a3)) + dtr4a3 * (1 - Math.Exp(-1 * dt1a / dtt4a3))) * dtRthDiModule3;
                    }
                    
                    if (interpolationDegree4 == 2)
                    {
                        dt8 = (dtr14 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr24) / dtr34))) + dtr44 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj14) / dtt24)))) * dtRthTrModule4;
                        dt9 = (dtr1a4 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr2a4) / dtr3a4))) + dtr4a4 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj1a4) / dtt2a4)))) * dtRthDiModule4;
                    }
                    else if (interpolationDegree4 == 4)
                    {
                        dt8 = (dtr14 * (1 - Math.Exp(-1 * dt1a / dtj14)) + dtr24 * (1 - Math.Exp(-1 * dt1a / dtt24)) + dtr34 * (1 - Math.Exp(-1 * dt1a / dtt34)) + dtr44 * (1 - Math.Exp(-1 * dt1a / dtt44))) * dtRthTrModule4;
                        dt9 = (dtr1a4 * (1 - Math.Exp(-1 * dt1a / dtj1a4)) + dtr2a4 * (1 - Math.Exp(-1 * dt1a / dtt2a4)) + dtr3a4 * (1 - Math.Exp(-1 * dt1a / dtt3a4)) + dtr4a4 * (1 - Math.Exp(-1 * dt1a / dtt4a4))) * dtRthDiModule4;
                    }

                    // D5、D6はTr3/D3モジュールの補間次数を使う
                    if (interpolationDegree3 == 2)
                    {
                        dt10 = (dtr1a5 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr2a5) / dtr3a5))) + dtr4a5 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj1a5) / dtt2a5)))) * dtRthDiRmodule5;
                    }
                    else if (interpolationDegree3 == 4)
                    {
                        dt10 = (dtr1a5 * (1 - Math.Exp(-1 * dt1a / dtj1a5)) + dtr2a5 * (1 - Math.Exp(-1 * dt1a / dtt2a5)) + dtr3a5 * (1 - Math.Exp(-1 * dt1a / dtt3a5)) + dtr4a5 * (1 - Math.Exp(-1 * dt1a / dtt4a5))) * dtRthDiRmodule5;
                    }

                    if (interpolationDegree3 == 2)
                    {
                        dt11 = (dtr1a6 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtr2a6) / dtr3a6))) + dtr4a6 * (1 - Math.Exp(-1 * (Math.Pow(dt1a, dtj1a6) / dtt2a6)))) * dtRthDiRmodule6;
                    }
                    else if (interpolationDegree3 == 4)
                    {
                        dt11 = (dtr1a6 * (1 - Math.Exp(-1 * dt1a / dtj1a6)) + dtr2a6 * (1 - Math.Exp(-1 * dt1a / dtt2a6)) + dtr3a6 * (1 - Math.Exp(-1 * dt1a / dtt3a6)) + dtr4a6 * (1 - Math.Exp(-1 * dt1a / dtt4a6))) * dtRthDiRmodule6;
                    }

                    // All ten impedance lists receive one entry per sample, including the zeros
                    // from unmatched degrees, so they stay index-aligned with the loss lists.
                    ltZthTr1.Add(dt2);
                    ltZthDi1.Add(dt3);
                    ltZthTr2.Add(dt4);
                    ltZthDi2.Add(dt5);
                    ltZthTr3.Add(dt6);
                    ltZthDi3.Add(dt7);
                    ltZthTr4.Add(dt8);
                    ltZthDi4.Add(dt9);
                    ltZthDi5.Add(dt10);
                    ltZthDi6.Add(dt11);
                }
                for (int i = 0; i < 6; i++)
                {
                    // The temperature lists of all six results are cleared before appending, so
                    // repeated calls do not stack waveforms. The loop bound is fixed at 6, not
                    // taken from the array length.
                    modSimResult[i].lt_Tr_Temp.Clear();
                    modSimResult[i].lt_Di_Temp.Clear();
                    modSimResult[i].lt_Temp_Rad.Clear();
                    modSimResult[i].lt_Temp_Time.Clear();
                    modSimResult[i].lt_Tr_Temp_Powerloss.Clear();
                    modSimResult[i].lt_Di_Temp_Powerloss.Clear();
                }
                for (int i = 0; i < (int)(loadRadRange * 2); i++)
                {
                    // 時間[s]（360以上なら、前の波を足す）
                    double CalcT = ltTime[i];
                    // This is the same centre-to-end rescale used for the impedance times. The
                    // value is stored as lt_Temp_Time, next to sample numbers 1 to 720.
                    double dt1a = i + 1 - 0.5;
                    CalcT = CalcT * (i + 1) / dt1a;

                    // Tj温度上昇 = 内部要因 + 外部要因
                    // a)・最終要件25以降容量ベース【IGBT用計算】内部要因を計算
                    Tt = 0.0;
                    // The steady junction temperature is case temperature + own loss × own Rth +
                    // contact resistance × (transistor + diode loss of the same module). For
                    // example, a case at 50, PIGBT 100, Rth 0.2, PFRD 40 and contact 0.05 give 50
                    // + 20 + 7 = 77. These values do not depend on i; they are rebuilt each pass
                    // because the transient sum is added to them below.
                    Tt = dtCaseTemp + dtPIGBTBase * dtRthTrModule1 
                                       + dtRthTrModule1C * (dtPIGBTBase + dtPFRDBase);

                    // Tj温度上昇 = 内部要因 + 外部要因
                    // b)・最終要件25以降容量ベース【ダイオード用計算】内部要因を計算
                    Td = 0.0;
                    Td = dtCaseTemp  + dtPFRDBase * dtRthDiModule1 
                                           + dtRthDiModule1C * (dtPIGBTBase + dtPFRDBase);
                    
                    //Tr2の温度計算
                    Ttd = 0.0;
                    Ttd = dtCaseTemp  + dtPIGBTBase_2 * dtRthTrModule2 
                                           + dtRthTrModule2C * (dtPIGBTBase_2 + dtPFRDBase_2);

                    //D2の温度計算
                    double Tdd;
                    Tdd = 0.0;
                    Tdd = dtCaseTemp  + dtPFRDBase_2 * dtRthDiModule2 
                                           + dtRthDiModule2C * (dtPIGBTBase_2 + dtPFRDBase_2);
                    
                    //Tr3の温度計算
                    double Tt2;
                    Tt2 = 0.0;
                    Tt2 = dtCaseTemp  + dtPIGBTBase_3 * dtRthTrModule3 
                                           + dtRthTrModule3C * (dtPIGBTBase_3 + dtPFRDBase_3);

                    //D3の温度計算
                    double Ttd2;
                    Ttd2 = 0.0;
                    Ttd2 = dtCaseTemp  + dtPFRDBase_3 * dtRthDiModule3 
                                           + dtRthDiModule3C * (dtPIGBTBase_3 + dtPFRDBase_3);

                    //Tr4の温度計算
                    double Tt3;
                    Tt3 = 0.0;
                    Tt3 = dtCaseTemp  + dtPIGBTBase_4 * dtRthTrModule4 
                                           + dtRthTrModule4C * (dtPIGBTBase_4 + dtPFRDBase_4);
                    
                    //D4の温度計算
                    double Ttd3;
                    Ttd3 = 0.0;
                    Ttd3 = dtCaseTemp  + dtPFRDBase_4 * dtRthDiModule4 
                                           + dtRthDiModule4C * (dtPIGBTBase_4 + dtPFRDBase_4);
                    
                    //D5の温度計算
                    double Td2;
                    Td2 = 0.0;
                    // The diode-only entries have no transistor loss, so their contact term
                    // carries only their own diode loss.
                    Td2 = dtCaseTemp  + dtPFRDBase_5 * dtRthDiRmodule5 
                                           + dtRthDiModule5C * dtPFRDBase_5;
                    
                    //D6の温度計算
                    double Td3;
                    Td3 = 0.0;
                    Td3 = dtCaseTemp  + dtPFRDBase_6 * dtRthDiRmodule6 
                                           + dtRthDiModule6C * dtPFRDBase_6;

                    // 損失の変化分による温度上昇の逐次加算値
                    double addTt = 0.0;
                    // The accumulators are reset for each sample, because each sample's transient
                    // sum is rebuilt from scratch over every step up to that point.
                    double addTd = 0.0;
                    double addTtd = 0.0;
                    double addTdd = 0.0;
                    double addTt2 = 0.0;
                    double addTtd2 = 0.0;
                    double addTt3 = 0.0;
                    double addTtd3 = 0.0;
                    double addTd2 = 0.0;
                    double addTd3 = 0.0;

                    // This is a superposition of loss steps. Each change in loss at sample k is
                    // multiplied by the impedance for the time elapsed since k. For example, at i
                    // = 2 the sum is (P0 - Pbase)·Z2 + (P1 - P0)·Z1 + (P2 - P1)·Z0. At i = 0 the
                    // loop breaks at once, so the first sample keeps only its steady value. The
                    // work grows with the square of the sample count: 720 samples give roughly
                    // 260,000 inner passes.
                    for (int ii = i; ii >= 0; ii--)
                    {
                        if (i == 0)
                        {
                            break;
                        }

                        // 過渡熱抵抗
                        double zthTt = ltZthTr1[ii];
                        double zthTd = ltZthDi1[ii];
                        double zthTtd = ltZthTr2[ii];
                        double zthTdd = ltZthDi2[ii];
                        double zthTt2 = ltZthTr3[ii];
                        double zthTtd2 = ltZthDi3[ii];
                        double zthTt3 = ltZthTr4[ii];
                        double zthTtd3 = ltZthDi4[ii];
                        double zthTd2 = ltZthDi5[ii];
                        double zthTd3 = ltZthDi6[ii];

                        // 損失の変化分
                        double dpTt = 0.0;
                        double dpTd = 0.0;
                        double dpTtd = 0.0;
                        double dpTdd = 0.0;
                        double dpTt2 = 0.0;
                        double dpTtd2 = 0.0;
                        double dpTt3 = 0.0;
                        double dpTtd3 = 0.0;
                        double dpTd2 = 0.0;
                        double dpTd3 = 0.0;

                        // The test is true only when ii equals i, that is, for the step at sample
                        // k = i - ii = 0. That first step is measured from the average loss. All
                        // other steps are the difference between consecutive samples. Because
                        // Pbase is the cycle mean, the steps describe departures from the mean,
                        // and the steady base already accounts for the mean itself.
                        if ((i - ii - 1) < 0)
                        {
                            dpTt = ltTrPowerLoss1[i - ii] - dtPIGBTBase;
                            dpTd = ltDiPowerLoss1[i - ii] - dtPFRDBase;
                            dpTtd = ltTrPowerLoss2[i - ii] - dtPIGBTBase_2;
                            dpTdd = ltDiPowerLoss2[i - ii] - dtPFRDBase_2;
                            dpTt2 = ltTrPowerLoss3[i - ii] - dtPIGBTBase_3;
                            dpTtd2 = ltDiPowerLoss3[i - ii] - dtPFRDBase_3;
                            dpTt3 = ltTrPowerLoss4[i - ii] - dtPIGBTBase_4;
                            dpTtd3 = ltDiPowerLoss4[i - ii] - dtPFRDBase_4;
                            dpTd2 = ltDiPowerLoss5[i - ii] - dtPFRDBase_5;
                            dpTd3 = ltDiPowerLoss6[i - ii] - dtPFRDBase_6;
                        }
                        else
                        {
                            dpTt = ltTrPowerLoss1[i - ii] - ltTrPowerLoss1[(i - ii) - 1];
                            dpTd = ltDiPowerLoss1[i - ii] - ltDiPowerLoss1[(i - ii) - 1];
                            dpTtd = ltTrPowerLoss2[i - ii] - ltTrPowerLoss2[(i - ii) - 1];
                            dpTdd = ltDiPowerLoss2[i - ii] - ltDiPowerLoss2[(i - ii) - 1];
                            dpTt2 = ltTrPowerLoss3[i - ii] - ltTrPowerLoss3[(i - ii) - 1];
                            dpTtd2 = ltDiPowerLoss3[i - ii] - ltDiPowerLoss3[(i - ii) - 1];
                            dpTt3 = ltTrPowerLoss4[i - ii] - ltTrPowerLoss4[(i - ii) - 1];
                            dpTtd3 = ltDiPowerLoss4[i - ii] - ltDiPowerLoss4[(i - ii) - 1];
                            dpTd2 = ltDiPowerLoss5[i - ii] - ltDiPowerLoss5[(i - ii) - 1];
                            dpTd3 = ltDiPowerLoss6[i - ii] - ltDiPowerLoss6[(i - ii) - 1];
                        }

                        addTt += dpTt * zthTt; //加算していった結果を入れておくところ
                        addTd += dpTd * zthTd;
                        addTtd += dpTtd * zthTtd;
                        addTdd += dpTdd * zthTdd;
                        addTt2 += dpTt2 * zthTt2;
                        addTtd2 += dpTtd2 * zthTtd2;
                        addTt3 += dpTt3 * zthTt3;
                        addTtd3 += dpTtd3 * zthTtd3;
                        addTd2 += dpTd2 * zthTd2;
                        addTd3 += dpTd3 * zthTd3;
                    }

                    //加算した結果を定常温度に足し算
                    Tt += addTt;
                    Td += addTd;
                    Ttd += addTtd;
                    Tdd += addTdd;
                    Tt2 += addTt2;
                    Ttd2 += addTtd2;
                    Tt3 += addTt3;
                    Ttd3 += addTtd3;
                    Td2 += addTd2;
                    Td3 += addTd3;

                    for (int ii = 0; ii < 6; ii++)
                    {
                        // All six results receive the same time axis and sample numbers 1 to 720,
                        // one entry per temperature sample.
                        modSimResult[ii].lt_Temp_Time.Add(CalcT);
                        modSimResult[ii].lt_Temp_Rad.Add((double)(i+1));
                    }

                    //温度波形と損失を格納
                    modSimResult[0].lt_Tr_Temp.Add(Tt);
                    modSimResult[0].lt_Tr_Temp_Powerloss.Add(ltTrPowerLoss1[i]);

                    modSimResult[0].lt_Di_Temp.Add(Td);
                    modSimResult[0].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss1[i]);

                    modSimResult[1].lt_Tr_Temp.Add(Ttd);
                    modSimResult[1].lt_Tr_Temp_Powerloss.Add(ltTrPowerLoss2[i]);

                    modSimResult[1].lt_Di_Temp.Add(Tdd);
                    modSimResult[1].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss2[i]);

                    modSimResult[2].lt_Tr_Temp.Add(Tt2);
                    modSimResult[2].lt_Tr_Temp_Powerloss.Add(ltTrPowerLoss3[i]);

                    modSimResult[2].lt_Di_Temp.Add(Ttd2);
                    modSimResult[2].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss3[i]);

                    modSimResult[3].lt_Tr_Temp.Add(Tt3);
                    modSimResult[3].lt_Tr_Temp_Powerloss.Add(ltTrPowerLoss4[i]);

                    modSimResult[3].lt_Di_Temp.Add(Ttd3);
                    modSimResult[3].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss4[i]);

                    //ダイオードの温度上昇
                    modSimResult[4].lt_Di_Temp.Add(Td2);
                    modSimResult[4].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss5[i]);

                    modSimResult[5].lt_Di_Temp.Add(Td3);
                    modSimResult[5].lt_Di_Temp_Powerloss.Add(ltDiPowerLoss6[i]);
                }

                // 事前計算データの360度以後のデータだけ、計算に使う
                for (Int32 i = 360; i < (loadRadRange * 2); i++)
                {
                    // Only samples 360 to 719, the second copy of the cycle, are used. By then the
                    // steps from the first copy have built up the history, so these samples are
                    // less shaped by the start from a flat base. The sums are added onto whatever
                    // these fields already held, then divided by 360 below.
                    modSimResult[0].dtTrAveTemp = modSimResult[0].dtTrAveTemp + modSimResult[0].lt_Tr_Temp[i];
                    modSimResult[0].dtDiAveTemp = modSimResult[0].dtDiAveTemp + modSimResult[0].lt_Di_Temp[i];
                    modSimResult[1].dtTrAveTemp = modSimResult[1].dtTrAveTemp + modSimResult[1].lt_Tr_Temp[i];
                    modSimResult[1].dtDiAveTemp = modSimResult[1].dtDiAveTemp + modSimResult[1].lt_Di_Temp[i];
                    modSimResult[2].dtTrAveTemp = modSimResult[2].dtTrAveTemp + modSimResult[2].lt_Tr_Temp[i];
                    modSimResult[2].dtDiAveTemp = modSimResult[2].dtDiAveTemp + modSimResult[2].lt_Di_Temp[i];
                    modSimResult[3].dtTrAveTemp = modSimResult[3].dtTrAveTemp + modSimResult[3].lt_Tr_Temp[i];
                    modSimResult[3].dtDiAveTemp = modSimResult[3].dtDiAveTemp + modSimResult[3].lt_Di_Temp[i];
                    modSimResult[4].dtDiAveTemp = modSimResult[4].dtDiAveTemp + modSimResult[4].lt_Di_Temp[i];
                    modSimResult[5].dtDiAveTemp = modSimResult[5].dtDiAveTemp + modSimResult[5].lt_Di_Temp[i];
                   
                    // The running maximum and minimum start from whatever values the fields
                    // already held and scan the 360 second-cycle samples using compareMax and
                    // compareMin.
                    modSimResult[0].dtTrMaxTemp = compareMax(modSimResult[0].dtTrMaxTemp, modSimResult[0].lt_Tr_Temp[i]);
                    modSimResult[1].dtTrMaxTemp = compareMax(modSimResult[1].dtTrMaxTemp, modSimResult[1].lt_Tr_Temp[i]);
                    modSimResult[2].dtTrMaxTemp = compareMax(modSimResult[2].dtTrMaxTemp, modSimResult[2].lt_Tr_Temp[i]);
                    modSimResult[3].dtTrMaxTemp = compareMax(modSimResult[3].dtTrMaxTemp, modSimResult[3].lt_Tr_Temp[i]);
                    modSimResult[0].dtDiMaxTemp = compareMax(modSimResult[0].dtDiMaxTemp, modSimResult[0].lt_Di_Temp[i]);
                    modSimResult[1].dtDiMaxTemp = compareMax(modSimResult[1].dtDiMaxTemp, modSimResult[1].lt_Di_Temp[i]);
                    modSimResult[2].dtDiMaxTemp = compareMax(modSimResult[2].dtDiMaxTemp, modSimResult[2].lt_Di_Temp[i]);
                    modSimResult[3].dtDiMaxTemp = compareMax(modSimResult[3].dtDiMaxTemp, modSimResult[3].lt_Di_Temp[i]);
                    modSimResult[4].dtDiMaxTemp = compareMax(modSimResult[4].dtDiMaxTemp, modSimResult[4].lt_Di_Temp[i]);
                    modSimResult[5].dtDiMaxTemp = compareMax(modSimResult[5].dtDiMaxTemp, modSimResult[5].lt_Di_Temp[i]);

                    modSimResult[0].dtTrMinTemp = compareMin(modSimResult[0].dtTrMinTemp, modSimResult[0].lt_Tr_Temp[i]);
                    modSimResult[1].dtTrMinTemp = compareMin(modSimResult[1].dtTrMinTemp, modSimResult[1].lt_Tr_Temp[i]);
                    modSimResult[2].dtTrMinTemp = compareMin(modSimResult[2].dtTrMinTemp, modSimResult[2].lt_Tr_Temp[i]);
                    modSimResult[3].dtTrMinTemp = compareMin(modSimResult[3].dtTrMinTemp, modSimResult[3].lt_Tr_Temp[i]);
                    modSimResult[0].dtDiMinTemp = compareMin(modSimResult[0].dtDiMinTemp, modSimResult[0].lt_Di_Temp[i]);
                    modSimResult[1].dtDiMinTemp = compareMin(modSimResult[1].dtDiMinTemp, modSimResult[1].lt_Di_Temp[i]);
                    modSimResult[2].dtDiMinTemp = compareMin(modSimResult[2].dtDiMinTemp, modSimResult[2].lt_Di_Temp[i]);
                    modSimResult[3].dtDiMinTemp = compareMin(modSimResult[3].dtDiMinTemp, modSimResult[3].lt_Di_Temp[i]);
                    modSimResult[4].dtDiMinTemp = compareMin(modSimResult[4].dtDiMinTemp, modSimResult[4].lt_Di_Temp[i]);
                    modSimResult[5].dtDiMinTemp = compareMin(modSimResult[5].dtDiMinTemp, modSimResult[5].lt_Di_Temp[i]);
                }
                // Dividing by 360 turns each sum over the second-cycle samples into an average per
                // sample.
                modSimResult[0].dtTrAveTemp = modSimResult[0].dtTrAveTemp / loadRadRange;
                modSimResult[0].dtDiAveTemp = modSimResult[0].dtDiAveTemp / loadRadRange;
                modSimResult[1].dtTrAveTemp = modSimResult[1].dtTrAveTemp / loadRadRange;
                modSimResult[1].dtDiAveTemp = modSimResult[1].dtDiAveTemp / loadRadRange;
                modSimResult[2].dtTrAveTemp = modSimResult[2].dtTrAveTemp / loadRadRange;
                modSimResult[2].dtDiAveTemp = modSimResult[2].dtDiAveTemp / loadRadRange;
                modSimResult[3].dtTrAveTemp = modSimResult[3].dtTrAveTemp / loadRadRange;
                modSimResult[3].dtDiAveTemp = modSimResult[3].dtDiAveTemp / loadRadRange;
                modSimResult[4].dtDiAveTemp = modSimResult[4].dtDiAveTemp / loadRadRange;
                modSimResult[5].dtDiAveTemp = modSimResult[5].dtDiAveTemp / loadRadRange;

                double maxTempTr, maxTempDi, minTempTr, minTempDi;
                
                // The extremes are averaged in pairs: Tr1 with Tr2 and Tr3 with Tr4, and the same
                // for the diodes. Both members of a pair then report the same value. For example,
                // 120 and 110 both become 115. The diode-only entries keep their own extremes.
                maxTempTr = (modSimResult[0].dtTrMaxTemp + modSimResult[1].dtTrMaxTemp) / 2;
                modSimResult[0].dtTrMaxTemp = maxTempTr;
                modSimResult[1].dtTrMaxTemp = maxTempTr;

                maxTempTr = (modSimResult[2].dtTrMaxTemp + modSimResult[3].dtTrMaxTemp) / 2;
                modSimResult[2].dtTrMaxTemp = maxTempTr;
                modSimResult[3].dtTrMaxTemp = maxTempTr;

                maxTempDi = (modSimResult[0].dtDiMaxTemp + modSimResult[1].dtDiMaxTemp) / 2;
                modSimResult[0].dtDiMaxTemp = maxTempDi;
                modSimResult[1].dtDiMaxTemp = maxTempDi;

                maxTempDi = (modSimResult[2].dtDiMaxTemp + modSimResult[3].dtDiMaxTemp) / 2;
                modSimResult[2].dtDiMaxTemp = maxTempDi;
                modSimResult[3].dtDiMaxTemp = maxTempDi;

                minTempTr = (modSimResult[0].dtTrMinTemp + modSimResult[1].dtTrMinTemp) / 2;
                modSimResult[0].dtTrMinTemp = minTempTr;
                modSimResult[1].dtTrMinTemp = minTempTr;

                minTempTr = (modSimResult[2].dtTrMinTemp + modSimResult[3].dtTrMinTemp) / 2;
                modSimResult[2].dtTrMinTemp = minTempTr;
                modSimResult[3].dtTrMinTemp = minTempTr;

                minTempDi = (modSimResult[0].dtDiMinTemp + modSimResult[1].dtDiMinTemp) / 2;
                modSimResult[0].dtDiMinTemp = minTempDi;
                modSimResult[1].dtDiMinTemp = minTempDi;

                minTempDi = (modSimResult[2].dtDiMinTemp + modSimResult[3].dtDiMinTemp) / 2;
                modSimResult[2].dtDiMinTemp = minTempDi;
                modSimResult[3].dtDiMinTemp = minTempDi;

                // This is the junction temperature minus its own rise, which leaves case
                // temperature + contact-resistance rise. For example, Tj 77 with a rise of 20
                // gives 57. doCalculationTcmax writes these same fields with a different formula,
                // so whichever runs last decides the stored value.
                modSimResult[0].dtTrTcmax = modSimResult[0].dtTjIGBT_rg - modSimResult[0].dtdTjIGBT_rg;
                modSimResult[1].dtTrTcmax = modSimResult[1].dtTjIGBT_rg - modSimResult[1].dtdTjIGBT_rg;
                modSimResult[2].dtTrTcmax = modSimResult[2].dtTjIGBT_rg - modSimResult[2].dtdTjIGBT_rg;
                modSimResult[3].dtTrTcmax = modSimResult[3].dtTjIGBT_rg - modSimResult[3].dtdTjIGBT_rg;
                modSimResult[4].dtTrTcmax = modSimResult[4].dtTjIGBT_rg - modSimResult[4].dtdTjIGBT_rg;
                modSimResult[5].dtTrTcmax = modSimResult[5].dtTjIGBT_rg - modSimResult[5].dtdTjIGBT_rg;

                modSimResult[0].dtDiTcmax = modSimResult[0].dtTjFRD_rg - modSimResult[0].dtdTjFRD_rg;
                modSimResult[1].dtDiTcmax = modSimResult[1].dtTjFRD_rg - modSimResult[1].dtdTjFRD_rg;
                modSimResult[2].dtDiTcmax = modSimResult[2].dtTjFRD_rg - modSimResult[2].dtdTjFRD_rg;
                modSimResult[3].dtDiTcmax = modSimResult[3].dtTjFRD_rg - modSimResult[3].dtdTjFRD_rg;
                modSimResult[4].dtDiTcmax = modSimResult[4].dtTjFRD_rg - modSimResult[4].dtdTjFRD_rg;
                modSimResult[5].dtDiTcmax = modSimResult[5].dtTjFRD_rg - modSimResult[5].dtdTjFRD_rg;
			
            }
            catch(Exception ex)
            {
                return false;
            }

            return true;
        }
        #endregion
        
        #region 温度上昇チェック呼出し： doCalculationTcmax メソッド
        /// <summary>
        /// SET状態での「温度上昇チェック結果は、
        /// 最終要件で作成した計算用結果格納クラス変数から取得し、
        /// トランジスタ/ダイオードのデータ保持クラスに格納する
        /// </summary>
        /// <param name="modTmp">モジュールのデータ保持クラス</param>
        /// <param name="modSimResult">計算結果の格納先(モジュールの計算結果格納クラス)</param>
        /// <returns>処理メッセージフラグ(<em>true</em>:OK、<em>false</em>:NG)</returns>
        public static bool doCalculationTcmax(ModuleEntity[] modTmp, ModuleSimulationResult[] modSimResult)
        {
            // Each Tcmax here is the module's TfMax minus the Rg-scaled junction rise of that
            // device. For example, TfMax 150 with a rise of 20 gives 130. It relies on the _rg
            // fields filled by doCalculationOneCycle, and six entries are required in both arrays.
            try
            {
                // モジュールデータ格納変数への値セット
                double tfmax1 = (double)modTmp[0].BaseInfo.TfMaxValue;

                // The transistor and diode of the same module share one TfMax: values 1 and 2 come
                // from module 0, 3 and 4 from module 1, and so on. The diode-only entries each use
                // their own module's value.
                double tfmax2 = (double)modTmp[0].BaseInfo.TfMaxValue;

                double tfmax3 = (double)modTmp[1].BaseInfo.TfMaxValue;

                double tfmax4 = (double)modTmp[1].BaseInfo.TfMaxValue;

                double tfmax5 = (double)modTmp[2].BaseInfo.TfMaxValue;

                double tfmax6 = (double)modTmp[2].BaseInfo.TfMaxValue;

                double tfmax7 = (double)modTmp[3].BaseInfo.TfMaxValue;

                double tfmax8 = (double)modTmp[3].BaseInfo.TfMaxValue;
                
                double tfmax9 = (double)modTmp[4].BaseInfo.TfMaxValue;
                double tfmax10 = (double)modTmp[5].BaseInfo.TfMaxValue;
               
                // Only diode Tcmax is set for the diode-only entries. Their transistor Tcmax keeps
                // whatever doCalculationTempUpper or an earlier step stored.
                modSimResult[0].dtTrTcmax = -modSimResult[0].dtdTjIGBT_rg + tfmax1;
                modSimResult[0].dtDiTcmax = -modSimResult[0].dtdTjFRD_rg + tfmax2;
                modSimResult[1].dtTrTcmax = -modSimResult[1].dtdTjIGBT_rg + tfmax3;
                modSimResult[1].dtDiTcmax = -modSimResult[1].dtdTjFRD_rg + tfmax4;
                modSimResult[2].dtTrTcmax = -modSimResult[2].dtdTjIGBT_rg + tfmax5;
                modSimResult[2].dtDiTcmax = -modSimResult[2].dtdTjFRD_rg + tfmax6;
                modSimResult[3].dtTrTcmax = -modSimResult[3].dtdTjIGBT_rg + tfmax7;
                modSimResult[3].dtDiTcmax = -modSimResult[3].dtdTjFRD_rg + tfmax8;
                modSimResult[4].dtDiTcmax = -modSimResult[4].dtdTjFRD_rg + tfmax9;
                modSimResult[5].dtDiTcmax = -modSimResult[5].dtdTjFRD_rg + tfmax10;

            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Ic/Vceプロパティ呼出し： doCalculationFcPropertyFromIc メソッド
        /// <summary>
        /// SET状態での「IGBT、ダイオードのIc/Vceプロパティ算出を計算を行い、ダイオードのデータ保持クラスに格納する
        /// </summary>
        /// <param name="simCon">計算条件のデータ格納クラス</param>
        /// <param name="modTmp">モジュールのデータ保持クラス</param>
        /// <param name="retTrDi">計算結果の格納先(トランジスタおよびダイオードデータ格納クラス)</param>
        /// <returns>処理メッセージフラグ(<em>true</em>:OK、<em>false</em>:NG)</returns>
        public static bool doCalculationFcPropertyFromIc(SimulationCondition simCon, ModuleEntity[] modTmp, ModuleSimulationResult[] retTrDi)
        {
            // This runs for a fixed count of six. For each entry it finds how much loss the
            // thermal budget allows beyond conduction, and how many times the present switching or
            // recovery loss fits into that headroom.
            try
            {
                // 計算条件の入力データのLower値のチェック
                checkSimulationCondition(simCon);

                // トランジスタおよびダイオードの数分実行
                for (int i = 0; i < 6; i++)
                {
                    // モジュールデータ格納変数への値セット
                    double dtTf1Max = (double)modTmp[i].BaseInfo.TfMaxValue;
                    // The thermal resistance comes from the module, and the contact resistance is
                    // shared by its transistor and diode, as in the other methods.
                    double dtRthTr1 = (double)modTmp[i].BaseInfo.RthTrValue;
                    double dtRthDi1 = (double)modTmp[i].BaseInfo.RthDiValue;
                    // 接触熱抵抗はトランジスタ、ダイオード共通の値を使う
                    double dtRthTh1 = (double)modTmp[i].BaseInfo.ThermalContactResistanceValue;

                    // Tr1-fo,Di1-fo算出
                    double Tr1_tr = retTrDi[i].dtPVCE_rg;
                    // Only the conduction parts of the Rg-scaled totals are taken here. The
                    // switching parts are the divisors below.
                    double Di1_tr = retTrDi[i].dtPVF_rg;

                    // The allowed loss is (TfMax - case temperature) / (Rth + contact resistance),
                    // and the conduction loss is subtracted from it. For example, (150 - 50) /
                    // (0.2 + 0.05) = 400, and 400 - 100 = 300. A negative result means conduction
                    // alone already exceeds the budget.
                    double Tr1_kusa = (dtTf1Max - simCon.dtInputCaseTemp) / (dtRthTr1 + dtRthTh1) - Tr1_tr;
                    double Di1_kusa = (dtTf1Max - simCon.dtInputCaseTemp) / (dtRthDi1 + dtRthTh1) - Di1_tr;

                    // The headroom is divided by the switching or recovery total, so 300 / 150 =
                    // 2. These are double divisions, so a zero divisor gives Infinity or NaN
                    // rather than an exception, and the catch is not triggered.
                    double Tr1_sa = Tr1_kusa / retTrDi[i].dtEon_Eoff_rg;
                    double Di1_sa = Di1_kusa / retTrDi[i].dtEdsw_rg;

                    retTrDi[i].dtTrFcProperty = Tr1_sa;
                    retTrDi[i].dtDiFcProperty = Di1_sa;

                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 各内部データの算出：calcPowerLoss メソッド
        /// <summary>
        /// SET状態での 各種損失、各温度の算出を行い、モジュールのデータ保持クラスに格納する
        /// </summary>
        /// <param name="dtTr1Pvce">解析対象のトランジスタVce算出結果</param>
        /// <param name="dtTr1EonFcoRatio">解析対象のトランジスタEon算出結果</param>
        /// <param name="dtTr1EoffFcoRatio">解析対象のトランジスタEoff算出結果</param>
        /// <param name="dtDi1Pvce">解析対象のダイオードVf算出結果</param>
        /// <param name="dtDi1ErrFcoRatio">解析対象のダイオードErr算出結果</param>
        /// <param name="dtInputFo">出力周波数</param>
        /// <param name="dtInputV">印加電圧</param>
        /// <param name="dtInputCaseTemp">周囲温度</param>
        private static void calcPowerLoss(ModuleSimulationResult modSimResult, ModuleEntity modEnt,
                                            double dtTr1Pvce , double dtTr1EonFcoRatio, double dtTr1EoffFcoRatio,
                                            double dtDi1Pvce , double dtDi1ErrFcoRatio, double dtInputFo,
                                            double dtInputV  , double dtInputCaseTemp
                                            , double dtInputGateRegisterOn, double dtInputGateRegisterOff, double dtInputGateRegisterErr)
        {
            // This is called once per division. Each += line adds that division's values, so the
            // totals are complete only after the 360th call. Any exception inside is caught here
            // and not passed on, so doCalculationOneCycle carries on with that call's updates only
            // partly applied.
            try
            {
                // These plain totals are per-cycle energy sums with no frequency, voltage or
                // gate-resistance scaling. dtPIGBT, dtPFRD and dtParm are the sums of their parts.
                modSimResult.dtPVCE += dtTr1Pvce;
                modSimResult.dtEon += dtTr1EonFcoRatio;
                modSimResult.dtEoff += dtTr1EoffFcoRatio;
                modSimResult.dtEon_Eoff += dtTr1EonFcoRatio + dtTr1EoffFcoRatio;
                modSimResult.dtPVF += dtDi1Pvce;
                modSimResult.dtEdsw += dtDi1ErrFcoRatio;
                modSimResult.dtPIGBT += dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio;
                modSimResult.dtPFRD += dtDi1Pvce + dtDi1ErrFcoRatio;
                modSimResult.dtParm += (dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio) + (dtDi1Pvce + dtDi1ErrFcoRatio);

                // fo(出力周波数)を用いた損失計算
                modSimResult.dtPVCE_fout += dtTr1Pvce * dtInputFo / 1000;
                // Multiplying by fo / 1000 turns a per-cycle energy sum into a rate. For example,
                // 5000 × 50 / 1000 = 250. The conduction and switching parts get the same factor
                // here.
                modSimResult.dtEon_fout += dtTr1EonFcoRatio * dtInputFo / 1000;
                modSimResult.dtEoff_fout += dtTr1EoffFcoRatio * dtInputFo / 1000;
                modSimResult.dtEon_Eoff_fout += (dtTr1EonFcoRatio + dtTr1EoffFcoRatio) * dtInputFo / 1000;
                modSimResult.dtPVF_fout += dtDi1Pvce * dtInputFo / 1000;
                modSimResult.dtEdsw_fout += dtDi1ErrFcoRatio * dtInputFo / 1000;
                modSimResult.dtPIGBT_fout += (dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio) * dtInputFo / 1000;
                modSimResult.dtPFRD_fout += (dtDi1Pvce + dtDi1ErrFcoRatio) * dtInputFo / 1000;
                modSimResult.dtParm_fout += ((dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio) + (dtDi1Pvce + dtDi1ErrFcoRatio)) * dtInputFo / 1000;

                // The temperatures are recomputed from the running totals on every call, so the
                // values are final only after the last division. Junction temperature = own loss ×
                // own Rth + whole-module loss × contact resistance + case temperature.
                modSimResult.dtdTjIGBT_fout = modSimResult.dtPIGBT_fout * (double)modEnt.BaseInfo.RthTrValue;
                modSimResult.dtdTjFRD_fout = modSimResult.dtPFRD_fout * (double)modEnt.BaseInfo.RthDiValue;
                modSimResult.dtdTc_f_fout = modSimResult.dtParm_fout * (double)modEnt.BaseInfo.ThermalContactResistanceValue;
                modSimResult.dtTjIGBT_fout = modSimResult.dtdTjIGBT_fout + modSimResult.dtdTc_f_fout + dtInputCaseTemp;
                modSimResult.dtTjFRD_fout = modSimResult.dtdTjFRD_fout + modSimResult.dtdTc_f_fout + dtInputCaseTemp;
                // On a tie, the diode value is taken as the maximum. The numbers are the same, so
                // only the source differs.
                if (modSimResult.dtTjIGBT_fout > modSimResult.dtTjFRD_fout)
                {
                    modSimResult.dtTjmax_fout = modSimResult.dtTjIGBT_fout;
                }
                else
                {
                    modSimResult.dtTjmax_fout = modSimResult.dtTjFRD_fout;
                }


                // 規定印加電圧(Vcc)で補正をかけた回路での算出
                double dtVccRatio = (dtInputV) / (double)(modEnt.BaseInfo.VccValue) / 2.0;
                // dtVccRatio is V / (2 × VccValue), the same factor as dtInputV / Vcc in
                // doCalculationOneCycle. For example, 800 / 300 / 2 = 1.333. In this family,
                // transistor conduction is left unscaled, while every other term, including diode
                // conduction, carries the ratio.
                modSimResult.dtPVCE_vcc += dtTr1Pvce * dtInputFo / 1000;
                modSimResult.dtEon_vcc += dtTr1EonFcoRatio * dtInputFo / 1000 * dtVccRatio;
                modSimResult.dtEoff_vcc += dtTr1EoffFcoRatio * dtInputFo / 1000 * dtVccRatio;
                modSimResult.dtEon_Eoff_vcc += (dtTr1EonFcoRatio + dtTr1EoffFcoRatio) * dtInputFo / 1000 * dtVccRatio;
                modSimResult.dtPVF_vcc += dtDi1Pvce * dtInputFo / 1000 * dtVccRatio;
                modSimResult.dtEdsw_vcc += dtDi1ErrFcoRatio * dtInputFo / 1000 * dtVccRatio;
                modSimResult.dtPIGBT_vcc += (dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio) * dtInputFo / 1000 * dtVccRatio;
                modSimResult.dtPFRD_vcc += (dtDi1Pvce + dtDi1ErrFcoRatio) * dtInputFo / 1000 * dtVccRatio;
                modSimResult.dtParm_vcc += ((dtTr1Pvce + dtTr1EonFcoRatio + dtTr1EoffFcoRatio) + (dtDi1Pvce + dtDi1ErrFcoRatio)) * dtInputFo / 1000 * dtVccRatio;

                modSimResult.dtdTjIGBT_vcc = modSimResult.dtPIGBT_vcc * (double)modEnt.BaseInfo.RthTrValue;
                modSimResult.dtdTjFRD_vcc = modSimResult.dtPFRD_vcc * (double)modEnt.BaseInfo.RthDiValue;
                modSimResult.dtdTc_f_vcc = modSimResult.dtParm_vcc * (double)modEnt.BaseInfo.ThermalContactResistanceValue;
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



                // ゲート抵抗(Rg)で補正をかけた損失計算
                decimal decEonBase = modEnt.GetEswOnFromRgEswOn(modEnt.BaseInfo.RgOnValue);
                // The input resistance goes to decimal through its string form. The ratio is taken
                // in double after casting both energies, so a zero base gives Infinity or NaN here
                // rather than an exception. The ratios are identical on every call of the same
                // run, because none of their inputs change between divisions.
                decimal decEon = modEnt.GetEswOnFromRgEswOn(decimal.Parse(dtInputGateRegisterOn.ToString()));
                double dtEonRatio = ((double)decEon / (double)decEonBase);

                decimal decEoffBase = modEnt.GetEswOffFromRgEswOff(modEnt.BaseInfo.RgOffValue);
                decimal decEoff = modEnt.GetEswOffFromRgEswOff(decimal.Parse(dtInputGateRegisterOff.ToString()));
                double dtEoffRatio = ((double)decEoff / (double)decEoffBase);

                // The recovery ratio is measured against the module's base On resistance, and the
                // caller passes the matching transistor's On resistance as dtInputGateRegisterErr.
                decimal decErrBase = modEnt.GetErrFromRgErr(modEnt.BaseInfo.RgOnValue);
                decimal decErr = modEnt.GetErrFromRgErr(decimal.Parse(dtInputGateRegisterErr.ToString()));
                double dtErrRatio = ((double)decErr / (double)decErrBase);

                // In this family, conduction is left unscaled, while switching and recovery carry
                // both the voltage ratio and the gate-resistance ratio. That is exactly the
                // scaling of the per-division Powerloss values. Each _rg total therefore equals
                // the mean of its device's 360 per-division losses, which doCalculationTempUpper
                // relies on as its base.
                modSimResult.dtPVCE_rg += dtTr1Pvce * dtInputFo / 1000;
                modSimResult.dtEon_rg += dtTr1EonFcoRatio * dtInputFo / 1000 * dtVccRatio * dtEonRatio;
                modSimResult.dtEoff_rg += dtTr1EoffFcoRatio * dtInputFo / 1000 * dtVccRatio * dtEoffRatio;
                modSimResult.dtEon_Eoff_rg += (dtTr1EonFcoRatio * dtEonRatio + dtTr1EoffFcoRatio * dtEoffRatio) * dtInputFo / 1000 * dtVccRatio;  
                modSimResult.dtPVF_rg += dtDi1Pvce * dtInputFo / 1000;
                modSimResult.dtEdsw_rg += dtDi1ErrFcoRatio * dtInputFo / 1000 * dtVccRatio * dtErrRatio;
                modSimResult.dtPIGBT_rg += ((dtTr1EonFcoRatio * dtEonRatio + dtTr1EoffFcoRatio * dtEoffRatio) * dtInputFo / 1000 * dtVccRatio
                                              + dtTr1Pvce * dtInputFo / 1000);
                modSimResult.dtPFRD_rg += (dtDi1ErrFcoRatio * dtErrRatio * dtInputFo / 1000 * dtVccRatio 
                                             + dtDi1Pvce * dtInputFo / 1000);
                modSimResult.dtParm_rg += ((dtTr1EonFcoRatio * dtEonRatio + dtTr1EoffFcoRatio * dtEoffRatio) * dtInputFo / 1000 * dtVccRatio) 
                                               + dtTr1Pvce * dtInputFo / 1000 
                                            + ((dtDi1ErrFcoRatio * dtErrRatio * dtInputFo / 1000 * dtVccRatio) 
                                             + dtDi1Pvce * dtInputFo / 1000);


                // These are the Rg-scaled temperatures, built the same way as the _fout and _vcc
                // versions. doCalculationTempUpper, doCalculationTcmax and
                // doCalculationFcPropertyFromIc read the _rg temperature and rise fields, not the
                // other two families.
                modSimResult.dtdTjIGBT_rg = modSimResult.dtPIGBT_rg * (double)modEnt.BaseInfo.RthTrValue;
                modSimResult.dtdTjFRD_rg = modSimResult.dtPFRD_rg * (double)modEnt.BaseInfo.RthDiValue;
                modSimResult.dtdTc_f_rg = modSimResult.dtParm_rg * (double)modEnt.BaseInfo.ThermalContactResistanceValue;
                modSimResult.dtTjIGBT_rg = modSimResult.dtdTjIGBT_rg + modSimResult.dtdTc_f_rg + dtInputCaseTemp;
                modSimResult.dtTjFRD_rg = modSimResult.dtdTjFRD_rg + modSimResult.dtdTc_f_rg + dtInputCaseTemp;
                // As above, a tie reports the diode temperature as the maximum.
                if (modSimResult.dtTjIGBT_rg > modSimResult.dtTjFRD_rg)
                {
                    modSimResult.dtTjmax_rg = modSimResult.dtTjIGBT_rg;
                }
                else
                {
                    modSimResult.dtTjmax_rg = modSimResult.dtTjFRD_rg;
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
