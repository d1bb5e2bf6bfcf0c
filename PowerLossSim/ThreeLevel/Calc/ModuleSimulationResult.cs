/*
 * Holds the results of one module loss and temperature simulation as public fields with no
 * validation or logic tying them together, so callers fill them in directly. The scalars come in
 * an unsuffixed group and three suffixed groups (_fout, _vcc, _rg), each group carrying the same
 * loss and energy fields; the three suffixed groups also carry temperature fields. The lists hold
 * per-point series that callers append to. The print methods write only the three suffixed groups
 * to the console, as a header line followed by a value line, in the order fout, vcc, rg.
 */
using System;
using System.Collections.Generic;

namespace Jp.Co.GalleRex.PowerLossSim.ThreeLevel.Calc
{
	/// <summary>
	/// Every field is public and mutable, so any code holding an instance can overwrite a result
	/// after it is computed; the scalar fields start at 0 unless noted below.
	/// </summary>
	public class ModuleSimulationResult {

		public double dtPVCE ;	// 通常のIGBTにかかる(１デッドタイム時)の平均損失[kw]
		public double dtEon ;	// 通常のIGBTにかかる(１デッドタイム時)のスイッチング損失enegy[J]
		public double dtEoff ;
		public double dtEon_Eoff ;
		public double dtPVF ;	// 通常のIGBTにかかる(１デッドタイム時)の平均損失[kw]
		public double dtEdsw ;	// 通常のIGBTにかかる(１デッドタイム時)のスイッチング損失enegy[J]
		public double dtPIGBT; // モジュールにかかる平均損失[kw]
		public double dtPFRD ;	//ダイオードにかかる平均損失[kw]

		public double dtParm; 

		public double dtPVCE_fout 	; // リアクターの出力周波数を変えた時にかかる平均損失[kw]
		public double dtEon_fout 	; // リアクターの出力周波数を変えた時にかかるスイッチング損失enegy[J]
		public double dtEoff_fout 	;
		public double dtEon_Eoff_fout 	;
		public double dtPVF_fout 	; // リアクターの出力周波数を変えた時にかかる平均損失[kw]
		public double dtEdsw_fout ; // リアクターの出力周波数を変えた時にかかるスイッチング損失enegy[J]
		public double dtPIGBT_fout; // モジュールにかかる平均損失[kw]
		public double dtPFRD_fout ;	//ダイオードにかかる平均損失[kw]
		public double dtParm_fout;

		public double dtdTjIGBT_fout; // IGBT(Tr1 or Tr4)1素子当たりのDTj[℃]
		public double dtdTjFRD_fout; // ダイオード（Di4 or Di1)1素子当たりのDTj[℃]
		public double dtdTc_f_fout; // 冷却部Tcr1-Tcの[℃]:
		public double dtTjIGBT_fout; // IGBT(Tr1 or Tr4)1素子当たりの最高温度[℃]
		public double dtTjFRD_fout; // ダイオード（Di4 or Di1)1素子当たりの最高温度[℃]
		public double dtTjmax_fout; 

		public double dtPVCE_vcc 	;
		public double dtEon_vcc 	;
		public double dtEoff_vcc 	;
		public double dtEon_Eoff_vcc 	;
		public double dtPVF_vcc 	;
		public double dtEdsw_vcc ;
		public double dtPIGBT_vcc; // モジュールにかかる平均損失[kw]
		public double dtPFRD_vcc ;	//ダイオードにかかる平均損失[kw]
		public double dtParm_vcc;

		public double dtdTjIGBT_vcc; // IGBT(Tr1 or Tr4)1素子当たりのDTj[℃]
		public double dtdTjFRD_vcc; // ダイオード（Di4 or Di1)1素子当たりのDTj[℃]
		public double dtdTc_f_vcc; // 冷却部Tcr1-Tcの[℃]:
		public double dtTjIGBT_vcc; // IGBT(Tr1 or Tr4)1素子当たりの最高温度[℃]
		public double dtTjFRD_vcc; // ダイオード（Di4 or Di1)1素子当たりの最高温度[℃]
		public double dtTjmax_vcc;

		public double dtPVCE_rg 	;
		public double dtEon_rg 	;
		public double dtEoff_rg 	;
		public double dtEon_Eoff_rg 	;
		public double dtPVF_rg 	;
		public double dtEdsw_rg ;
		public double dtPIGBT_rg; // モジュールにかかる平均損失[kw]
		public double dtPFRD_rg ;	//ダイオードにかかる平均損失[kw]
		public double dtParm_rg;


