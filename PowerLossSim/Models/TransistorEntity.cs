namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// トランジスタエンティティを表すクラス。
    /// </summary>
    public class TransistorEntity : CircuitElementEntity
    {
        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        /// <param name="number">番号。1 より小さい場合は例外。</param>
        /// <param name="name">名称。null の場合は例外。</param>
        /// <param name="owningCircuit">所有回路。</param>
        public TransistorEntity(int number, string name, CircuitEntity owningCircuit)
            : base(CircuitElementType.Transistor, number, name, owningCircuit)
        {
        }
    }
}
