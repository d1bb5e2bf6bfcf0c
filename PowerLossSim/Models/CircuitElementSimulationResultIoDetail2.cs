namespace Jp.Co.GalleRex.PowerLossSim.Models
{
	/// <summary>
	/// 回路素子シミュレーション結果の詳細（入出力）2を表すクラス。
	/// </summary>
	public class CircuitElementSimulationResultIoDetail2
	{
		/// <summary>
		/// Fcの値。
		/// </summary>
		private decimal _fcValue;

		/// <summary>
		/// インスタンスを初期化する。
		/// </summary>
		public CircuitElementSimulationResultIoDetail2()
		{
			// Routing through the property keeps a single write path; with the backing field
			// already zero the setter returns early.
			FcValue = 0m;
		}

		/// <summary>
		/// Fcの値を取得または設定する。
		/// </summary>
		public decimal FcValue
		{
			get { return _fcValue; }
			set
			{
				// Setting the same decimal again changes nothing; decimals with different scale
				// such as 1.0 and 1.00 compare equal here.
				if (value == _fcValue) return;

				_fcValue = value;
			}
		}

		/// <summary>
		/// 文字列表現を返す。
		/// </summary>
		/// <returns>表現。</returns>
		public override string ToString()
		{
			// Output is "FcValue:" followed by the decimal in the current culture, for example
			// "FcValue:10.5".
			return string.Format("FcValue:{0}", FcValue);
		}
	}
}