		public double dtdTjIGBT_rg; // IGBT(Tr1 or Tr4)1素子当たりのDTj[℃]
		public double dtdTjFRD_rg; // ダイオード（Di4 or Di1)1素子当たりのDTj[℃]
		public double dtdTc_f_rg; // 冷却部Tcr1-Tcの[℃]:
		public double dtTjIGBT_rg; // IGBT(Tr1 or Tr4)1素子当たりの最高温度[℃]
		public double dtTjFRD_rg; // ダイオード（Di4 or Di1)1素子当たりの最高温度[℃]
		public double dtTjmax_rg;
		public double dtTjmaxDi_rg;

		public double dtTrTcmax ;
		public double dtDiTcmax ;
		public double dtTrFcProperty;
		public double dtDiFcProperty;
		public double dtTrAveTemp;
		public double dtDiAveTemp;
		public double dtTrMaxTemp;
		public double dtDiMaxTemp;


		/// <summary>
		/// Each list is created empty by its initializer, so callers can Add without a null check;
		/// nothing here keeps the lists the same length, so any pairing by index (time with
		/// voltage, for example) depends on the code that fills them.
		/// </summary>
		public List<double> ltDivRad = new List<double>();
		public List<double> ltCenterRad = new List<double>();
		public List<double> ltTime = new List<double>();
		public List<double> ltConVole = new List<double>();
		public List<double> ltConIout = new List<double>();
		public List<double> ltDuty_P = new List<double>();
		public List<double> ltDuty_N = new List<double>();

		public List<double> lt_Tr_Io = new List<double>();
		public List<double> lt_Tr_Vce = new List<double>();
		public List<double> lt_Tr_Pvce = new List<double>();
		public List<double> lt_Tr_Eon = new List<double>();
		public List<double> lt_Tr_Eon_fc = new List<double>();
		public List<double> lt_Tr_Eoff = new List<double>();
		public List<double> lt_Tr_Eoff_fc = new List<double>();
		public List<double> lt_Tr_Powerloss = new List<double>();

		public List<double> lt_Di_Io = new List<double>();
		public List<double> lt_Di_Vf = new List<double>();
		public List<double> lt_Di_Pvf = new List<double>();
		public List<double> lt_Di_Err = new List<double>();
		public List<double> lt_Di_Err_fc = new List<double>();
		public List<double> lt_Di_Powerloss = new List<double>();

		public List<double> lt_Temp_Time = new List<double>();
		public List<double> lt_Temp_Rad = new List<double>();
		public List<double> lt_Tr_Temp = new List<double>();
		public List<double> lt_Di_Temp = new List<double>();

		public List<double> lt_Tr_Temp_Powerloss = new List<double>();
		public List<double> lt_Di_Temp_Powerloss = new List<double>();

		/// <summary>
		/// These two start at 99999, not 0 like the other scalars, so a reader sees 99999 if no
		/// code has written them; any code that keeps a running minimum here must compare against
		/// that starting value.
		/// </summary>
		public double dtTrMinTemp = 99999;
		public double dtDiMinTemp = 99999;

		/// <summary>
		/// Writes two lines: 15 tab-separated field names, then the 15 matching values in the same
		/// order, so a tab-split of each line lines up column by column.
		/// </summary>
		public void toConsoleFromDataFout()
		{

			// The header ends with a trailing tab and the value line does not; a parser that
			// splits on tabs gets one extra empty column from the header.
			Console.WriteLine( "dtPVCE_fout:\tdtEon_fout:\tdtEoff_fout:\tdtEon_Eoff_fout:\tdtPVF_fout:\tdtEdsw_fout:\tdtPIGBT_fout:\tdtPFRD_fout:\tdtParm_fout:\tdtdTjIGBT_fout:\tdtdTjFRD_fout:\tdtdTc_f_fout:\tdtTjIGBT_fout:\tdtTjFRD_fout:\tdtTjmax_fout:\t" );
			// The "0.00000" format rounds to five decimals, e.g. 0.0123456 prints as 0.01235 and
			// 12 prints as 12.00000. ToString with no culture uses the current culture, so the
			// decimal separator may be a comma. Adding a field means editing this line and the
			// header together, or the columns shift.
			Console.WriteLine( dtPVCE_fout.ToString( "0.00000" ) + "\t"
							+ dtEon_fout.ToString( "0.00000" ) + "\t"
							+ dtEoff_fout.ToString( "0.00000" ) + "\t"
							+ dtEon_Eoff_fout.ToString( "0.00000" ) + "\t"
							+ dtPVF_fout.ToString( "0.00000" ) + "\t"
							+ dtEdsw_fout.ToString( "0.00000" ) + "\t"
							+ dtPIGBT_fout.ToString( "0.00000" ) + "\t"
							+ dtPFRD_fout.ToString( "0.00000" ) + "\t"
							+ dtParm_fout.ToString( "0.00000" ) + "\t"
							+ dtdTjIGBT_fout.ToString( "0.00000" ) + "\t"
							+ dtdTjFRD_fout.ToString( "0.00000" ) + "\t"
							+ dtdTc_f_fout.ToString( "0.00000" ) + "\t"
							+ dtTjIGBT_fout.ToString( "0.00000" ) + "\t"
							+ dtTjFRD_fout.ToString( "0.00000" ) + "\t"
							+ dtTjmax_fout.ToString( "0.00000" )
							);
		}

