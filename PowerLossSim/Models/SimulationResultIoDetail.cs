/*
 * Holds one decimal current value in amperes, starting at zero. Its setter skips writes of an
 * unchanged value, and ToString prints the value with the current culture.
 */
namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    public class SimulationResultIoDetail
    {
        #region [プロパティ]

        private decimal _ioValue;
        /// <summary>IO[A]</summary>
        public decimal IoValue
        {
            get
            {
                return _ioValue;
            }

            set
            {
                if (value == _ioValue)
                {
                    // 更新の必要なし
                    return;
                }

                _ioValue = value;
            }
        }

        #endregion

        #region [コンストラクタ]

        /// <summary>コンストラクタ</summary>
        public SimulationResultIoDetail()
        {
            // Zero equals the field default, so the setter returns early here and the field keeps
            // its default.
            IoValue = 0;
        }

        #endregion

        #region [Object メソッドの再定義]

        /// <summary>オブジェクトの文字列表現を返します。</summary>
        public override string ToString()
        {
            return string.Format("IoValue:{0}", IoValue);
        }

        #endregion
    }
}
