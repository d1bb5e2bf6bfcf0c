namespace Jp.Co.GalleRex.PowerLossSim
{
    /// <summary>
    /// グラフのタイプを定義します。
    /// </summary>
    public enum GraphType
    {
        /// <summary>
        /// 未選択です。
        /// </summary>
        NotSet,

        /// <summary>
        /// 負荷条件：力率一定でのIoの依存性の場合の角度減少時の V/I 特性グラフです。
        /// </summary>
        AngleAndVoltageWithCurrent,

        /// <summary>
        /// 負荷条件：力率一定でのIoの依存性の場合の 1 周期の V/I/Pw 特性グラフです。
        /// </summary>
        TimeAndPowerLossWithCurrent,

        /// <summary>
        /// 負荷条件：IoでのRg毎の電力損失の V/I 特性グラフです。
        /// </summary>
        IoAndPowerLossRg,

        /// <summary>
        /// 負荷条件：力率一定でのIoと出力周波数との関係を示したグラフです。
        /// </summary>
        FcAndIo,

        /// <summary>
        /// 負荷条件：IoでのRg毎の温度の V/I 特性グラフです。
        /// </summary>
        IoAndTemperatureRg,

        /// <summary>
        /// 負荷条件：力率一定でのIoの依存性の場合の 1 周期の V/I/Tc 特性グラフです。
        /// </summary>
        TimeAndTemperatureWithCurrent,

        /// <summary>
        /// 負荷条件：IoでのRg毎の温度上昇の V/I 特性グラフです。
        /// </summary>
        IoAndTemperatureRiseRg,

        /// <summary>
        /// 負荷条件：力率一定でのIoの依存性の場合の 1 周期の V/I/Pwt 特性グラフです。
        /// </summary>
        TimeAndPowerLossTemperatureWithCurrent,

        /// <summary>
        /// 負荷条件：力率一定でのIoの依存性の場合の角度減少時の V/I/Pwt 特性グラフです。
        /// </summary>
        AngleAndPowerLossTemperatureWithCurrent,

        /// <summary>
        /// 負荷条件：IoでのRg毎のTcmaxの V/TcMax 特性グラフです。
        /// </summary>
        IoAndTcMax,
    }
}
