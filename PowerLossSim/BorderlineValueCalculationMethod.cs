namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// 境界値算出手法を定義します。
    /// </summary>
    public enum BorderlineValueCalculationMethod
    {
        /// <summary>
        /// 傾きの 90% で判断する境界値を使用します。
        /// </summary>
        By90PercentSlope,

        /// <summary>
        /// 傾きが 0 mJ/C になるときの点の値を境界値とする。
        /// </summary>
        By0mJSlope,

        /// <summary>
        /// 電力損失の終端との傾きで判断する境界値を使用します。
        /// </summary>
        ByTerminalSlope,
    }
}
