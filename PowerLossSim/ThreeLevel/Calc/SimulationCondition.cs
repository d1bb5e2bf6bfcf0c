namespace Jp.Co.GalleRex.PowerLossSim.ThreeLevel.Calc {
/// <summary>
/// シミュレーション条件クラス
/// </summary>
public class SimulationCondition {
	/// <summary>
	/// the magnitude of the line-to-line voltage of the three-phase power supply [V]
	/// </summary>
	/// <remarks>
	/// 三相交流電源の線間電圧の大きさ[V]
	/// </remarks>

	public double dtInputV = 600.0;

	/// <summary>
	/// Current amplitude value [Arms] //※2023年11月17日更新部分
	/// </summary>
	/// <remarks>
	/// 電流振幅値 [Arms]
	/// </remarks>

	public double dtInputArms = 75.0;


	/// <summary>
	/// Power factor
	/// </summary>
	/// <remarks>
	/// 力率
	/// </remarks>

	public double dtInputPF = 0.9;


	/// <summary>
	/// Modulation factor
	/// </summary>
	/// <remarks>
	/// 変調率
	/// </remarks>

	public double dtInputM = 0.8;


	/// <summary>
	/// PWM carrier frequency [kHz] //※2023年11月17日更新部分
	/// </summary>
	/// <remarks>
	/// PWM搬送波周波数[kHz]
	/// </remarks>

	public double dtInputFc = 20.0;


	/// <summary>
	/// Fundamental frequency [Hz] //※2023年11月17日更新部分
	/// </summary>
	/// <remarks>
	/// 基本波周波数[Hz]
	/// </remarks>

	public double dtInputFo = 60.0;


	/// <summary>
	/// Case temperature [°C] 
	/// </summary>
	/// <remarks>
	/// ケース温度[°C] 
	/// </remarks>

	public double dtInputCaseTemp = 100.0;


	/// <summary>
	/// タイマーレジスタ設定 gate register (U-phase upper arm) //※2023年11月17日更新部分
	/// </summary>
	/// <remarks>
	/// タイマーレジスタ設定 U相上アーム 
	/// </remarks>

	public double dtInputGateRegisterTr1On = 10.0;//※2023年11月17日更新



	/// <summary>
	/// タイマーレジスタ設定 gate register (U-phase upper arm) //※2023年11月30日更新
	/// </summary>
	/// <remarks>
	/// タイマーレジスタ設定 U相上アーム 
	/// </remarks>
	public double dtInputGateRegisterTr1Off = 10.0;//※2023年11月30日追加


	/// <summary>
	/// タイマーレジスタ設定 gate register (U-phase lower arm) //※2023年11月30日更新
	/// </summary>
	/// <remarks>
	/// タイマーレジスタ設定 U相下アーム 
	/// </remarks>

	public double dtInputGateRegisterTr2On = 10.0;//※2023年11月17日更新


	/// <summary>
	/// タイマーレジスタ設定 gate register (U-phase lower arm) //※2023年11月30日更新
	/// </summary>
	/// <remarks>
	/// タイマーレジスタ設定 U相下アーム 
	/// </remarks>

	public double dtInputGateRegisterTr2Off = 10.0;//※2023年11月30日更新


	/// <summary>
	/// タイマーレジスタ設定 gate register (V-phase upper arm) //※2023年11月30日更新
	/// </summary>
	/// <remarks>
	/// タイマーレジスタ設定 V相上アーム 
	/// </remarks>




	public double dtInputGateRegisterTr3On = 10.0;//※2023年11月17日更新


	/// <summary>
	/// タイマーレジスタ設定 gate register (V-phase upper arm) //※2023年11月30日更新
	/// </summary>
	/// <remarks>
	/// タイマーレジスタ設定 V相上アーム 
	/// </remarks>

	public double dtInputGateRegisterTr3Off = 10.0;//※2023年11月30日更新


	/// <summary>
	/// タイマーレジスタ設定 gate register (V-phase lower arm) //※2023年11月30日更新
	/// </summary>
	/// <remarks>
	/// タイマーレジスタ設定 V相下アーム 
	/// </remarks>

	public double dtInputGateRegisterTr4On = 10.0;//※2023年11月17日更新


	/// <summary>
	/// タイマーレジスタ設定 gate register (V-phase lower arm) //※2023年11月30日更新
	/// </summary>
	/// <remarks>
	/// タイマーレジスタ設定 V相下アーム 
	/// </remarks>
	public double dtInputGateRegisterTr4Off = 10.0;//※2023年11月30日更新
}
}