		/// <summary>
		/// Same layout as the fout printer, for the _vcc fields: a header of 15 names, then 15
		/// values at five decimals in matching order.
		/// </summary>
		public void toConsoleFromDataVcc()
		{

			Console.WriteLine( "dtPVCE_vcc:\tdtEon_vcc:\tdtEoff_vcc:\tdtEon_Eoff_vcc:\tdtPVF_vcc:\tdtEdsw_vcc:\tdtPIGBT_vcc:\tdtPFRD_vcc:\tdtParm_vcc:\tdtdTjIGBT_vcc:\tdtdTjFRD_vcc:\tdtdTc_f_vcc:\tdtTjIGBT_vcc:\tdtTjFRD_vcc:\tdtTjmax_vcc:\t" );
			// Keep this order matched to the header above; each value is followed by a tab except
			// the last.
			Console.WriteLine( dtPVCE_vcc.ToString( "0.00000" ) + "\t"
							+ dtEon_vcc.ToString( "0.00000" ) + "\t"
							+ dtEoff_vcc.ToString( "0.00000" ) + "\t"
							+ dtEon_Eoff_vcc.ToString( "0.00000" ) + "\t"
							+ dtPVF_vcc.ToString( "0.00000" ) + "\t"
							+ dtEdsw_vcc.ToString( "0.00000" ) + "\t"
							+ dtPIGBT_vcc.ToString( "0.00000" ) + "\t"
							+ dtPFRD_vcc.ToString( "0.00000" ) + "\t"
							+ dtParm_vcc.ToString( "0.00000" ) + "\t"
							+ dtdTjIGBT_vcc.ToString( "0.00000" ) + "\t"
							+ dtdTjFRD_vcc.ToString( "0.00000" ) + "\t"
							+ dtdTc_f_vcc.ToString( "0.00000" ) + "\t"
							+ dtTjIGBT_vcc.ToString( "0.00000" ) + "\t"
							+ dtTjFRD_vcc.ToString( "0.00000" ) + "\t"
							+ dtTjmax_vcc.ToString( "0.00000" )
							);

		}

		/// <summary>
		/// Same layout again, for the _rg fields; the header and the value line each list 15
		/// fields.
		/// </summary>
		public void toConsoleFromDataRg()
		{

			Console.WriteLine( "dtPVCE_rg:\tdtEon_rg:\tdtEoff_rg:\tdtEon_Eoff_rg:\tdtPVF_rg:\tdtEdsw_rg:\tdtPIGBT_rg:\tdtPFRD_rg:\tdtParm_rg:\tdtdTjIGBT_rg:\tdtdTjFRD_rg:\tdtdTc_f_rg:\tdtTjIGBT_rg:\tdtTjFRD_rg:\tdtTjmax_rg:\t" );
			// Values are joined in the order of the header names, with five-decimal rounding as in
			// the other printers.
			Console.WriteLine( dtPVCE_rg.ToString( "0.00000" ) + "\t"
							+ dtEon_rg.ToString( "0.00000" ) + "\t"
							+ dtEoff_rg.ToString( "0.00000" ) + "\t"
							+ dtEon_Eoff_rg.ToString( "0.00000" ) + "\t"
							+ dtPVF_rg.ToString( "0.00000" ) + "\t"
							+ dtEdsw_rg.ToString( "0.00000" ) + "\t"
							+ dtPIGBT_rg.ToString( "0.00000" ) + "\t"
							+ dtPFRD_rg.ToString( "0.00000" ) + "\t"
							+ dtParm_rg.ToString( "0.00000" ) + "\t"
							+ dtdTjIGBT_rg.ToString( "0.00000" ) + "\t"
							+ dtdTjFRD_rg.ToString( "0.00000" ) + "\t"
							+ dtdTc_f_rg.ToString( "0.00000" ) + "\t"
							+ dtTjIGBT_rg.ToString( "0.00000" ) + "\t"
							+ dtTjFRD_rg.ToString( "0.00000" ) + "\t"
							+ dtTjmax_rg.ToString( "0.00000" )
							);
		}

		/// <summary>
		/// Prints the three groups one after another, so the console gets six lines: header and
		/// values for fout, then vcc, then rg. No separator line is written between groups, so a
		/// reader tells them apart only by the suffixes in each header.
		/// </summary>
		public void toConsoleFromData()
		{
			this.toConsoleFromDataFout();
			this.toConsoleFromDataVcc();
			this.toConsoleFromDataRg();
		}
	}

}
