namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// 回路のタイプを定義します。
    /// </summary>
    public enum CircuitType
    {
        /// <summary>
        /// 未選択です。
        /// </summary>
        NotSet,

        /// <summary>
        /// 3レベル回路( NPC Type1 )です。
        /// </summary>
        ThreePhaseNpcType1,

        /// <summary>
        /// 3レベル回路( NPC Type2 )です。
        /// </summary>
        ThreePhaseNpcType2,

        /// <summary>
        /// 3レベル回路( ANPC )です。
        /// </summary>
        ThreePhaseAnpc,
    }
}
