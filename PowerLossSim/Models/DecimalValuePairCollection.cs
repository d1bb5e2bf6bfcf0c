/*
 * Keeps an ordered list of (Value1, Value2) pairs as a piecewise-linear table and reads it in both
 * directions. CalculateValue2 maps Value1 to Value2, and CalculateValue1 maps Value2 back to
 * Value1. Each finds the neighbouring pair that brackets the input and interpolates, or
 * extrapolates from the end segment, which assumes the pairs are sorted ascending by the searched
 * value and that at least two exist. The strategy chosen at construction decides how a lower
 * boundary is filled in. CorrectMinValues and TryCorrectMinValues first trim leading pairs below
 * the minimum, then insert one pair at the minimum through that strategy; the Try form returns
 * false instead of throwing when too few pairs remain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
	/// <summary>
	/// "10進数値のペア"のコレクション クラスです。
	/// </summary>
	public class DecimalValuePairCollection : List<DecimalValuePair>
	{
		/// <summary>
		/// 本クラスのオブジェクトを初期化します。
		/// </summary>
		/// <param name="borderlineValueCalculationMethod">最小値に対する不足分の補間方法。</param>
		public DecimalValuePairCollection(BorderlineValueCalculationMethod borderlineValueCalculationMethod)
		{
			// Goes through the private setter, so an undefined enum value throws
			// InvalidEnumArgumentException here, and the fill-in delegate is chosen once for the
			// object's lifetime.
			BorderlineValueCalculationMethod = borderlineValueCalculationMethod;
		}

		/// <summary>
		/// 最小値に対する不足分の補間方法を取得します。
		/// </summary>
		public BorderlineValueCalculationMethod BorderlineValueCalculationMethod
		{
			get { return _borderlineValueCalculationMethod; }
			private set
			{
				if (!Enum.IsDefined(typeof(BorderlineValueCalculationMethod), value))
					throw new InvalidEnumArgumentException("BorderlineValueCalculationMethod", (int)value, typeof(BorderlineValueCalculationMethod));

				_borderlineValueCalculationMethod = value;
				// Binds the min-value strategy. A defined value not listed below leaves
				// _addMinValueAction null, which makes AddMinValue do nothing and TryAddMinValue
				// report true.
				switch (value)
				{
					case BorderlineValueCalculationMethod.By90PercentSlope:
						_addMinValueAction = AddMinValueBy90PercentSlope;
						break;
					case BorderlineValueCalculationMethod.By0mJSlope:
						_addMinValueAction = AddMinValueBy0mJSlope;
						break;
					case BorderlineValueCalculationMethod.ByTerminalSlope:
						_addMinValueAction = AddMinValueByTerminalSlope;
						break;
				}
			}
		}
		private BorderlineValueCalculationMethod _borderlineValueCalculationMethod;
		/// <summary>
		/// Takes the minimum Value1 and a throw-on-error flag. It returns false when too few pairs
		/// exist and the flag is off.
		/// </summary>
		private Func<decimal, bool, bool> _addMinValueAction;

		/// <summary>
		/// 指定された値に基づき、元となる値を計算します。
		/// </summary>
		/// <param name="value2">2番目の値。</param>
		/// <returns>元となる値。</returns>
		public decimal CalculateValue1(decimal value2)
		{
			DecimalValuePair previous = null;
			DecimalValuePair current = null;
			var i = 0;
			// Walks adjacent pairs. An exact hit on either pair returns its Value1. Otherwise the
			// loop stops at the first pair whose Value2 exceeds the input, or runs out with the
			// last two pairs selected, so the input is extrapolated from the end segment.
			for (i = 0; i < this.Count - 1; i++)
			{
				previous = this[i];
				current = this[i + 1];

				//入力値と等しいものがあれば、それを返す。
				if (current.Value2 == value2)
					return current.Value1;
				if (previous.Value2 == value2)
					return previous.Value1;

				//何番目の要素と何番目の要素の間にあるかを見つける。
				if (value2 < current.Value2)
					break;
			}

			//線形計算をする。
			var a = (previous.Value2 - current.Value2) / (previous.Value1 - current.Value1);
			// A flat segment has no unique inverse, so the later pair's Value1 is returned instead
			// of dividing by zero.
			if (a == 0) return current.Value1;
			var b = previous.Value2 - a * previous.Value1;
			var ret = (value2 - b) / a;
			return ret;
		}

		/// <summary>
		/// 指定された値に基づき、結果となる値を計算します。
		/// </summary>
		/// <param name="value1">1番目の値。</param>
		/// <returns>結果となる値。</returns>
		public decimal CalculateValue2(decimal value1)
		{
			// Negative inputs return 0 before any pair is read.
			if (value1 < 0) return 0;

			DecimalValuePair previous = null;
			DecimalValuePair current = null;
			var i = 0;
			// Same scan as CalculateValue1 but on Value1. An input past the last pair falls
			// through with the end segment selected.
			for (i = 0; i < this.Count - 1; i++)
			{
				previous = this[i];
				current = this[i + 1];

				//入力値と等しいものがあれば、それを返す。
				if (current.Value1 == value1)
					return current.Value2;
				if (previous.Value1 == value1)
					return previous.Value2;

				//何番目の要素と何番目の要素の間にあるかを見つける。
				if (value1 < current.Value1)
					break;
			}

			//線形計算をする。
			var a = (previous.Value2 - current.Value2) / (previous.Value1 - current.Value1);
			var b = previous.Value2 - a * previous.Value1;
			// For example, with pairs (0,0) and (10,20), value1 4 gives 8, and value1 15, beyond
			// the table, extrapolates to 30.
			var ret = a * value1 + b;
			return ret;
		}

		/// <summary>
		/// 本コレクションを、最小値境界を基に修正します。
		/// </summary>
		/// <param name="minValue1">最小値。</param>
		public void CorrectMinValues(decimal minValue1)
		{
			// Trimming comes first so that the first remaining pair is at or above the minimum.
			// The strategy then inserts the boundary before that pair, or nothing if the pair
			// already sits exactly at the minimum.
			RemoveOverMinRangeValues(minValue1);
			AddMinValue(minValue1);
		}

		/// <summary>
		/// 本コレクションを、最小値境界を基に修正します。
		/// </summary>
		/// <param name="minValue1">最小値。</param>
		public bool TryCorrectMinValues(decimal minValue1)
		{
			RemoveOverMinRangeValues(minValue1);
			return TryAddMinValue(minValue1);
		}

		/// <summary>
		/// 本コレクションから、最小値境界を超えた範囲の値を取り除きます。
		/// </summary>
		/// <param name="minValue1">最小値。</param>
		public void RemoveOverMinRangeValues(decimal minValue1)
		{
			// Drops pairs from the front while their Value1 is below the minimum and stops at the
			// first that is not, so it relies on ascending Value1. For example, Value1s 1, 3, 5
			// with minimum 2 leave 3 and 5. The list may end up empty.
			while (0 < Count)
			{
				if (minValue1 <= this[0].Value1)
					break;
				RemoveAt(0);
			}
		}

		/// <summary>
		/// 本コレクションから、最大値境界を超えた範囲の値を取り除きます。
		/// </summary>
		/// <param name="maxValue1">最大値。</param>
		public void RemoveOverMaxRangeValues(decimal maxValue1)
		{
			// Mirrors the minimum trim from the back: pairs with Value1 above the maximum are
			// removed until the last one is within it.
			while (0 < Count)
			{
				if (this[Count - 1].Value1 <= maxValue1)
					break;
				RemoveAt(Count - 1);
			}
		}

		/// <summary>
		/// 本コレクションに、最小値を追加します。
		/// </summary>
		/// <param name="minValue1">最小値。</param>
		public void AddMinValue(decimal minValue1)
		{
			if (_addMinValueAction != null)
			{
				_addMinValueAction(minValue1, true);
			}
		}

		/// <summary>
		/// 本コレクションに、最小値を追加します。
		/// </summary>
		/// <param name="minValue1">最小値。</param>
		/// <returns>計算できればtrue、それ以外はfalse。</returns>
		public bool TryAddMinValue(decimal minValue1)
		{
			// With no strategy bound, the call counts as success.
			return _addMinValueAction == null || _addMinValueAction(minValue1, false);
		}

		private bool AddMinValueBy90PercentSlope(decimal minValue1, bool throwOnError)
		{
			if (Count < 1)
			{
				if (throwOnError) throw new InvalidOperationException("要素数が足りません。");
				return false;
			}

			var first = this[0];
			if (first.Value1 <= minValue1) return true;

			// Scales the first pair's Value2 by 0.9. For example, first pair (3, 50) and minimum 2
			// insert (2, 45).
			var newFirstItem = new DecimalValuePair(minValue1, first.Value2 * 0.9m);
			this.Insert(0, newFirstItem);

			return true;
		}

		private bool AddMinValueBy0mJSlope(decimal minValue1, bool throwOnError)
		{
			if (Count < 1)
			{
				if (throwOnError) throw new InvalidOperationException("要素数が足りません。");
				return false;
			}

			var first = this[0];
			if (first.Value1 <= minValue1) return true;

			// The boundary pair gets Value2 0 regardless of the existing data.
			var newFirstItem = new DecimalValuePair(minValue1, 0);
			this.Insert(0, newFirstItem);

			return true;
		}

		private bool AddMinValueByTerminalSlope(decimal minValue1, bool throwOnError)
		{
			// Needs two pairs because the new point lies on the line through the first two.
			if (Count < 2)
			{
				if (throwOnError) throw new InvalidOperationException("要素数が足りません。");
				return false;
			}

			var first = this[0];
			if (first.Value1 <= minValue1) return true;

			var second = this[1];
			// For example, (3, 30) and (5, 50) give a = 10 and b = 0, so minimum 2 inserts (2,
			// 20).
			decimal a = (first.Value2 - second.Value2) / (first.Value1 - second.Value1);
			decimal b = first.Value2 - a * first.Value1;
			decimal newValue2 = a * minValue1 + b;

			var newFirstItem = new DecimalValuePair(minValue1, newValue2);
			this.Insert(0, newFirstItem);

			return true;
		}

		private bool AddMaxValueByTerminalSlope(decimal maxValue1, bool throwOnError)
		{
			if (Count < 2)
			{
				if (throwOnError) throw new InvalidOperationException("要素数が足りません。");
				return false;
			}

			var last = this[Count - 1];
			// Appends only when the maximum lies beyond the last Value1, extending the line
			// through the last two pairs.
			if (maxValue1 <= last.Value1) return true;

			var secondFromLast = this[Count - 2];
			decimal a = (last.Value2 - secondFromLast.Value2) / (last.Value1 - secondFromLast.Value1);
			decimal b = last.Value2 - a * last.Value1;
			decimal newValue2 = a * maxValue1 + b;

			var newLastItem = new DecimalValuePair(maxValue1, newValue2);
			this.Add(newLastItem);

			return true;
		}
	}
}
