/*
 * Holds the gate resistance settings Rg(on) and Rg(off), in ohms, for one numbered switch of a
 * ConditionEntity. Owner, number and name are fixed and validated at construction; the two
 * resistances start at zero and can be set freely. The four range methods compare a resistance
 * with a bound that the given circuit supplies for this switch number.
 */
using System;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    public class TransistorCondition
    {
        #region [プロパティ]

        /// <summary>参照元エンティティ</summary>
        public ConditionEntity Owner
        {
            get
            {
                return _owner;
            }

            // Private and called only from the constructor, so a non-null owner holds for the
            // object's whole life.
            private set
            {
                if (value == null) throw new ArgumentNullException("Owner");
                if (value == _owner) return;

                _owner = value;
            }
        }
        private ConditionEntity _owner;

        /// <summary>SW番号</summary>
        public int Number
        {
            get
            {
                return _number;
            }

            // Number is 1-based; 0 or a negative value throws ArgumentOutOfRangeException carrying
            // the rejected value.
            private set
            {
                if (value < 1) throw new ArgumentOutOfRangeException("Number", value, "1 より小さい値です。");
                if (value == _number) return;

                _number = value;
            }
        }
        private int _number;

        /// <summary>SW名</summary>
        public string Name
        {
            get
            {
                return _name;
            }

            private set
            {
                if (value == null) throw new ArgumentNullException("Name");
                if (value == _name) return;

                _name = value;
            }
        }
        private string _name;

        /// <summary>Rg(on)[Ω]</summary>
        public decimal RgOnValue
        {
            get
            {
                return _rgOnValue;
            }

            set
            {
                if (value == _rgOnValue) return;

                _rgOnValue = value;
            }
        }
        private decimal _rgOnValue;

        /// <summary>Rg(off)[Ω]</summary>
        public decimal RgOffValue
        {
            get
            {
                return _rgOffValue;
            }

            set
            {
                if (value == _rgOffValue) return;

                _rgOffValue = value;
            }
        }
        private decimal _rgOffValue;

        #endregion

        #region [コンストラクタ]

        /// <summary>コンストラクタ</summary>
        public TransistorCondition(ConditionEntity owner, int number, string name)
        {
            // The checks run in this order, so a null owner is reported before a bad number or
            // name.
            Owner = owner;
            Number = number;
            Name = name;

            // Zero is the field default, so both setters return at their equality checks.
            RgOnValue = 0;
            RgOffValue = 0;
        }

        #endregion

        #region [メソッド]
        /// <summary>
        /// The lower bound is inclusive: with a bound of 2.0, an RgOnValue of 2.0 gives true and
        /// 1.9 gives false. The bound is fetched from the circuit by this switch's Number on every
        /// call.
        /// </summary>
        public bool IsRgOnValueInLowerRange(CircuitEntity circuit)
        {
            if (circuit == null) throw new ArgumentNullException("circuit");

            var range = circuit.GetTransistorRgOnValueLowerRange(Number);
            return range <= RgOnValue;
        }

        /// <summary>
        /// The upper bound is also inclusive, so a value passes both checks exactly when lower ≤
        /// value ≤ upper.
        /// </summary>
        public bool IsRgOnValueInUpperRange(CircuitEntity circuit)
        {
            if (circuit == null) throw new ArgumentNullException("circuit");

            var range = circuit.GetTransistorRgOnValueUpperRange(Number);
            return RgOnValue <= range;
        }

        /// <summary>
        /// Same inclusive pattern as the Rg(on) checks, using the circuit's Rg(off) bounds.
        /// </summary>
        public bool IsRgOffValueInLowerRange(CircuitEntity circuit)
        {
            if (circuit == null) throw new ArgumentNullException("circuit");

            var range = circuit.GetTransistorRgOffValueLowerRange(Number);
            return range <= RgOffValue;
        }

        public bool IsRgOffValueInUpperRange(CircuitEntity circuit)
        {
            if (circuit == null) throw new ArgumentNullException("circuit");

            var range = circuit.GetTransistorRgOffValueUpperRange(Number);
            return RgOffValue <= range;
        }

        #endregion
    }
}
