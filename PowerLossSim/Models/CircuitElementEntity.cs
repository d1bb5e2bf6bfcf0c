/*
 * Holds one circuit element's identity: its kind, its number, its name, the circuit that owns it
 * and the module currently assigned to it. Kind, number, name and owner are fixed at construction
 * and pass through private setters that validate them, so a bad value throws from the constructor.
 * The module starts out null and is the only value outside code can change.
 * ThreePhaseNpcType2CircuitEntity's slot setters assign it when a module is placed in a slot.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 回路素子エンティティを表すクラス。
    /// </summary>
    public abstract class CircuitElementEntity
    {
        /// <summary>
        /// 種別。
        /// </summary>
        private CircuitElementType _type;

        /// <summary>
        /// 番号。
        /// </summary>
        private int _number;

        /// <summary>
        /// 名称。
        /// </summary>
        private string _name;

        /// <summary>
        /// 所有回路。
        /// </summary>
        private CircuitEntity _owningCircuit;

        /// <summary>
        /// モジュール。
        /// </summary>
        private ModuleEntity _module;

        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        /// <param name="type">種別。</param>
        /// <param name="number">番号。1 より小さい場合は例外。</param>
        /// <param name="name">名称。null の場合は例外。</param>
        /// <param name="owningCircuit">所有回路。</param>
        public CircuitElementEntity(CircuitElementType type, int number, string name, CircuitEntity owningCircuit)
        {
            // Each assignment runs through its validating setter. The first invalid argument
            // throws, so no half-built instance is returned.
            Type = type;
            Number = number;
            Name = name;
            OwningCircuit = owningCircuit;
            // The element starts with no module and keeps none until a circuit places one in a
            // slot.
            Module = null;
        }

        /// <summary>
        /// 種別を取得する。
        /// </summary>
        /// <exception cref="InvalidEnumArgumentException">
        /// 不正な列挙体の値が設定されようとした場合にスローされる。
        /// </exception>
        public CircuitElementType Type
        {
            get { return _type; }
            private set
            {
                // Rejects an integer cast to the enum that matches no declared member, so a bad
                // kind fails here instead of in later type-based code.
                if (!Enum.IsDefined(typeof(CircuitElementType), value))
                {
                    throw new InvalidEnumArgumentException("Type", (int)value, typeof(CircuitElementType));
                }
                if (value == _type) return;
                
                _type = value;
            }
        }

        /// <summary>
        /// 番号を取得する。
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// 1 より小さい値が設定される場合にスローされる。
        /// </exception>
        public int Number
        {
            get { return _number; }
            private set
            {
                // Numbers start at 1, and 0 or any negative value throws. Numbers are counted per
                // kind, so a transistor and a diode can both be 1.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("Number", value, "1 より小さい値です。");
                }
                if (value == _number) return;

                _number = value;
            }
        }

        /// <summary>
        /// 名称を取得する。
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// null が設定される場合にスローされる。
        /// </exception>
        public string Name
        {
            get { return _name; }
            private set
            {
                // Only null is rejected; an empty string is accepted as a name.
                if (value == null)
                {
                    throw new ArgumentNullException("Name");
                }
                if (value == _name) return;

                _name = value;
            }
        }

        /// <summary>
        /// 所有回路を取得する。
        /// </summary>
        public CircuitEntity OwningCircuit
        {
            get { return _owningCircuit; }
            private set
            {
                // There is no null check, so an element may have no owning circuit.
                if (value == _owningCircuit) return;

                _owningCircuit = value;
            }
        }

        /// <summary>
        /// モジュールを取得または設定する。
        /// </summary>
        public ModuleEntity Module
        {
            get { return _module; }
            // This is the only public setter and it does no validation. Null clears the element's
            // module, which the range methods in CircuitEntity then read as "no limit".
            set
            {
                if (value == _module) return;

                _module = value;
            }
        }
    }
}
