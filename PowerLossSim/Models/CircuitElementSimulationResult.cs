/*
 * Abstract base for one circuit element's result inside a SimulationResult, fixing its type,
 * 1-based number, name and owner at construction. The constructor creates four empty detail lists
 * and then assigns the identity through private setters, so their checks throw on bad arguments.
 * After construction the identity cannot change, and the lists are filled in place through the
 * IList properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 回路要素を演算した結果を表します。
    /// </summary>
    public abstract class CircuitElementSimulationResult
    {
        private CircuitElementType _type;
        private int _number;
        private string _name;
        private SimulationResult _owner;
        private List<CircuitElementSimulationResultAngleDetail> _angleDetails;
        private List<CircuitElementSimulationResultAngleDetail2> _angleDetails2;
        private List<CircuitElementSimulationResultIoDetail> _ioDetails;
        private List<CircuitElementSimulationResultIoDetail2> _ioDetails2;

        /// <summary>
        /// CircuitElementSimulationResult クラスのインスタンスを初期化します。
        /// </summary>
        public CircuitElementSimulationResult(CircuitElementType type, int number, string name, SimulationResult owner)
        {
            // 角度情報リスト
            _angleDetails = new List<CircuitElementSimulationResultAngleDetail>();
            // 角度情報リスト「V4.0追加」
            _angleDetails2 = new List<CircuitElementSimulationResultAngleDetail2>();
            // 入出力情報リスト
            _ioDetails = new List<CircuitElementSimulationResultIoDetail>();
            // 入出力情報リスト「V4.0追加」
            _ioDetails2 = new List<CircuitElementSimulationResultIoDetail2>();

            // Assigning through the properties rather than the fields applies their checks: an
            // undefined type throws first, then a number below 1, then a null name or owner.
            this.Type = type;
            this.Number = number;
            this.Name = name;
            this.Owner = owner;
        }

        /// <summary>
        /// Type の値を取得または設定します。
        /// </summary>
        public CircuitElementType Type
        {
            get { return _type; }
            private set
            {
                // Enum.IsDefined catches integers cast to CircuitElementType that match no named
                // member.
                if (!Enum.IsDefined(typeof(CircuitElementType), value))
                {
                    throw new InvalidEnumArgumentException("Type", (int)value, typeof(CircuitElementType));
                }
                if (value == _type)
                {
                    return;
                }

                _type = value;
            }
        }

        /// <summary>
        /// Number の値を取得または設定します。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">value に 1 より小さい値が設定されました。</exception>
        public int Number
        {
            get { return _number; }
            private set
            {
                // Numbering starts at 1, so 0 or any negative value throws and the object is never
                // built.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("Number", value, "1 より小さい値です。");
                }
                if (value == _number)
                {
                    return;
                }

                _number = value;
            }
        }

        public string Name
        {
            get { return _name; }
            private set
            {
                // Only null is rejected; an empty or whitespace name is accepted.
                if (value == null)
                {
                    throw new ArgumentNullException("Name");
                }
                if (value == _name)
                {
                    return;
                }

                _name = value;
            }
        }

        /// <summary>
        /// Owner の値を取得または設定します。
        /// </summary>
        /// <exception cref="ArgumentNullException">value の値が null です。</exception>
        public SimulationResult Owner
        {
            get { return _owner; }
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Owner");
                }
                // The owner is compared by reference, not by any Equals override.
                if (object.ReferenceEquals(value, _owner))
                {
                    return;
                }

                _owner = value;
            }
        }

        /// <summary>
        /// 角度詳細情報リスト の値を取得または設定します。
        /// </summary>
        public IList<CircuitElementSimulationResultAngleDetail> AngleDetails
        {
            // Returns the list created in the constructor itself, not a copy, so callers add to or
            // clear it directly; there is no setter despite the summary.
            get { return _angleDetails; }
        }

        /// <summary>
        /// 角度詳細情報リスト の値を取得または設定します。
        /// </summary>
        public IList<CircuitElementSimulationResultAngleDetail2> AngleDetails2
        {
            get { return _angleDetails2; }
        }

        /// <summary>
        /// 入出力詳細情報リスト の値を取得または設定します。
        /// </summary>
        public IList<CircuitElementSimulationResultIoDetail> IoDetails
        {
            get { return _ioDetails; }
        }

        /// <summary>
        /// 入出力詳細情報リスト の値を取得または設定します。
        /// </summary>
        public IList<CircuitElementSimulationResultIoDetail2> IoDetails2
        {
            get { return _ioDetails2; }
        }
    }
}
