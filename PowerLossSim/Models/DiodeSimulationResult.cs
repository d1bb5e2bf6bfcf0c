/*
 * Holds one diode's loss and junction-temperature figures from a simulation run and checks its
 * average junction temperature against per-diode bounds that the circuit supplies by diode number.
 * The values start at zero and are filled in through plain setters. The two range checks work as a
 * pair, as SimulationResult.IsInRange uses them.
 */
using System;
using System.ComponentModel;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
	/// <summary>
	/// ダイオードのシミュレーション結果を表すクラスです。
	/// </summary>
	public class DiodeSimulationResult : CircuitElementSimulationResult
	{
		/// <summary>
		/// 本クラスのオブジェクトを初期化します。
		/// </summary>
		/// <param name="number">番号。</param>
		/// <param name="name">名称。</param>
		/// <param name="owner">当インスタンスを格納するインスタンス。</param>
		public DiodeSimulationResult(int number, string name, SimulationResult owner)
			: base(CircuitElementType.Diode, number, name, owner)
		{
			// Each value starts at 0. The fields already hold 0, so these assignments hit the
			// equal-value early return.
			this.PValue = 0;
			this.SwValue = 0;
			this.DcValue = 0;
			this.TjCAveValue = 0;
			this.TjAveValue = 0;
			this.TjCMaxValue = 0;
			this.TjMaxValue = 0;
		}

		/// <summary>
		/// Pt_on。
		/// </summary>
		[DisplayName("Pt_on")]
		[Description("この素子の定常損失です。")]
		public decimal PValue
		{
			get { return _pValue; }
			set
			{
				// Decimal equality ignores scale, so assigning 1.00 over a stored 1.0 returns here
				// and the stored 1.0 is kept.
				if (value == _pValue) return;
				_pValue = value;
			}
		}
		private decimal _pValue;

		/// <summary>
		/// Et_rec+Et_on。
		/// </summary>
		[DisplayName("Et_rec+Et_on")]
		[Description("この素子のスイッチング損失です。")]
		public decimal SwValue
		{
			get { return _swValue; }
			set
			{
				if (value == _swValue) return;
				_swValue = value;
			}
		}
		private decimal _swValue;

		/// <summary>
		/// Pt_on + Et_rec + Et_on。
		/// </summary>
		[DisplayName("Pt_on + Et_rec + Et_on")]
		[Description("この素子の損失です。")]
		public decimal DcValue
		{
			// DcValue is stored on its own; nothing here derives it from PValue and SwValue, so
			// callers set it themselves.
			get { return _dcValue; }
			set
			{
				if (value == _dcValue) return;
				_dcValue = value;
			}
		}
		private decimal _dcValue;

		/// <summary>
		/// Tjc_ave。
		/// </summary>
		[DisplayName("Tjc_ave")]
		[Description("この素子の1周期間の接合部温度（ケース基準）値です。")]
		public decimal TjCAveValue
		{
			get { return _tjCAveValue; }
			set
			{
				if (value == _tjCAveValue) return;
				_tjCAveValue = value;
			}
		}
		private decimal _tjCAveValue;

		/// <summary>
		/// Tja_ave。
		/// </summary>
		[DisplayName("Tja_ave")]
		[Description("この素子の1周期間の接合部温度（周囲温度基準）値です。")]
		public decimal TjAveValue
		{
			get { return _tjAveValue; }
			set
			{
				if (value == _tjAveValue) return;
				_tjAveValue = value;
			}
		}
		private decimal _tjAveValue;

		/// <summary>
		/// Tjc_max。
		/// </summary>
		[DisplayName("Tjc_max")]
		[Description("この素子の接合部温度（ケース基準）値です。")]
		public decimal TjCMaxValue
		{
			get { return _tjCMaxValue; }
			set
			{
				if (value == _tjCMaxValue) return;
				_tjCMaxValue = value;
			}
		}
		private decimal _tjCMaxValue;

		/// <summary>
		/// Tja_max。
		/// </summary>
		[DisplayName("Tja_max")]
		[Description("この素子の接合部温度（周囲温度基準）値です。")]
		public decimal TjMaxValue
		{
			get { return _tjMaxValue; }
			set
			{
				if (value == _tjMaxValue) return;
				_tjMaxValue = value;
			}
		}
		private decimal _tjMaxValue;

		/// <summary>
		/// この素子のTja_ave値が、回路データで指定された出力安定領域の値（Tfvj）の下限範囲内かを判定します。
		/// </summary>
		/// <param name="circuit">シミュレーションに使用した回路モデル。</param>
		/// <returns>この素子のTja_ave値が、回路データで指定された出力安定領域の値（Tfvj）の下限範囲内ならばtrue、それ以外はfalse。</returns>
		public bool IsTjAveValueInLowerRange(CircuitEntity circuit)
		{
			// A null circuit throws ArgumentNullException before any bound is looked up.
			if (circuit == null) throw new ArgumentNullException("circuit");

			// The lower bound is inclusive: a TjAveValue exactly equal to the bound returned for
			// this Number passes.
			return circuit.GetDiodeTfValueLowerRange(this.Number) <= this.TjAveValue;
		}

		/// <summary>
		/// この素子のTja_ave値が、回路データで指定された出力安定領域の値（Tfvj）の上限範囲内かを判定します。
		/// </summary>
		/// <param name="circuit">シミュレーションに使用した回路モデル。</param>
		/// <returns>この素子のTja_ave値が、回路データで指定された出力安定領域の値（Tfvj）の上限範囲内ならばtrue、それ以外はfalse。</returns>
		public bool IsTjAveValueInUpperRange(CircuitEntity circuit)
		{
			if (circuit == null) throw new ArgumentNullException("circuit");

			// The upper bound is inclusive too. Checking both this and IsTjAveValueInLowerRange
			// gives a closed range; for example, bounds 25 and 125 accept 25 and 125 but reject
			// 125.1.
			return this.TjAveValue <= circuit.GetDiodeTfValueUpperRange(this.Number);
		}
	}
}
