/*
 * Holds the operating conditions of a power-loss simulation as decimal values, along with a value
 * pair holder and a per-angle result record. ConditionEntity keeps each value behind a setter that
 * ignores equal writes. Its Is...Valid properties compare those values with its static bounds. It
 * also owns an ordered list of TransistorCondition objects that only AddTransistorCondition can
 * grow. IsInRange checks the values, and each transistor condition's gate resistances, against
 * limits read from a CircuitEntity, and stops at the first one out of range.
 * SimulationResultAngleDetail separately records angle, time, current and voltage, and offers a
 * text form of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 値のペアを表します。
    /// </summary>
    public class DecimalValuePair
    {
        private decimal _value1;
        private decimal _value2;

        /// <summary>
        /// The parameterless constructor chains to the two-argument one, so a new pair starts as
        /// (0, 0) and goes through the same setters.
        /// </summary>
        public DecimalValuePair()
            : this(0, 0)
        {
        }

        public DecimalValuePair(decimal value1, decimal value2)
        {
            Value1 = value1;
            Value2 = value2;
        }

        /// <summary>
        /// 値を取得、設定する。
        /// </summary>
        public decimal Value1
        {
            get { return _value1; }
            set
            {
                // Decimal equality ignores scale, so writing 1.00 over a stored 1.0 returns here
                // and the stored value keeps its scale; its ToString still gives "1.0". Every
                // setter below uses the same guard.
                if (value == _value1)
                {
                    return;
                }

                _value1 = value;
            }
        }

        /// <summary>
        /// 値を取得、設定する。
        /// </summary>
        public decimal Value2
        {
            get { return _value2; }
            set
            {
                if (value == _value2)
                {
                    return;
                }

                _value2 = value;
            }
        }
    }

    ///**************************************************************************************
    /// <summary>
    /// 条件情報を表します。
    /// </summary>
    ///**************************************************************************************
    public class ConditionEntity
    {
        /// <summary>
        /// Vccの有効最小値を表します。
        /// </summary>
        public static readonly decimal VccValidMinValue = 0;

        /// <summary>
        /// Ioの有効最小値を表します。
        /// </summary>
        public static readonly decimal IoValidMinValue = 0;

        /// <summary>
        /// Pfの有効最小値を表します。
        /// </summary>
        public static readonly decimal PfValidMinValue = -1;

        /// <summary>
        /// Pfの有効最大値を表します。
        /// </summary>
        public static readonly decimal PfValidMaxValue = 1;

        /// <summary>
        /// Mの有効最小値を表します。
        /// </summary>
        public static readonly decimal MValidMinValue = 0;

        /// <summary>
        /// Mの有効最大値を表します。
        /// </summary>
        public static readonly decimal MValidMaxValue = 1;

        /// <summary>
        /// Fcの有効最小値を表します。
        /// </summary>
        public static readonly decimal FcValidMinValue = 0;

        /// <summary>
        /// Foの有効最小値を表します。
        /// </summary>
        public static readonly decimal FoValidMinValue = 0;

        private decimal _vccValue;
        private decimal _ioValue;
        private decimal _pfValue;
        private decimal _mValue;
        private decimal _fcValue;
        private decimal _foValue;
        private decimal _tcValue;
        /// <summary>
        /// Backing list for the transistor conditions; only AddTransistorCondition adds to it, and
        /// nothing in this class removes from it.
        /// </summary>
        private List<TransistorCondition> _transistorConditions;
        private IList<TransistorCondition> _ifTransistorConditions;

        public ConditionEntity()
        {
            _transistorConditions = new List<TransistorCondition>();
            // The read-only wrapper is a live view over the same list. Callers of
            // TransistorConditions see every condition added later, but get NotSupportedException
            // if they try to add, remove or replace items.
            _ifTransistorConditions = new ReadOnlyCollection<TransistorCondition>(_transistorConditions);

            // Every value starts at zero, which the Is...Valid checks accept: zero meets each
            // lower bound of zero and lies inside the inclusive ranges for Pf (-1 to 1) and M (0
            // to 1).
            VccValue = 0M;
            IoValue = 0M;
            PfValue = 0M;
            MValue = 0M;
            FcValue = 0M;
            FoValue = 0M;
            TcValue = 0M;
        }

        /// <summary>
        /// 直流電源VCCを表す電力BVDSSの値を取得、設定する。
        /// </summary>
        public decimal VccValue
        {
            get { return _vccValue; }
            set
            {
                if (value == _vccValue)
                {
                    return;
                }

                _vccValue = value;
            }
        }

        /// <summary>
        /// Checks only a lower bound, and inclusively: 0 is valid, -0.1 is not, and any larger
        /// value passes.
        /// </summary>
        public bool IsVccValueValid
        {
            get { return VccValidMinValue <= VccValue; }
        }

        /// <summary>
        /// 半導体相当の出力電流Ioを表す電流BVDSSの値を取得、設定する。
        /// </summary>
        public decimal IoValue
        {
            get { return _ioValue; }
            set
            {
                if (value == _ioValue)
                {
                    return;
                }

                _ioValue = value;
            }
        }

        public bool IsIoValueValid
        {
            get { return IoValidMinValue <= IoValue; }
        }

        /// <summary>
        /// 力率PFの値を取得、設定する。
        /// </summary>
        public decimal PfValue
        {
            get { return _pfValue; }
            set
            {
                if (value == _pfValue)
                {
                    return;
                }

                _pfValue = value;
            }
        }

        public bool IsPfValueValid
        {
            // Both ends are inclusive, so -1 and 1 pass while 1.01 or -1.5 fails.
            get { return PfValidMinValue <= PfValue && PfValue <= PfValidMaxValue; }
        }

        /// <summary>
        /// 変調度Mの値を取得、設定する。
        /// </summary>
        public decimal MValue
        {
            get { return _mValue; }
            set
            {
                if (value == _mValue)
                {
                    return;
                }

                _mValue = value;
            }
        }

        public bool IsMValueValid
        {
            // Same inclusive pattern as Pf with bounds 0 and 1: 0.8 passes, 1.2 fails.
            get { return MValidMinValue <= MValue && MValue <= MValidMaxValue; }
        }

        /// <summary>
        /// キャリア周波数Fcの相当値を取得、設定する。
        /// </summary>
        public decimal FcValue
        {
            get { return _fcValue; }
            set
            {
                if (value == _fcValue)
                {
                    return;
                }

                _fcValue = value;
            }
        }

        public bool IsFcValueValid
        {
            get { return FcValidMinValue <= FcValue; }
        }

        /// <summary>
        /// 出力周波数Foの相当値を取得、設定する。
        /// </summary>
        public decimal FoValue
        {
            get { return _foValue; }
            set
            {
                if (value == _foValue)
                {
                    return;
                }

                _foValue = value;
            }
        }

        public bool IsFoValueValid
        {
            get { return FoValidMinValue <= FoValue; }
        }

        /// <summary>
        /// 保定温度を取得、設定する。
        /// </summary>
        public decimal TcValue
        {
            // Unlike the other values, Tc has no static bounds and no validity property here, and
            // IsInRange does not compare it with the circuit.
            get { return _tcValue; }
            set
            {
                if (value == _tcValue)
                {
                    return;
                }

                _tcValue = value;
            }
        }

        /// <summary>
        /// Returns the wrapper built in the constructor, not a copy, so every call yields the same
        /// object.
        /// </summary>
        public IList<TransistorCondition> TransistorConditions
        {
            get { return _ifTransistorConditions; }
        }

        public TransistorCondition AddTransistorCondition()
        {
            // Numbers run from one in order of addition. With two conditions already present, the
            // next gets number 3 and the name "Tr3". The list never shrinks in this class, so
            // numbers stay unique and consecutive.
            var no = _transistorConditions.Count + 1;
            // The new condition receives this entity as its owner, which ties each condition to
            // the ConditionEntity that created it.
            var condition = new TransistorCondition(this, no, string.Format("Tr{0}", no));

            _transistorConditions.Add(condition);

            return condition;
        }

        /// <summary>
        /// 回路定数の範囲内であるか調べます。
        /// </summary>
        /// <returns>
        /// 範囲内の場合は、<see langword="true"/> を返します。範囲外の場合は、<see langword="false"/> を返します。
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="circuit"/> is null.</exception>
        public bool IsInRange(CircuitEntity circuit)
        {
            // The checks run in a fixed order and return false at the first failure, so later
            // checks are skipped. A null circuit throws ArgumentNullException from this first
            // call. Only Vcc, Io and Fc are compared with the circuit; Pf, M, Fo and Tc and the
            // Is...Valid properties play no part here.
            if (!IsVccValueInLowerRange(circuit))
            {
                return false;
            }

            if (!IsVccValueInUpperRange(circuit))
            {
                return false;
            }

            if (!IsIoValueInUpperRange(circuit))
            {
                return false;
            }

            if (!IsFcValueInLowerRange(circuit))
            {
                return false;
            }

            if (!IsFcValueInUpperRange(circuit))
            {
                return false;
            }

            // With no transistor conditions the loop does nothing, and the result rests on the
            // five checks above. Otherwise each condition must pass both bounds for both RgOn and
            // RgOff.
            foreach (var condition in TransistorConditions)
            {
                if (!condition.IsRgOnValueInLowerRange(circuit))
                {
                    return false;
                }

                if (!condition.IsRgOnValueInUpperRange(circuit))
                {
                    return false;
                }

                if (!condition.IsRgOffValueInLowerRange(circuit))
                {
                    return false;
                }

                if (!condition.IsRgOffValueInUpperRange(circuit))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Vcc の値をチェックします。
        /// </summary>
        public bool IsVccValueInLowerRange(CircuitEntity circuit)
        {
            if (circuit == null)
            {
                throw new ArgumentNullException("circuit");
            }

            // The lower bound is inclusive, so a Vcc equal to the circuit's lower range passes.
            return circuit.GetVccValueLowerRange() <= VccValue;
        }

        /// <summary>
        /// Vcc の値をチェックします。
        /// </summary>
        public bool IsVccValueInUpperRange(CircuitEntity circuit)
        {
            if (circuit == null)
            {
                throw new ArgumentNullException("circuit");
            }

            // Inclusive upper bound; with the lower check, Vcc must satisfy lower <= Vcc <= upper.
            return VccValue <= circuit.GetVccValueUpperRange();
        }

        /// <summary>
        /// Io の値をチェックします。
        /// </summary>
        public bool IsIoValueInUpperRange(CircuitEntity circuit)
        {
            if (circuit == null)
            {
                throw new ArgumentNullException("circuit");
            }

            // Io has only an upper check against the circuit. Its lower side is covered only by
            // IsIoValueValid, which this method does not consult.
            return IoValue <= circuit.GetIoValueUpperRange();
        }

        /// <summary>
        /// Fc の値をチェックします。
        /// </summary>
        public bool IsFcValueInLowerRange(CircuitEntity circuit)
        {
            if (circuit == null)
            {
                throw new ArgumentNullException("circuit");
            }

            // Inclusive lower bound for Fc, read from the circuit on every call.
            return circuit.GetFcValueLowerRange() <= FcValue;
        }

        /// <summary>
        /// Fc の値をチェックします。
        /// </summary>
        public bool IsFcValueInUpperRange(CircuitEntity circuit)
        {
            if (circuit == null)
            {
                throw new ArgumentNullException("circuit");
            }

            // Inclusive upper bound. The circuit method is called on each check, so limits changed
            // on the circuit apply at the next call.
            return FcValue <= circuit.GetFcValueUpperRange();
        }
    }

    ///**************************************************************************************
    /// <summary>
    /// シミュレーションの計算結果詳細情報
    /// </summary>
    ///**************************************************************************************
    public class SimulationResultAngleDetail
    {
        private decimal _angleValue;
        private decimal _timeValue;
        private decimal _currentValue;
        private decimal _voltageValue;

        public SimulationResultAngleDetail()
        {
            // Every field already starts at zero, so these writes stop at the equality guards and
            // the record begins all zero.
            AngleValue = 0M;
            TimeValue = 0M;
            CurrentValue = 0M;
            VoltageValue = 0M;
        }

        public decimal AngleValue
        {
            get { return _angleValue; }
            set
            {
                if (value == _angleValue)
                {
                    return;
                }

                _angleValue = value;
            }
        }

        public decimal TimeValue
        {
            get { return _timeValue; }
            set
            {
                if (value == _timeValue)
                {
                    return;
                }

                _timeValue = value;
            }
        }

        public decimal CurrentValue
        {
            get { return _currentValue; }
            set
            {
                if (value == _currentValue)
                {
                    return;
                }

                _currentValue = value;
            }
        }

        public decimal VoltageValue
        {
            get { return _voltageValue; }
            set
            {
                if (value == _voltageValue)
                {
                    return;
                }

                _voltageValue = value;
            }
        }

        public override string ToString()
        {
            // string.Format without a format provider uses the current culture, so the decimal
            // separator in this text can differ between machines, for example "1,5" instead of
            // "1.5".
            return string.Format("AngleValue:{0}, TimeValue:{1}, CurrentValue:{2}, VoltageValue:{3}", AngleValue, TimeValue, CurrentValue, VoltageValue);
        }
    }
}
