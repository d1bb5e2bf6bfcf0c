namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// モジュール区分を定義します。
    /// </summary>
    public enum ModuleSegment
    {
        /// <summary>
        /// 未選択です。
        /// </summary>
        NotSet,

        /// <summary>
        /// 1in1モジュールです。
        /// </summary>
        OneInOne = 10,

        /// <summary>
        /// 2in1モジュールです。
        /// </summary>
        TwoInOne = 20,

        /// <summary>
        /// 2-in-1モジュール CUモジュールです。( 内部配線構造が関係する計算に使用します。LoopInductanceV2 以降では未使用です。 )
        /// </summary>
        TwoInOneCCommon = 21,

        /// <summary>
        /// 2-in-1モジュール CLモジュールです。( 内部配線構造が関係する計算に使用します。LoopInductanceV2 以降では未使用です。 )
        /// </summary>
        TwoInOneECommon = 22,

        /// <summary>
        /// 3レベル P側モジュールです。
        /// </summary>
        ChopperP = 30,

        /// <summary>
        /// 3レベル N側モジュールです。
        /// </summary>
        ChopperN = 31,
    }
}
