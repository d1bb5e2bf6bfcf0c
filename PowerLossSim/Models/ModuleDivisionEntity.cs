/*
 * Represents a named module division that owns its module series. It exposes them read-only and
 * adds new ones only through AddSeries, which keeps series names unique within the division.
 */
using System;
using System.Collections.Generic;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
	/// <summary>
	/// モジュール区分を表すクラスです。
	/// </summary>
	public class ModuleDivisionEntity
	{
		/// <summary>
		/// 本クラスのオブジェクトを初期化します。
		/// </summary>
		/// <param name="name">モジュール区分の名称。</param>
		public ModuleDivisionEntity(string name)
		{
			_series = new List<ModuleSeriesEntity>();
			// The read-only wrapper is a view over _series, so series added later show up through
			// Series while callers cannot add or remove them directly.
			_ifSeries = new System.Collections.ObjectModel.ReadOnlyCollection<ModuleSeriesEntity>(_series);

			Name = name;
		}

		/// <summary>
		/// モジュール区分の名称を取得します。
		/// </summary>
		public string Name
		{
			get { return _name; }
			private set
			{
				if (value == null) throw new ArgumentNullException("Name");
				if (value == _name) return;
				_name = value;
			}
		}
		private string _name;

		/// <summary>
		/// モジュール シリーズを取得します。
		/// </summary>
		public IList<ModuleSeriesEntity> Series
		{
			get { return _ifSeries; }
		}
		private List<ModuleSeriesEntity> _series;
		private IList<ModuleSeriesEntity> _ifSeries;

		/// <summary>
		/// モジュール シリーズを追加します。
		/// </summary>
		/// <param name="seriesName">モジュール シリーズの名称。</param>
		/// <returns>追加したモジュール シリーズ。</returns>
		public ModuleSeriesEntity AddSeries(string seriesName)
		{
			if (seriesName == null) throw new ArgumentNullException("seriesName");

			// The duplicate check uses case-sensitive ordinal string equality, so names differing
			// only in case are both accepted.
			if (FindModuleSeries(seriesName) != null)
				throw new ArgumentException("同じ名前のモジュール シリーズが、既に存在します。", "seriesName");

			// The new series receives this division as its owner.
			var series = new ModuleSeriesEntity(seriesName, this);
			_series.Add(series);
			return series;
		}

		private ModuleSeriesEntity FindModuleSeries(string seriesName)
		{
			return _series.Find(item => item.Name == seriesName);
		}
	}
}
