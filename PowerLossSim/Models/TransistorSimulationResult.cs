/*
 * Transistor result built on CircuitElementSimulationResult with the type fixed to Transistor,
 * adding nine decimal values that all start at zero and accept any value. Its two range checks
 * compare TjAveValue with limits that a CircuitEntity gives for this result's Number. That number
 * must match the transistor's number in the circuit for the comparison to mean anything.
 */
using System;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// トランジスタを演算した結果を表します。
    /// </summary>
    public class TransistorSimulationResult : CircuitElementSimulationResult
    {
        private decimal _pValue;
        private decimal _swValue;
        private decimal _dcValue;
        private decimal _swOnValue;
        private decimal _swOffValue;
        private decimal _tjCAveValue;
        private decimal _tjAveValue;
        private decimal _tjCMaxValue;
        private decimal _tjMaxValue;

        /// <summary>
        /// TransistorSimulationResult クラスのインスタンスを初期化します。
        /// </summary>
        public TransistorSimulationResult(int number, string name, SimulationResult owner)
            : base(CircuitElementType.Transistor, number, name, owner)
        {
            // The fields are already 0 by default, so these assignments change nothing in value;
            // they only set every result to an explicit zero.
            this.PValue = 0m;
            this.SwValue = 0m;
            this.DcValue = 0m;
            this.SwOnValue = 0m;
            this.SwOffValue = 0m;
            this.TjCAveValue = 0m;
            this.TjAveValue = 0m;
            this.TjCMaxValue = 0m;
            this.TjMaxValue = 0m;
        }

        /// <summary>
        /// Pin の値を取得または設定します。
        /// </summary>
        public decimal PValue
        {
            get { return _pValue; }
            set
            {
                if (value == _pValue)
                {
                    return;
                }

                _pValue = value;
            }
        }

        /// <summary>
        /// Pswin の値を取得または設定します。
        /// </summary>
        public decimal SwValue
        {
            get { return _swValue; }
            set
            {
                if (value == _swValue)
                {
                    return;
                }

                _swValue = value;
            }
        }

        /// <summary>
        /// Pdcin の値を取得または設定します。
        /// </summary>
        public decimal DcValue
        {
            get { return _dcValue; }
            set
            {
                if (value == _dcValue)
                {
                    return;
                }

                _dcValue = value;
            }
        }

        /// <summary>
        /// Pswon の値を取得または設定します。
        /// </summary>
        public decimal SwOnValue
        {
            get { return _swOnValue; }
            set
            {
                if (value == _swOnValue)
                {
                    return;
                }

                _swOnValue = value;
            }
        }

        /// <summary>
        /// Pswoff の値を取得または設定します。
        /// </summary>
        public decimal SwOffValue
        {
            get { return _swOffValue; }
            set
            {
                if (value == _swOffValue)
                {
                    return;
                }

                _swOffValue = value;
            }
        }

        /// <summary>
        /// TjcaveSC の値を取得または設定します。
        /// </summary>
        public decimal TjCAveValue
        {
            get { return _tjCAveValue; }
            set
            {
                if (value == _tjCAveValue)
                {
                    return;
                }

                _tjCAveValue = value;
            }
        }

        /// <summary>
        /// Tjave の値を取得または設定します。
        /// </summary>
        public decimal TjAveValue
        {
            get { return _tjAveValue; }
            set
            {
                if (value == _tjAveValue)
                {
                    return;
                }

                _tjAveValue = value;
            }
        }

        /// <summary>
        /// TjcmaxSC の値を取得または設定します。
        /// </summary>
        public decimal TjCMaxValue
        {
            get { return _tjCMaxValue; }
            set
            {
                if (value == _tjCMaxValue)
                {
                    return;
                }

                _tjCMaxValue = value;
            }
        }

        /// <summary>
        /// Tjmax の値を取得または設定します。
        /// </summary>
        public decimal TjMaxValue
        {
            get { return _tjMaxValue; }
            set
            {
                if (value == _tjMaxValue)
                {
                    return;
                }

                _tjMaxValue = value;
            }
        }

        /// <summary>
        /// Tjave の値が Tf の範囲の下限値から Tfmin までの間に収まっている場合、true を取得します。
        /// </summary>
        public bool IsTjAveValueInLowerRange(CircuitEntity circuit)
        {
            // The circuit is required because the range limit comes from it; a null circuit throws
            // rather than returning false.
            if (circuit == null)
            {
                throw new ArgumentNullException("circuit");
            }

            // Only the lower limit is compared, and the bound is inclusive. With a limit of 25, a
            // TjAveValue of 25 gives true, 24.9 gives false, and 300 also gives true.
            return circuit.GetTransistorTfValueLowerRange(this.Number) <= this.TjAveValue;
        }

        /// <summary>
        /// Tjave の値が Tfmax から Tf の範囲の上限値までの間に収まっている場合、true を取得します。
        /// </summary>
        public bool IsTjAveValueInUpperRange(CircuitEntity circuit)
        {
            // Same null rule as the lower-range check.
            if (circuit == null)
            {
                throw new ArgumentNullException("circuit");
            }

            // Inclusive upper bound only. With a limit of 150, a TjAveValue of 150 gives true,
            // 150.1 gives false, and a negative value gives true.
            return this.TjAveValue <= circuit.GetTransistorTfValueUpperRange(this.Number);
        }
    }
}
