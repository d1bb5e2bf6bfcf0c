namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// 回路素子のタイプを定義します。
    /// </summary>
    public enum CircuitElementType
    {
        /// <summary>
        /// 未選択です。
        /// </summary>
        NotSet,

        /// <summary>
        /// トランジスタです。
        /// </summary>
        Transistor,

        /// <summary>
        /// ダイオードです。
        /// </summary>
        Diode,
    }
}
