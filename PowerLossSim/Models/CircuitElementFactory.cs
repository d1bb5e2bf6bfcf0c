/*
 * Maps a CircuitElementType value to a new transistor or diode element built from the given
 * number, name and owning circuit. The unselected value returns null instead of an object, so
 * callers must check the result. Any value outside the declared members throws.
 */
using System.ComponentModel;

using Jp.Co.GalleRex.PowerLossSim.Models;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// CircuitElementEntity の新しいインスタンスを生成するためのファクトリ クラスです。
    /// </summary>
    public static class CircuitElementFactory
    {
        #region パブリック メソッド

        /// <summary>
        /// 引数で指定された回路部のタイプの回路部のインスタンスを生成します。
        /// </summary>
        /// <param name="type">回路部素子のタイプです( CircuitElementType )。</param>
        /// <param name="number">回路部の番号です。</param>
        /// <param name="name">回路部の名前です。</param>
        /// <param name="owningCircuit">部品が組み込まれている回路です。</param>
        /// <returns>引数で指定された回路部のタイプの回路素子のインスタンスです。</returns>
        public static CircuitElementEntity Create(CircuitElementType type, int number, string name, CircuitEntity owningCircuit)
        {
            // 回路部素子のタイプ
            switch (type)
            {
                // 未選択
                case CircuitElementType.NotSet:
                    // NotSet means nothing is selected, so no element is built and null is
                    // returned rather than an exception.
                    return null;

                // トランジスタ
                case CircuitElementType.Transistor:
                    return new TransistorEntity(number, name, owningCircuit);

                // ダイオード
                case CircuitElementType.Diode:
                    return new DiodeEntity(number, name, owningCircuit);

                // 上記に存在しない回路部素子
                default:
                    // Only an integer cast to the enum that matches no member reaches this line,
                    // e.g. (CircuitElementType)5. The exception carries the parameter name, the
                    // raw number and the enum type.
                    throw new InvalidEnumArgumentException("type", (int)type, typeof(CircuitElementType));
            }
        }

        #endregion
    }
}
