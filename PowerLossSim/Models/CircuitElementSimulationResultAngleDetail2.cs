/*
 * Holds one temperature value and one power loss value for a per-angle cycle result. Both are
 * decimals that start at zero, and ToString formats them for display.
 */
namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 角度毎サイクル計算用の回路部シミュレーション結果詳細クラスです。
    /// </summary>
    public class CircuitElementSimulationResultAngleDetail2
    {
        #region private メンバ変数

        /// <summary>
        /// デバイス温度値を保持するメンバ変数です。
        /// </summary>
        private decimal _temperatureValue;

        /// <summary>
        /// 電力損失値を保持するメンバ変数です。
        /// </summary>
        private decimal _powerLossValue;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public CircuitElementSimulationResultAngleDetail2()
        {
            // デバイス温度値の初期化を行ないます。
            TemperatureValue = 0.0M;

            // 電力損失値の初期化を行ないます。
            PowerLossValue = 0.0M;
        }

        #endregion

        #region パブリック プロパティ

        /// <summary>
        /// 取得したデバイス温度値の取得、設定を行ないます。
        /// </summary>
        public decimal TemperatureValue
        {
            get { return _temperatureValue; }
            // A value equal to the stored one returns early and leaves the field as it is. No
            // event or other side effect follows in either branch, so the outcome matches a plain
            // assignment.
            set
            {
                // 取得したデバイス温度値とメンバ変数のデバイス温度値の差がない場合
                if (value == _temperatureValue)
                {
                    // 何もせず処理を抜ける
                    return;
                }

                // 取得したデバイス温度値をメンバ変数のデバイス温度値に設定
                _temperatureValue = value;
            }
        }

        /// <summary>
        /// 電力損失値の取得、設定を行ないます。
        /// </summary>
        public decimal PowerLossValue
        {
            get { return _powerLossValue; }
            // This setter returns early on equal values, like the temperature setter. Decimal
            // equality ignores scale, so setting 1.00M over a stored 1.0M counts as equal and the
            // stored scale "1.0" is kept.
            set
            {
                // 取得した電力損失値とメンバ変数の電力損失値の差がない場合
                if (value == _powerLossValue)
                {
                    // 何もせず処理を抜ける
                    return;
                }

                // 取得した電力損失値をメンバ変数の電力損失値に設定
                _powerLossValue = value;
            }
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// 見た目を文字列で表示します。
        /// </summary>
        /// <returns>見た目の文字列です。</returns>
        public override string ToString()
        {
            // Both values go through string.Format with the current culture, and decimal keeps its
            // scale, so a new instance prints "TemperatureValue:0.0, PowerLossValue:0.0".
            return string.Format("TemperatureValue:{0}, PowerLossValue:{1}"
                , TemperatureValue, PowerLossValue);
        }

        #endregion
    }
}
