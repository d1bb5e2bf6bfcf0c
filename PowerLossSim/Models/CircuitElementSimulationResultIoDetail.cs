/*
 * Holds four decimal results for one element: power loss in watts, and temperature, temperature
 * rise and Tcmax in °C. All four start at zero. Each setter compares before assigning, so writing
 * the same value does nothing, and a change has no other side effect. ToString lists all four by
 * name.
 */
namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    public class CircuitElementSimulationResultIoDetail
    {
        #region [プロパティ]

        /// <summary>
        /// Backing field; only the PowerLossRgValue setter writes it.
        /// </summary>
        private decimal _powerLossRgValue;
        /// <summary>素子ごとの電力損失量[W]</summary>
        public decimal PowerLossRgValue
        {
            get
            {
                return _powerLossRgValue;
            }

            set
            {
                // No event is raised either way, so this check only skips a redundant store.
                if (value == _powerLossRgValue)
                {
                    // 更新の必要なし
                    return;
                }

                _powerLossRgValue = value;
            }
        }

        private decimal _temperatureRgValue;
        /// <summary>素子ごとの温度[°C]</summary>
        public decimal TemperatureRgValue
        {
            get
            {
                return _temperatureRgValue;
            }

            set
            {
                if (value == _temperatureRgValue)
                {
                    // 更新の必要なし
                    return;
                }

                _temperatureRgValue = value;
            }
        }

        private decimal _temperatureRiseRgValue;
        /// <summary>素子ごとの温度上昇量[°C]</summary>
        public decimal TemperatureRiseRgValue
        {
            get
            {
                return _temperatureRiseRgValue;
            }

            set
            {
                if (value == _temperatureRiseRgValue)
                {
                    // 更新の必要なし
                    return;
                }

                _temperatureRiseRgValue = value;
            }
        }

        private decimal _tcMaxValue;

        /// <summary>Tcmax[°C]</summary>
        public decimal TcMaxValue
        {
            get
            {
                return _tcMaxValue;
            }

            set
            {
                if (value == _tcMaxValue)
                {
                    // 更新の必要なし
                    return;
                }

                _tcMaxValue = value;
            }
        }

        #endregion

        #region [コンストラクタ]

        /// <summary>コンストラクタ</summary>
        public CircuitElementSimulationResultIoDetail()
        {
            // These values equal the fields' defaults, so each setter returns at its equality
            // check; the assignments only make the starting state explicit.
            PowerLossRgValue = 0;
            TemperatureRgValue = 0;
            TemperatureRiseRgValue = 0;
            TcMaxValue = 0;
        }

        #endregion

        #region [Object メソッドの再定義]

        /// <summary>オブジェクトの文字列表現を返します。</summary>
        public override string ToString()
        {
            // string.Format without a provider formats the decimals with the current culture,
            // giving "0.5" or "0,5" depending on it, unlike ConvertUtility's fixed en-US output.
            return string.Format("PowerLossRgValue:{0}, TemperatureRgValue:{1}, TemperatureRiseRgValue:{2}, TcMaxValue:{3}", PowerLossRgValue, TemperatureRgValue, TemperatureRiseRgValue, TcMaxValue);
        }

        #endregion
    }
}
