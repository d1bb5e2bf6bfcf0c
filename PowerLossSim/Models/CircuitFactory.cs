/*
 * Builds the circuit object for a chosen CircuitType, with one concrete class for each three-level
 * topology: NPC Type1, NPC Type2 and ANPC. The unselected value gives null, and any other value
 * throws.
 */
using System.ComponentModel;

using Jp.Co.GalleRex.PowerLossSim.Models;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// CircuitEntity の新しいインスタンスを生成するためのファクトリ クラスです。
    /// </summary>
    public static class CircuitFactory
    {
        #region パブリック メソッド

        /// <summary>
        /// 引数で指定された回路のタイプの回路のインスタンスを生成します。
        /// </summary>
        /// <param name="type">回路のタイプです( CircuitType )。</param>
        /// <returns>引数で指定された回路のタイプの回路のインスタンスです。</returns>
        public static CircuitEntity Create(CircuitType type)
        {
            // 回路のタイプ
            switch (type)
            {
                // 未選択
                case CircuitType.NotSet:
                    // NotSet yields null, so callers must check the result before using it.
                    return null;

                // 3レベル回路( NPC Type1 )
                case CircuitType.ThreePhaseNpcType1:
                    return new ThreePhaseNpcType1CircuitEntity();

                // 3レベル回路( NPC Type2 )
                case CircuitType.ThreePhaseNpcType2:
                    return new ThreePhaseNpcType2CircuitEntity();

                // 3レベル回路( ANPC )
                case CircuitType.ThreePhaseAnpc:
                    return new ThreePhaseAnpcCircuitEntity();

                // 上記に存在しない引数で指定された回路のタイプ
                default:
                    // Only an undefined integer cast to CircuitType lands here. The exception
                    // reports the parameter name, the raw value and the enum type.
                    throw new InvalidEnumArgumentException("type", (int)type, typeof(CircuitType));
            }
        }

        #endregion
    }
}
