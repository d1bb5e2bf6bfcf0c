/*
 * Holds the current and power loss computed for one electrical angle of a circuit element, both
 * starting at zero, with a ToString that prints the two values for inspection.
 */
namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 回路素子の解析結果の各電気角ごとの詳細情報を表します。
    /// </summary>
    public class CircuitElementSimulationResultAngleDetail
    {
        decimal _currentValue;
        decimal _powerLossValue;

        /// <summary>
        /// <see cref="CircuitElementSimulationResultAngleDetail"/>クラスの新しいインスタンスを初期化します。
        /// </summary>
        public CircuitElementSimulationResultAngleDetail()
        {
            // Zero is also the default of decimal, so these assignments hit the equality check in
            // the setters and leave the fields as they are.
            CurrentValue = 0;
            PowerLossValue = 0;
        }

        #region プロパティ
        /// <summary>
        /// 損失の電流値 (A) を取得または設定します。
        /// </summary>
        public decimal CurrentValue
        {
            get { return _currentValue; }
            set
            {
                // Skipping an equal value ends in the same stored value as a plain assignment
                // would.
                if (value == _currentValue)
                {
                    return;
                }

                _currentValue = value;
            }
        }
        /// <summary>
        /// 損失 (W) を取得または設定します。
        /// </summary>
        public decimal PowerLossValue
        {
            get { return _powerLossValue; }
            set
            {
                if (value == _powerLossValue)
                {
                    return;
                }

                _powerLossValue = value;
            }
        }
        #endregion

        /// <summary>
        /// このインスタンスの文字列表現を返します。
        /// </summary>
        /// <returns>このインスタンスの文字列表現。</returns>
        public override string ToString()
        {
            // A new instance prints as CurrentValue:0, PowerLossValue:0; the decimals are
            // formatted with the current culture.
            return string.Format("CurrentValue:{0}, PowerLossValue:{1}", CurrentValue, PowerLossValue);
        }
    }
}
