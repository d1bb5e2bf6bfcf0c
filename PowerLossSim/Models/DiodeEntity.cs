/*
 * A circuit element fixed to the Diode type; the number, name and owning circuit go unchanged to
 * the base constructor.
 */
namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    public class DiodeEntity : CircuitElementEntity
    {
        #region [コンストラクタ]

        /// <summary>初期化せずにダイオード エンティティ クラスの新しいインスタンスを初期化します。</summary>
        public DiodeEntity(int number, string name, CircuitEntity owningCircuit)
            : base(CircuitElementType.Diode, number, name, owningCircuit)
        {
        }

        #endregion
    }
}
