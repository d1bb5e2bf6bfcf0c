/*
 * Describes a chart by its kind and an optional name, and derives from the kind which quantity
 * goes on the X axis, the Y axis and the secondary Y axis. The mapping is fixed in the constructor
 * and the axis properties have private setters, so a graph's axes stay as created. Only the name
 * stays writable afterwards.
 */
using System;
using System.ComponentModel;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
	/// <summary>
	/// グラフを表すクラスです。
	/// </summary>
	public class GraphEntity
	{
		/// <summary>
		/// 本クラスのオブジェクトを初期化します。
		/// </summary>
		/// <param name="type">グラフの種類。</param>
		public GraphEntity(GraphType type)
			: this(type, null)
		{
		}

		/// <summary>
		/// 本クラスのオブジェクトを初期化します。
		/// </summary>
		/// <param name="type">グラフの種類。</param>
		/// <param name="name">グラフの名称。</param>
		public GraphEntity(GraphType type, string name)
		{
			// Type is set first, so an undefined GraphType throws InvalidEnumArgumentException
			// before any axis is assigned.
			this.Type = type;
			// Name may be null, which the one-argument constructor passes.
			this.Name = name;
			// All three axes are reset to NotSet. Kinds the switch does not list keep NotSet on
			// every axis, and single-axis kinds keep it on Y2.
			this.AxisXItem = GraphAxisItem.NotSet;
			this.AxisYItem = GraphAxisItem.NotSet;
			this.AxisY2Item = GraphAxisItem.NotSet;

			// Kinds ending in WithCurrent put Current on the secondary axis, while the Io-based
			// kinds and FcAndIo use only X and Y. For example, TimeAndPowerLossWithCurrent gives X
			// Time, Y PowerLoss and Y2 Current.
			switch (type)
			{
				case GraphType.AngleAndVoltageWithCurrent:
					this.AxisXItem = GraphAxisItem.Angle;
					this.AxisYItem = GraphAxisItem.Voltage;
					this.AxisY2Item = GraphAxisItem.Current;
					break;
				case GraphType.TimeAndPowerLossWithCurrent:
					this.AxisXItem = GraphAxisItem.Time;
					this.AxisYItem = GraphAxisItem.PowerLoss;
					this.AxisY2Item = GraphAxisItem.Current;
					break;
				case GraphType.IoAndPowerLossRg:
					this.AxisXItem = GraphAxisItem.Io;
					this.AxisYItem = GraphAxisItem.PowerLossRg;
					break;
				case GraphType.FcAndIo:
					this.AxisXItem = GraphAxisItem.Fc;
					this.AxisYItem = GraphAxisItem.Io;
					break;
				case GraphType.IoAndTemperatureRg:
					this.AxisXItem = GraphAxisItem.Io;
					this.AxisYItem = GraphAxisItem.TemperatureRg;
					break;
				case GraphType.TimeAndTemperatureWithCurrent:
					this.AxisXItem = GraphAxisItem.Time;
					this.AxisYItem = GraphAxisItem.Temperature;
					this.AxisY2Item = GraphAxisItem.Current;
					break;
				case GraphType.IoAndTemperatureRiseRg:
					this.AxisXItem = GraphAxisItem.Io;
					this.AxisYItem = GraphAxisItem.TemperatureRiseRg;
					break;
				case GraphType.TimeAndPowerLossTemperatureWithCurrent:
					this.AxisXItem = GraphAxisItem.Time;
					this.AxisYItem = GraphAxisItem.PowerLossTemperature;
					this.AxisY2Item = GraphAxisItem.Current;
					break;
				case GraphType.AngleAndPowerLossTemperatureWithCurrent:
					this.AxisXItem = GraphAxisItem.Angle;
					this.AxisYItem = GraphAxisItem.PowerLossTemperature;
					this.AxisY2Item = GraphAxisItem.Current;
					break;
				case GraphType.IoAndTcMax:
					this.AxisXItem = GraphAxisItem.Io;
					this.AxisYItem = GraphAxisItem.TcMax;
					break;
			}
		}

		/// <summary>
		/// グラフの種類を取得します。
		/// </summary>
		public GraphType Type
		{
			get { return _type; }
			private set
			{
				if (!Enum.IsDefined(typeof(GraphType), value))
					throw new InvalidEnumArgumentException("Type", (int)value, typeof(GraphType));
				// An equal value returns early. The field then already holds that value, so the
				// outcome is the same either way.
				if (value == _type) return;
				_type = value;
			}
		}
		private GraphType _type;

		/// <summary>
		/// グラフの名称を取得または設定します。
		/// </summary>
		public string Name
		{
			get { return _name; }
			set
			{
				// String == compares contents ordinally, so assigning an equal but distinct string
				// keeps the existing reference.
				if (value == _name) return;
				_name = value;
			}
		}
		private string _name;

		/// <summary>
		/// グラフのX軸に表示する要素を取得します。
		/// </summary>
		public GraphAxisItem AxisXItem
		{
			get { return _axisXItem; }
			private set
			{
				// Each axis setter rejects values outside GraphAxisItem before comparing, so an
				// out-of-range integer cast to the enum is never stored.
				if (!Enum.IsDefined(typeof(GraphAxisItem), value))
					throw new InvalidEnumArgumentException("AxisXItem", (int)value, typeof(GraphAxisItem));
				if (value == _axisXItem) return;
				_axisXItem = value;
			}
		}
		private GraphAxisItem _axisXItem;

		/// <summary>
		/// グラフのY軸に表示する要素を取得します。
		/// </summary>
		public GraphAxisItem AxisYItem
		{
			get { return _axisYItem; }
			private set
			{
				if (!Enum.IsDefined(typeof(GraphAxisItem), value))
					throw new InvalidEnumArgumentException("AxisYItem", (int)value, typeof(GraphAxisItem));
				if (value == _axisYItem) return;
				_axisYItem = value;
			}
		}
		private GraphAxisItem _axisYItem;

		/// <summary>
		/// グラフのY2軸に表示する要素を取得します。
		/// </summary>
		public GraphAxisItem AxisY2Item
		{
			get { return _axisY2Item; }
			private set
			{
				if (!Enum.IsDefined(typeof(GraphAxisItem), value))
					throw new InvalidEnumArgumentException("AxisY2Item", (int)value, typeof(GraphAxisItem));
				if (value == _axisY2Item) return;
				_axisY2Item = value;
			}
		}
		private GraphAxisItem _axisY2Item;
	}
}
