namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// グラフの軸の項目を定義します。
    /// </summary>
    public enum GraphAxisItem
    {
        /// <summary>
        /// 未選択です。
        /// </summary>
        NotSet,

        /// <summary>
        /// 角度で選択を行います。
        /// </summary>
        Angle,

        /// <summary>
        /// 時間で選択を行います。
        /// </summary>
        Time,

        /// <summary>
        /// 出力電流実効値で選択を行います。
        /// </summary>
        Io,

        /// <summary>
        /// 出力周波数で選択を行います。
        /// </summary>
        Fc,

        /// <summary>
        /// 電流で選択を行います。
        /// </summary>
        Current,

        /// <summary>
        /// 電圧で選択を行います。
        /// </summary>
        Voltage,

        /// <summary>
        /// 電力損失で選択を行います。
        /// </summary>
        PowerLoss,

        /// <summary>
        /// 温度依存の電力損失で選択を行います。
        /// </summary>
        PowerLossTemperature,

        /// <summary>
        /// 温度で選択を行います。
        /// </summary>
        Temperature,

        /// <summary>
        /// Rg での電力損失で選択を行います。
        /// </summary>
        PowerLossRg,

        /// <summary>
        /// Rg 依存での温度で選択を行います。
        /// </summary>
        TemperatureRg,

        /// <summary>
        /// Rg 依存での温度上昇で選択を行います。
        /// </summary>
        TemperatureRiseRg,

        /// <summary>
        /// Tcmaxで選択を行います。
        /// </summary>
        TcMax,
    }
}
