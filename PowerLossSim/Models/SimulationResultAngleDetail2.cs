/*
 * Holds one angle and time pair for a temperature-transition result. Both values start at 0 and
 * accept any decimal, including negatives, with no link between them.
 */
namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 温度推移における角度と時間の実行結果を表します。
    /// </summary>
    public class SimulationResultAngleDetail2
    {
        private decimal _angleValue;
        private decimal _timeValue;

        /// <summary>
        /// SimulationResultAngleDetail2 クラスのインスタンスを初期化します。
        /// </summary>
        public SimulationResultAngleDetail2()
        {
            this.AngleValue = 0m;
            this.TimeValue = 0m;
        }

        /// <summary>
        /// 角度 の値を取得または設定します。
        /// </summary>
        public decimal AngleValue
        {
            get { return _angleValue; }
            set
            {
                if (value == _angleValue)
                {
                    return;
                }

                _angleValue = value;
            }
        }

        /// <summary>
        /// 時間 の値を取得または設定します。
        /// </summary>
        public decimal TimeValue
        {
            get { return _timeValue; }
            set
            {
                if (value == _timeValue)
                {
                    return;
                }

                _timeValue = value;
            }
        }

        public override string ToString()
        {
            // A new instance formats as AngleValue:0, TimeValue:0.
            return string.Format("AngleValue:{0}, TimeValue:{1}", this.AngleValue, this.TimeValue);
        }
    }
}
