/*
 * Collects the output of one simulation run. It holds four detail lists that callers fill
 * directly, plus per-element results for transistors and diodes that are created only through
 * AddTransistorResult and AddDiodeResult, so each is tied to this owner. The typed views filter
 * the shared element list on demand, and IsInRange uses them to decide whether every element's
 * average junction temperature lies within the circuit's bounds.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
	/// <summary>
	/// シミュレーション結果を表すクラスです。
	/// </summary>
	public class SimulationResult
	{
		/// <summary>
		/// Io/Ifを何個に分割するか。
		/// </summary>
		public static readonly int IoValuePartitionNumber = 10;

		/// <summary>
		/// 本クラスのオブジェクトを初期化します。
		/// </summary>
		public SimulationResult()
		{
			_angleDetails = new List<SimulationResultAngleDetail>();
			_angleDetails2 = new List<SimulationResultAngleDetail2>();
			_ioDetails = new List<SimulationResultIoDetail>();
			_ioDetails2 = new List<SimulationResultIoDetail2>();
			_circuitElementResults = new List<CircuitElementSimulationResult>();
			_ifCircuitElementResults = new System.Collections.ObjectModel.ReadOnlyCollection<CircuitElementSimulationResult>(_circuitElementResults);
		}

		/// <summary>
		/// 角度と電圧・電流の派生変数を取得します。
		/// </summary>
		public IList<SimulationResultAngleDetail> AngleDetails
		{
			// Returns the underlying List itself, so callers add and remove details directly,
			// unlike CircuitElementResults.
			get { return _angleDetails; }
		}
		private List<SimulationResultAngleDetail> _angleDetails;

		/// <summary>
		/// 角度と半導体の派生変数を取得します。
		/// </summary>
		public IList<SimulationResultAngleDetail2> AngleDetails2
		{
			get { return _angleDetails2; }
		}
		private List<SimulationResultAngleDetail2> _angleDetails2;

		/// <summary>
		/// Ioと電圧・電流の派生変数を取得します。
		/// </summary>
		public IList<SimulationResultIoDetail> IoDetails
		{
			get { return _ioDetails; }
		}
		private List<SimulationResultIoDetail> _ioDetails;

		/// <summary>
		/// Ioとスイッチング損失温度上昇値/スイッチング損失値の派生変数を取得します。
		/// </summary>
		public IList<SimulationResultIoDetail2> IoDetails2
		{
			get { return _ioDetails2; }
		}
		private List<SimulationResultIoDetail2> _ioDetails2;

		/// <summary>
		/// 回路素子毎のシミュレーション結果を取得します。
		/// </summary>
		public IList<CircuitElementSimulationResult> CircuitElementResults
		{
			// Read-only view over _circuitElementResults. Elements enter only through the Add
			// methods below and keep insertion order.
			get { return _ifCircuitElementResults; }
		}
		private List<CircuitElementSimulationResult> _circuitElementResults;
		private IList<CircuitElementSimulationResult> _ifCircuitElementResults;

		/// <summary>
		/// トランジスタのシミュレーション結果を取得します。
		/// </summary>
		public IList<TransistorSimulationResult> TransistorResults
		{
			// Builds a new filtered snapshot on each access, which costs a pass over all elements
			// and does not reflect later additions.
			get { return _ifCircuitElementResults.OfType<TransistorSimulationResult>().ToList().AsReadOnly(); }
		}

		/// <summary>
		/// ダイオードのシミュレーション結果を取得します。
		/// </summary>
		public IList<DiodeSimulationResult> DiodeResults
		{
			get { return _ifCircuitElementResults.OfType<DiodeSimulationResult>().ToList().AsReadOnly(); }
		}

		/// <summary>
		/// トランジスタのシミュレーション結果にデータを追加します。
		/// </summary>
		/// <param name="number">番号。</param>
		/// <param name="name">名称。</param>
		/// <returns>追加したトランジスタ シミュレーション結果。</returns>
		public TransistorSimulationResult AddTransistorResult(int number, string name)
		{
			// Passing this sets the owner. The element is appended after any transistors or diodes
			// already present.
			var result = new TransistorSimulationResult(number, name, this);
			_circuitElementResults.Add(result);
			return result;
		}

		/// <summary>
		/// ダイオードのシミュレーション結果にデータを追加します。
		/// </summary>
		/// <param name="number">番号。</param>
		/// <param name="name">名称。</param>
		/// <returns>追加したダイオード シミュレーション結果。</returns>
		public DiodeSimulationResult AddDiodeResult(int number, string name)
		{
			var result = new DiodeSimulationResult(number, name, this);
			_circuitElementResults.Add(result);
			return result;
		}

		/// <summary>
		/// すべての回路素子のTja_ave値が、回路データで指定された出力安定領域の値の範囲内かを判定します。
		/// </summary>
		/// <param name="circuit">シミュレーションに使用した回路モデル。</param>
		/// <returns>すべての回路素子のTja_ave値が、回路データで指定された出力安定領域の値の範囲内ならばtrue、それ以外はfalse。</returns>
		public bool IsInRange(CircuitEntity circuit)
		{
			// Transistors are checked before diodes, and the first element outside either bound
			// ends the check with false. With no elements the method returns true.
			foreach (var item in TransistorResults)
			{
				if (!item.IsTjAveValueInLowerRange(circuit)) return false;
				if (!item.IsTjAveValueInUpperRange(circuit)) return false;
			}

			foreach (var item in DiodeResults)
			{
				// A null circuit throws ArgumentNullException from the diode checks, but only once
				// some diode is reached.
				if (!item.IsTjAveValueInLowerRange(circuit)) return false;
				if (!item.IsTjAveValueInUpperRange(circuit)) return false;
			}

			return true;
		}
	}
}
