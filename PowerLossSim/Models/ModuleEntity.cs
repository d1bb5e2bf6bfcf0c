/*
 * Holds one power module's named identity and eleven lookup tables of paired decimal values, each
 * built with a fixed borderline-calculation method, and answers conversions in both directions
 * through them. Callers fill the tables through the read-only properties, may run Correct or
 * TryCorrect to pass a floor of 0M to eight of them, and then call the Get methods. Each Get
 * method forwards to CalculateValue1 or CalculateValue2 of one table. The three RG-to-energy
 * lookups first clamp the RG argument into a range read from BaseInfo, which is built with a back
 * reference to this entity.
 */
#region Using

using System;
using System.ComponentModel;

#endregion

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// モジュールエンティティの定義を表します。
    /// </summary>
    public class ModuleEntity
    {
        #region Fields

        /// <summary>
        /// Assigned only in the constructor through the private Name setter, which rejects null, so
        /// after construction this is never null.
        /// </summary>
        private string _name;

        /// <summary>
        /// The setter has no null check, so a module may exist without an owning series.
        /// </summary>
        private ModuleSeriesEntity _owningSeries;

        private ModuleSegment _segment;

        private string _lowerName;

        /// <summary>
        /// Created once in the constructor with this entity passed in. It supplies the minimum and
        /// maximum RG bounds that the RG-to-energy lookups clamp against.
        /// </summary>
        private ModuleBaseInfo _baseInfo;

        /// <summary>
        /// None of the eleven collection fields has a setter, and each is assigned only in the
        /// constructor, so a collection's identity is fixed for the object's lifetime. Only its
        /// contents change, through the returned reference.
        /// </summary>
        private DecimalValuePairCollection _icVceInfos;

        private DecimalValuePairCollection _icVfInfos;

        /// <summary>
        /// The IC-to-switching-energy and IC-to-ERR tables use By0mJSlope, unlike the two
        /// IC-voltage tables that use By90PercentSlope.
        /// </summary>
        private DecimalValuePairCollection _icEswOnInfos;

        private DecimalValuePairCollection _icEswOffInfos;

        private DecimalValuePairCollection _icErrInfos;

        /// <summary>
        /// All six RG and VCC tables are built with ByTerminalSlope.
        /// </summary>
        private DecimalValuePairCollection _rgEswOnInfos;

        private DecimalValuePairCollection _rgEswOffInfos;

        private DecimalValuePairCollection _rgErrInfos;

        private DecimalValuePairCollection _vccEswOnInfos;

        private DecimalValuePairCollection _vccEswOffInfos;

        private DecimalValuePairCollection _vccErrInfos;

        #endregion

        /// <summary>
        /// 新しいモジュールエンティティの定義のインスタンスを生成します。
        /// </summary>
        /// <param name="name">名前。</param>
        /// <param name="owningSeries">このモジュールが属するシリーズ。</param>
        public ModuleEntity(string name, ModuleSeriesEntity owningSeries)
        {
            // The collections are created before any property is set. As a result, when this
            // entity is handed to ModuleBaseInfo at the end, every collection field is already
            // non-null.
            this._icVceInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.By90PercentSlope);
            this._icVfInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.By90PercentSlope);
            this._icEswOnInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.By0mJSlope);
            this._icEswOffInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.By0mJSlope);
            this._icErrInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.By0mJSlope);

            this._rgEswOnInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.ByTerminalSlope);
            this._rgEswOffInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.ByTerminalSlope);
            this._rgErrInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.ByTerminalSlope);

            this._vccEswOnInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.ByTerminalSlope);
            this._vccEswOffInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.ByTerminalSlope);
            this._vccErrInfos = new DecimalValuePairCollection(BorderlineValueCalculationMethod.ByTerminalSlope);

            // Passing a null name makes the setter throw ArgumentNullException here, so
            // construction fails before Segment and BaseInfo are set.
            this.Name = name;
            this.OwningSeries = owningSeries;
            // OneInOne is the default segment and passes the Enum.IsDefined check in the setter.
            this.Segment = ModuleSegment.OneInOne;
            this.LowerName = null;
            // BaseInfo is built last, after Name, OwningSeries, Segment and the collections are
            // all in place.
            this.BaseInfo = new ModuleBaseInfo(this);
        }

        #region Properties

        /// <summary>
        /// 名前を取得します。
        /// </summary>
        public string Name
        {
            get { return this._name; }
            private set
            {
                // The exception names the property rather than the constructor parameter.
                if (value == null)
                {
                    throw new ArgumentNullException("Name");
                }
                // String == compares text, so an equal string held in a different instance is also
                // skipped.
                if (value == this._name)
                {
                    return;
                }
                this._name = value;
            }
        }

        /// <summary>
        /// このモジュールが属するシリーズを取得します。
        /// </summary>
        public ModuleSeriesEntity OwningSeries
        {
            get { return this._owningSeries; }
            private set
            {
                // When value equals the current series, assignment is skipped. Otherwise any
                // value, null included, is stored.
                if (value == this._owningSeries)
                {
                    return;
                }
                this._owningSeries = value;
            }
        }

        /// <summary>
        /// セグメントを取得または設定します。
        /// </summary>
        public ModuleSegment Segment
        {
            get { return this._segment; }
            set
            {
                // Any integer cast to ModuleSegment that is not a declared member is rejected
                // here. The exception reports that integer value.
                if (!Enum.IsDefined(typeof(ModuleSegment), value))
                {
                    throw new InvalidEnumArgumentException("Segment", (int)value, typeof(ModuleSegment));
                }
                if (value == this._segment)
                {
                    return;
                }
                this._segment = value;
            }
        }

        /// <summary>
        /// 下位モジュールの名前を取得または設定します。
        /// </summary>
        public string LowerName
        {
            get { return this._lowerName; }
            set
            {
                // Null is accepted and is the value set by the constructor.
                if (value == this._lowerName)
                {
                    return;
                }
                this._lowerName = value;
            }
        }

        /// <summary>
        /// 基本情報を取得します。
        /// </summary>
        public ModuleBaseInfo BaseInfo
        {
            get { return this._baseInfo; }
            private set
            {
                if (value == this._baseInfo)
                {
                    return;
                }
                this._baseInfo = value;
            }
        }

        /// <summary>
        /// IC-VCE 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection IcVceInfos
        {
            // Returns the live collection, so changes callers make through this reference affect
            // later corrections and lookups.
            get { return this._icVceInfos; }
        }

        /// <summary>
        /// IC-VF 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection IcVfInfos
        {
            get { return this._icVfInfos; }
        }

        /// <summary>
        /// IC-ESW(on) 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection IcEswOnInfos
        {
            get { return this._icEswOnInfos; }
        }

        /// <summary>
        /// IC-ESW(off) 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection IcEswOffInfos
        {
            get { return this._icEswOffInfos; }
        }

        /// <summary>
        /// IC-ERR 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection IcErrInfos
        {
            get { return this._icErrInfos; }
        }

        /// <summary>
        /// RG-ESW(on) 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection RgEswOnInfos
        {
            get { return this._rgEswOnInfos; }
        }

        /// <summary>
        /// RG-ESW(off) 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection RgEswOffInfos
        {
            get { return this._rgEswOffInfos; }
        }

        /// <summary>
        /// RG-ERR 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection RgErrInfos
        {
            get { return this._rgErrInfos; }
        }

        /// <summary>
        /// VCC-ESW(on) 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection VccEswOnInfos
        {
            get { return this._vccEswOnInfos; }
        }

        /// <summary>
        /// VCC-ESW(off) 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection VccEswOffInfos
        {
            get { return this._vccEswOffInfos; }
        }

        /// <summary>
        /// VCC-ERR 値の情報を取得します。
        /// </summary>
        public DecimalValuePairCollection VccErrInfos
        {
            get { return this._vccErrInfos; }
        }

        #endregion

        #region Methods

        #region Correct

        /// <summary>
        /// モジュールエンティティの定義を補正します。
        /// </summary>
        public void Correct()
        {
            // Only the five IC tables and the three VCC tables get the 0M floor. The three RG
            // tables are not passed to CorrectMinValues by this method.
            this.CorrectIcVceInfos();
            this.CorrectIcVfInfos();
            this.CorrectIcEswOnInfos();
            this.CorrectIcEswOffInfos();
            this.CorrectIcErrInfos();
            this.CorrectVccEswOnInfos();
            this.CorrectVccEswOffInfos();
            this.CorrectVccErrInfos();
        }

        /// <summary>
        /// Each private Correct helper applies CorrectMinValues with 0M to a single table.
        /// </summary>
        private void CorrectIcVceInfos()
        {
            this.IcVceInfos.CorrectMinValues(0M);
        }

        private void CorrectIcVfInfos()
        {
            this.IcVfInfos.CorrectMinValues(0M);
        }

        private void CorrectIcEswOnInfos()
        {
            this.IcEswOnInfos.CorrectMinValues(0M);
        }

        private void CorrectIcEswOffInfos()
        {
            this.IcEswOffInfos.CorrectMinValues(0M);
        }

        private void CorrectIcErrInfos()
        {
            this.IcErrInfos.CorrectMinValues(0M);
        }

        private void CorrectVccEswOnInfos()
        {
            this.VccEswOnInfos.CorrectMinValues(0M);
        }

        private void CorrectVccEswOffInfos()
        {
            this.VccEswOffInfos.CorrectMinValues(0M);
        }

        private void CorrectVccErrInfos()
        {
            this.VccErrInfos.CorrectMinValues(0M);
        }

        /// <summary>
        /// モジュールエンティティの定義を補正します。
        /// </summary>
        public bool TryCorrect()
        {
            // Stops at the first table whose TryCorrectMinValues returns false and returns false,
            // so later tables are not processed. Nothing here undoes what earlier tables' calls
            // already did. The tables are processed in the same order as in Correct, and the RG
            // tables are not included.
            if (!this.TryCorrectIcVceInfos())
            {
                return false;
            }
            if (!this.TryCorrectIcVfInfos())
            {
                return false;
            }
            if (!this.TryCorrectIcEswOnInfos())
            {
                return false;
            }
            if (!this.TryCorrectIcEswOffInfos())
            {
                return false;
            }
            if (!this.TryCorrectIcErrInfos())
            {
                return false;
            }
            if (!this.TryCorrectVccEswOnInfos())
            {
                return false;
            }
            if (!this.TryCorrectVccEswOffInfos())
            {
                return false;
            }
            if (!this.TryCorrectVccErrInfos())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns exactly what TryCorrectMinValues returns for this table. The other TryCorrect
        /// helpers follow the same pattern for their own tables.
        /// </summary>
        private bool TryCorrectIcVceInfos()
        {
            if (!this.IcVceInfos.TryCorrectMinValues(0M))
            {
                return false;
            }
            return true;
        }

        private bool TryCorrectIcVfInfos()
        {
            if (!this.IcVfInfos.TryCorrectMinValues(0M))
            {
                return false;
            }
            return true;
        }

        private bool TryCorrectIcEswOnInfos()
        {
            if (!this.IcEswOnInfos.TryCorrectMinValues(0M))
            {
                return false;
            }
            return true;
        }

        private bool TryCorrectIcEswOffInfos()
        {
            if (!this.IcEswOffInfos.TryCorrectMinValues(0M))
            {
                return false;
            }
            return true;
        }

        private bool TryCorrectIcErrInfos()
        {
            if (!this.IcErrInfos.TryCorrectMinValues(0M))
            {
                return false;
            }
            return true;
        }

        private bool TryCorrectVccEswOnInfos()
        {
            if (!this.VccEswOnInfos.TryCorrectMinValues(0M))
            {
                return false;
            }
            return true;
        }

        private bool TryCorrectVccEswOffInfos()
        {
            if (!this.VccEswOffInfos.TryCorrectMinValues(0M))
            {
                return false;
            }
            return true;
        }

        private bool TryCorrectVccErrInfos()
        {
            if (!this.VccErrInfos.TryCorrectMinValues(0M))
            {
                return false;
            }
            return true;
        }

        #endregion

        #region GetIcFromIcVce, GetVceFromIcVce

        /// <summary>
        /// VCE 値に対する IC 値を取得します。
        /// </summary>
        /// <param name="vce">VCE 値。</param>
        public decimal GetIcFromIcVce(decimal vce)
        {
            // Passes vce unchanged to CalculateValue1 of the IC-VCE table. No range clamping is
            // done in this direction.
            return this.IcVceInfos.CalculateValue1(vce);
        }

        /// <summary>
        /// IC 値に対する VCE 値を取得します。
        /// </summary>
        /// <param name="ic">IC 値。</param>
        public decimal GetVceFromIcVce(decimal ic)
        {
            // The reverse lookup on the same table, done through CalculateValue2 with ic passed
            // unchanged.
            return this.IcVceInfos.CalculateValue2(ic);
        }

        #endregion

        #region GetIcFromIcVf, GetVfFromIcVf

        /// <summary>
        /// VF 値に対する IC 値を取得します。
        /// </summary>
        /// <param name="vf">VF 値。</param>
        public decimal GetIcFromIcVf(decimal vf)
        {
            // The IC-VF pair works like the IC-VCE pair but uses its own table, built with
            // By90PercentSlope.
            return this.IcVfInfos.CalculateValue1(vf);
        }

        /// <summary>
        /// IC 値に対する VF 値を取得します。
        /// </summary>
        /// <param name="ic">IC 値。</param>
        public decimal GetVfFromIcVf(decimal ic)
        {
            return this.IcVfInfos.CalculateValue2(ic);
        }

        #endregion

        #region GetIcFromIcEswOn, GetEswOnFromIcEswOn

        /// <summary>
        /// ESW(on) 値に対する IC 値を取得します。
        /// </summary>
        /// <param name="eswOn">ESW(on) 値。</param>
        public decimal GetIcFromIcEswOn(decimal eswOn)
        {
            // The IC-ESW(on) lookup uses the By0mJSlope table and does no clamping of the
            // argument.
            return this.IcEswOnInfos.CalculateValue1(eswOn);
        }

        /// <summary>
        /// IC 値に対する ESW(on) 値を取得します。
        /// </summary>
        /// <param name="ic">IC 値。</param>
        public decimal GetEswOnFromIcEswOn(decimal ic)
        {
            // Passes ic unchanged to CalculateValue2, so out-of-range handling is left entirely to
            // the collection.
            return this.IcEswOnInfos.CalculateValue2(ic);
        }

        #endregion

        #region GetIcFromIcEswOff, GetEswOffFromIcEswOff

        /// <summary>
        /// ESW(off) 値に対する IC 値を取得します。
        /// </summary>
        /// <param name="eswOff">ESW(off) 値。</param>
        public decimal GetIcFromIcEswOff(decimal eswOff)
        {
            // Same shape as the ESW(on) pair, but reads the separate IC-ESW(off) table.
            return this.IcEswOffInfos.CalculateValue1(eswOff);
        }

        /// <summary>
        /// IC 値に対する ESW(off) 値を取得します。
        /// </summary>
        /// <param name="ic">IC 値。</param>
        public decimal GetEswOffFromIcEswOff(decimal ic)
        {
            return this.IcEswOffInfos.CalculateValue2(ic);
        }

        #endregion

        #region GetIcFromIcErr, GetErrFromIcErr

        /// <summary>
        /// ERR 値に対する IC 値を取得します。
        /// </summary>
        /// <param name="err">ERR 値。</param>
        public decimal GetIcFromIcErr(decimal err)
        {
            // The IC-ERR pair reads its own By0mJSlope table in each direction.
            return this.IcErrInfos.CalculateValue1(err);
        }

        /// <summary>
        /// IC 値に対する ERR 値を取得します。
        /// </summary>
        /// <param name="ic">IC 値。</param>
        public decimal GetErrFromIcErr(decimal ic)
        {
            return this.IcErrInfos.CalculateValue2(ic);
        }

        #endregion

        #region GetRgFromRgEswOn, GetEswOnFromRgEswOn

        /// <summary>
        /// ESW(on) 値に対する RG 値を取得します。
        /// </summary>
        /// <param name="eswOn">ESW(on) 値。</param>
        public decimal GetRgFromRgEswOn(decimal eswOn)
        {
            // Unlike the reverse lookup below, eswOn is not clamped, and neither is the RG value
            // that CalculateValue1 returns.
            return this.RgEswOnInfos.CalculateValue1(eswOn);
        }

        /// <summary>
        /// RG 値に対する ESW(on) 値を取得します。
        /// </summary>
        /// <param name="rg">RG 値。</param>
        public decimal GetEswOnFromRgEswOn(decimal rg)
        {
            // Clamps rg into the range from RgOnMinValue to RgOnMaxValue before the lookup. For
            // example, with bounds 2 and 20, an rg of 1 becomes 2, an rg of 25 becomes 20, and an
            // rg of 10 is unchanged. Because of the else-if, a value below the minimum is never
            // compared with the maximum, so if the minimum exceeded the maximum (say 5 and 3), an
            // rg of 4 would become 5.
            if (rg < this.BaseInfo.RgOnMinValue)
            {
                rg = this.BaseInfo.RgOnMinValue;
            }
            else if (this.BaseInfo.RgOnMaxValue < rg)
            {
                rg = this.BaseInfo.RgOnMaxValue;
            }

            return this.RgEswOnInfos.CalculateValue2(rg);
        }

        #endregion

        #region GetRgFromRgEswOff, GetEswOffFromRgEswOff

        /// <summary>
        /// ESW(off) 値に対する RG 値を取得します。
        /// </summary>
        /// <param name="eswOff">ESW(off) 値。</param>
        public decimal GetRgFromRgEswOff(decimal eswOff)
        {
            // No clamping is applied in this direction.
            return this.RgEswOffInfos.CalculateValue1(eswOff);
        }

        /// <summary>
        /// RG 値に対する ESW(off) 値を取得します。
        /// </summary>
        /// <param name="rg">RG 値。</param>
        public decimal GetEswOffFromRgEswOff(decimal rg)
        {
            // Uses the off-specific bounds RgOffMinValue and RgOffMaxValue, which are independent
            // of the on bounds. The clamping order works as in GetEswOnFromRgEswOn.
            if (rg < this.BaseInfo.RgOffMinValue)
            {
                rg = this.BaseInfo.RgOffMinValue;
            }
            else if (this.BaseInfo.RgOffMaxValue < rg)
            {
                rg = this.BaseInfo.RgOffMaxValue;
            }

            return this.RgEswOffInfos.CalculateValue2(rg);
        }

        #endregion

        #region GetRgFromRgErr, GetErrFromRgErr

        /// <summary>
        /// ERR 値に対する RG 値を取得します。
        /// </summary>
        /// <param name="err">ERR 値。</param>
        public decimal GetRgFromRgErr(decimal err)
        {
            // eswOff and err arguments on the RG side are passed through unclamped.
            return this.RgErrInfos.CalculateValue1(err);
        }

        /// <summary>
        /// RG 値に対する ERR 値を取得します。
        /// </summary>
        /// <param name="rg">RG 値。</param>
        public decimal GetErrFromRgErr(decimal rg)
        {
            // Clamps to RgErrMinValue and RgErrMaxValue, with the same order and tie behaviour as
            // the other two RG lookups. A value exactly equal to a bound is left as is.
            if (rg < this.BaseInfo.RgErrMinValue)
            {
                rg = this.BaseInfo.RgErrMinValue;
            }
            else if (this.BaseInfo.RgErrMaxValue < rg)
            {
                rg = this.BaseInfo.RgErrMaxValue;
            }

            return this.RgErrInfos.CalculateValue2(rg);
        }

        #endregion

        #region GetVccFromVccEswOn, GetEswOnFromVccEswOn

        /// <summary>
        /// ESW(on) 値に対する VCC 値を取得します。
        /// </summary>
        /// <param name="eswOn">ESW(on) 値。</param>
        public decimal GetVccFromVccEswOn(decimal eswOn)
        {
            // The VCC tables get no clamping in either direction, even though the RG tables do.
            return this.VccEswOnInfos.CalculateValue1(eswOn);
        }

        /// <summary>
        /// VCC 値に対する ESW(on) 値を取得します。
        /// </summary>
        /// <param name="vcc">VCC 値。</param>
        public decimal GetEswOnFromVccEswOn(decimal vcc)
        {
            // Forwards vcc unchanged to CalculateValue2 of the ByTerminalSlope table.
            return this.VccEswOnInfos.CalculateValue2(vcc);
        }

        #endregion

        #region GetVccFromVccEswOff, GetEswOffFromVccEswOff

        /// <summary>
        /// ESW(off) 値に対する VCC 値を取得します。
        /// </summary>
        /// <param name="eswOff">ESW(off) 値。</param>
        public decimal GetVccFromVccEswOff(decimal eswOff)
        {
            // The VCC-ESW(off) pair mirrors the VCC-ESW(on) pair but reads its own table.
            return this.VccEswOffInfos.CalculateValue1(eswOff);
        }

        /// <summary>
        /// VCC 値に対する ESW(off) 値を取得します。
        /// </summary>
        /// <param name="vcc">VCC 値。</param>
        public decimal GetEswOffFromVccEswOff(decimal vcc)
        {
            return this.VccEswOffInfos.CalculateValue2(vcc);
        }

        #endregion

        #region GetVccFromVccErr, GetErrFromVccErr

        /// <summary>
        /// ERR 値に対する VCC 値を取得します。
        /// </summary>
        /// <param name="err">ERR 値。</param>
        public decimal GetVccFromVccErr(decimal err)
        {
            // The VCC-ERR lookups use the last of the eleven tables, again without clamping.
            return this.VccErrInfos.CalculateValue1(err);
        }

        /// <summary>
        /// VCC 値に対する ERR 値を取得します。
        /// </summary>
        /// <param name="vcc">VCC 値。</param>
        public decimal GetErrFromVccErr(decimal vcc)
        {
            // The reverse VCC-ERR lookup. Its result depends only on the table contents, which
            // Correct may have raised to the 0M floor.
            return this.VccErrInfos.CalculateValue2(vcc);
        }

        #endregion

        #endregion
    }
}
