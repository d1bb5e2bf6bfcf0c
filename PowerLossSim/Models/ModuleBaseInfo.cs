/*
 * Stores the base data of one module as a flat set of values owned by a ModuleEntity. The data
 * covers operating values with matching Min and Max limits, thermal resistances, display maxima,
 * two groups of coefficients, two path strings and rated values. The owner is fixed in the
 * constructor and cannot be null. Every other stored member is a public read-write property whose
 * only guard skips writes equal to the stored value. A new instance holds zero in every number and
 * null in both paths until its properties are set. RgErrMaxValue and RgErrMinValue hold no data of
 * their own and mirror the RgOn limits.
 */
using System;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    ///**************************************************************************************
    /// <summary>
    /// モジュールの基本情報
    /// </summary>
    ///**************************************************************************************
    public class ModuleBaseInfo
    {
        /// <summary>
        /// Set once, from the constructor, through the private Owner setter; nothing else in this
        /// class changes it.
        /// </summary>
        private ModuleEntity _owner;
        private decimal _icpValue;
        private decimal _vccValue;
        private decimal _fswValue;
        private decimal _tfValue;
        private decimal _rgOnValue;
        private decimal _rgOffValue;
        private decimal _pfValue;
        private decimal _icpMaxValue;
        private decimal _icpMinValue;
        private decimal _vccMaxValue;
        private decimal _vccMinValue;
        private decimal _fswMaxValue;
        private decimal _fswMinValue;
        private decimal _tfMaxValue;
        private decimal _tfMinValue;
        private decimal _rgOnMaxValue;
        private decimal _rgOnMinValue;
        private decimal _rgOffMaxValue;
        private decimal _rgOffMinValue;
        private decimal _pfMaxValue;
        private decimal _pfMinValue;
        /// <summary>
        /// ElementNumber and InterpolationDegree are the only int members; apart from the owner and
        /// the two paths, all other fields are decimals.
        /// </summary>
        private int _elementNumber;
        private decimal _rthTrValue;
        private decimal _rthDiValue;
        private decimal _rthCFValue;
        private decimal _icpDisplayMaxValue;
        private decimal _fcDisplayMaxValue;
        private decimal _foValue;
        private decimal _foMaxValue;
        private decimal _foMinValue;
        private int _interpolationDegree;
        private decimal _r1TrPerR0Value;
        private decimal _r2TrPerJ0Value;
        private decimal _r3TrPerT0Value;
        private decimal _r4TrPerR1Value;
        private decimal _t1TrPerJ1Value;
        private decimal _t2TrPerT1Value;
        private decimal _t3TrValue;
        private decimal _t4TrValue;
        private decimal _r1aDiPerRd0Value;
        private decimal _r2aDiPerJd0Value;
        private decimal _r3aDiPerTd0Value;
        private decimal _r4aDiPerRd1Value;
        private decimal _t1aDiPerJd1Value;
        private decimal _t2aDiPerTd1Value;
        private decimal _t3aDiValue;
        private decimal _t4aDiValue;
        private string _pathJa;
        private string _pathEn;
        private decimal _thermalContactResistance;
        private decimal _ratedVoltage;
        private decimal _ratedCurrent;

        /// <exception cref="System.ArgumentNullException"><paramref name="owner"/> is null.</exception>
        public ModuleBaseInfo(ModuleEntity owner)
        {
            // Owner is assigned first, so a null owner throws ArgumentNullException before any
            // other value is touched.
            Owner = owner;
            // Each field already holds zero, so these writes stop at the setters' equality guards.
            // They leave the object all zero and make the starting values explicit.
            IcpValue = 0M;
            VccValue = 0M;
            FswValue = 0M;
            TfValue = 0M;
            RgOnValue = 0M;
            RgOffValue = 0M;
            PfValue = 0M;
            IcpMaxValue = 0M;
            IcpMinValue = 0M;
            VccMaxValue = 0M;
            VccMinValue = 0M;
            FswMaxValue = 0M;
            FswMinValue = 0M;
            TfMaxValue = 0M;
            TfMinValue = 0M;
            RgOnMaxValue = 0M;
            RgOnMinValue = 0M;
            RgOffMaxValue = 0M;
            RgOffMinValue = 0M;
            PfMaxValue = 0M;
            PfMinValue = 0M;
            ElementNumber = 0;
            RthTrValue = 0M;
            RthDiValue = 0M;
            RthCFValue = 0M;
            IcpDisplayMaxValue = 0M;
            FcDisplayMaxValue = 0M;
            FoValue = 0M;
            FoMaxValue = 0M;
            FoMinValue = 0M;
            InterpolationDegree = 0;
            R1TrPerR0Value = 0M;
            R2TrPerJ0Value = 0M;
            R3TrPerT0Value = 0M;
            R4TrPerR1Value = 0M;
            T1TrPerJ1Value = 0M;
            T2TrPerT1Value = 0M;
            T3TrValue = 0M;
            T4TrValue = 0M;
            R1aDiPerRd0Value = 0M;
            R2aDiPerJd0Value = 0M;
            R3aDiPerTd0Value = 0M;
            R4aDiPerRd1Value = 0M;
            T1aDiPerJd1Value = 0M;
            T2aDiPerTd1Value = 0M;
            T3aDiValue = 0M;
            T4aDiValue = 0M;
            // The paths start as null rather than as empty strings, so readers must allow for null
            // until they are set.
            PathJa = null;
            PathEn = null;
            ThermalContactResistanceValue = 0M;
            RatedVoltageValue = 0M;
            RatedCurrentValue = 0M;
        }

        /// <summary>
        /// Only this class can set the owner. A null value throws with the parameter name "Owner",
        /// and passing the instance already held returns without change.
        /// </summary>
        public ModuleEntity Owner
        {
            get { return _owner; }
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Owner");
                }
                // Identity, not Equals, decides whether the owner is the same, so any other
                // instance is stored.
                if (ReferenceEquals(value, _owner))
                {
                    return;
                }

                _owner = value;
            }
        }

        public decimal IcpValue
        {
            get { return _icpValue; }
            set
            {
                // Decimal comparison ignores trailing zeros, so writing 2.50 over a stored 2.5
                // returns here and keeps the old scale. The same holds for every decimal setter in
                // this class.
                if (value == _icpValue)
                {
                    return;
                }

                _icpValue = value;
            }
        }

        /// <summary>
        /// VccValue is stored apart from VccMinValue and VccMaxValue; setting it does not compare
        /// it with them, and the same is true of the other operating values.
        /// </summary>
        public decimal VccValue
        {
            get { return _vccValue; }
            set
            {
                if (value == _vccValue)
                {
                    return;
                }

                _vccValue = value;
            }
        }

        public decimal FswValue
        {
            get { return _fswValue; }
            set
            {
                if (value == _fswValue)
                {
                    return;
                }

                _fswValue = value;
            }
        }

        public decimal TfValue
        {
            get { return _tfValue; }
            set
            {
                if (value == _tfValue)
                {
                    return;
                }

                _tfValue = value;
            }
        }

        /// <summary>
        /// RgOnValue and RgOffValue are independent; only the RgOn limits feed the RgErr properties
        /// further down.
        /// </summary>
        public decimal RgOnValue
        {
            get { return _rgOnValue; }
            set
            {
                if (value == _rgOnValue)
                {
                    return;
                }

                _rgOnValue = value;
            }
        }

        public decimal RgOffValue
        {
            get { return _rgOffValue; }
            set
            {
                if (value == _rgOffValue)
                {
                    return;
                }

                _rgOffValue = value;
            }
        }

        /// <summary>
        /// This class never compares PfValue with PfMinValue or PfMaxValue; each is simply stored.
        /// </summary>
        public decimal PfValue
        {
            get { return _pfValue; }
            set
            {
                if (value == _pfValue)
                {
                    return;
                }

                _pfValue = value;
            }
        }

        /// <summary>
        /// Each Min and Max pair is stored independently. Nothing here keeps the minimum at or
        /// below the maximum, or keeps the matching value between them, so any range check is the
        /// reader's work.
        /// </summary>
        public decimal IcpMaxValue
        {
            get { return _icpMaxValue; }
            set
            {
                if (value == _icpMaxValue)
                {
                    return;
                }

                _icpMaxValue = value;
            }
        }

        public decimal IcpMinValue
        {
            get { return _icpMinValue; }
            set
            {
                if (value == _icpMinValue)
                {
                    return;
                }

                _icpMinValue = value;
            }
        }

        public decimal VccMaxValue
        {
            get { return _vccMaxValue; }
            set
            {
                if (value == _vccMaxValue)
                {
                    return;
                }

                _vccMaxValue = value;
            }
        }

        public decimal VccMinValue
        {
            get { return _vccMinValue; }
            set
            {
                if (value == _vccMinValue)
                {
                    return;
                }

                _vccMinValue = value;
            }
        }

        public decimal FswMaxValue
        {
            get { return _fswMaxValue; }
            set
            {
                if (value == _fswMaxValue)
                {
                    return;
                }

                _fswMaxValue = value;
            }
        }

        public decimal FswMinValue
        {
            get { return _fswMinValue; }
            set
            {
                if (value == _fswMinValue)
                {
                    return;
                }

                _fswMinValue = value;
            }
        }

        public decimal TfMaxValue
        {
            get { return _tfMaxValue; }
            set
            {
                if (value == _tfMaxValue)
                {
                    return;
                }

                _tfMaxValue = value;
            }
        }

        public decimal TfMinValue
        {
            get { return _tfMinValue; }
            set
            {
                if (value == _tfMinValue)
                {
                    return;
                }

                _tfMinValue = value;
            }
        }

        public decimal RgOnMaxValue
        {
            get { return _rgOnMaxValue; }
            set
            {
                if (value == _rgOnMaxValue)
                {
                    return;
                }

                _rgOnMaxValue = value;
            }
        }

        public decimal RgOnMinValue
        {
            get { return _rgOnMinValue; }
            set
            {
                if (value == _rgOnMinValue)
                {
                    return;
                }

                _rgOnMinValue = value;
            }
        }

        public decimal RgOffMaxValue
        {
            get { return _rgOffMaxValue; }
            set
            {
                if (value == _rgOffMaxValue)
                {
                    return;
                }

                _rgOffMaxValue = value;
            }
        }

        public decimal RgOffMinValue
        {
            get { return _rgOffMinValue; }
            set
            {
                if (value == _rgOffMinValue)
                {
                    return;
                }

                _rgOffMinValue = value;
            }
        }

        /// <summary>
        /// Has no field of its own and returns RgOnMaxValue, so a change to RgOnMaxValue shows here
        /// at once. It cannot be set separately.
        /// </summary>
        public decimal RgErrMaxValue
        {
            get { return RgOnMaxValue; }
        }

        /// <summary>
        /// Mirrors RgOnMinValue the same way; RgOffMinValue plays no part in it.
        /// </summary>
        public decimal RgErrMinValue
        {
            get { return RgOnMinValue; }
        }

        public decimal PfMaxValue
        {
            get { return _pfMaxValue; }
            set
            {
                if (value == _pfMaxValue)
                {
                    return;
                }

                _pfMaxValue = value;
            }
        }

        public decimal PfMinValue
        {
            get { return _pfMinValue; }
            set
            {
                if (value == _pfMinValue)
                {
                    return;
                }

                _pfMinValue = value;
            }
        }

        /// <summary>
        /// An int with no range check, so zero and negative values are stored and returned as
        /// written.
        /// </summary>
        public int ElementNumber
        {
            get { return _elementNumber; }
            set
            {
                if (value == _elementNumber)
                {
                    return;
                }

                _elementNumber = value;
            }
        }

        /// <summary>
        /// The three thermal resistance values are stored numbers only; nothing in this class
        /// derives one from another.
        /// </summary>
        public decimal RthTrValue
        {
            get { return _rthTrValue; }
            set
            {
                if (value == _rthTrValue)
                {
                    return;
                }

                _rthTrValue = value;
            }
        }

        public decimal RthDiValue
        {
            get { return _rthDiValue; }
            set
            {
                if (value == _rthDiValue)
                {
                    return;
                }

                _rthDiValue = value;
            }
        }

        public decimal RthCFValue
        {
            get { return _rthCFValue; }
            set
            {
                if (value == _rthCFValue)
                {
                    return;
                }

                _rthCFValue = value;
            }
        }

        /// <summary>
        /// Display maxima are stored apart from the Min and Max limits above, so IcpDisplayMaxValue
        /// need not equal IcpMaxValue.
        /// </summary>
        public decimal IcpDisplayMaxValue
        {
            get { return _icpDisplayMaxValue; }
            set
            {
                if (value == _icpDisplayMaxValue)
                {
                    return;
                }

                _icpDisplayMaxValue = value;
            }
        }

        /// <summary>
        /// FcDisplayMaxValue is the only Fc member in this class; no Fc value or Fc limits are
        /// stored here.
        /// </summary>
        public decimal FcDisplayMaxValue
        {
            get { return _fcDisplayMaxValue; }
            set
            {
                if (value == _fcDisplayMaxValue)
                {
                    return;
                }

                _fcDisplayMaxValue = value;
            }
        }

        /// <summary>
        /// FoValue follows the pattern of the other operating values, with FoMinValue and
        /// FoMaxValue stored beside it and never compared with it.
        /// </summary>
        public decimal FoValue
        {
            get { return _foValue; }
            set
            {
                if (value == _foValue)
                {
                    return;
                }

                _foValue = value;
            }
        }

        public decimal FoMaxValue
        {
            get { return _foMaxValue; }
            set
            {
                if (value == _foMaxValue)
                {
                    return;
                }

                _foMaxValue = value;
            }
        }

        public decimal FoMinValue
        {
            get { return _foMinValue; }
            set
            {
                if (value == _foMinValue)
                {
                    return;
                }

                _foMinValue = value;
            }
        }

        /// <summary>
        /// Another unchecked int; any value, including the zero set by the constructor, is returned
        /// as set.
        /// </summary>
        public int InterpolationDegree
        {
            get { return _interpolationDegree; }
            set
            {
                if (value == _interpolationDegree)
                {
                    return;
                }

                _interpolationDegree = value;
            }
        }

        /// <summary>
        /// First of eight coefficient properties with Tr in their names, running to T4TrValue. Each
        /// is an independent decimal with no range check and no link to the others.
        /// </summary>
        public decimal R1TrPerR0Value
        {
            get { return _r1TrPerR0Value; }
            set
            {
                if (value == _r1TrPerR0Value)
                {
                    return;
                }

                _r1TrPerR0Value = value;
            }
        }

        public decimal R2TrPerJ0Value
        {
            get { return _r2TrPerJ0Value; }
            set
            {
                if (value == _r2TrPerJ0Value)
                {
                    return;
                }

                _r2TrPerJ0Value = value;
            }
        }

        public decimal R3TrPerT0Value
        {
            get { return _r3TrPerT0Value; }
            set
            {
                if (value == _r3TrPerT0Value)
                {
                    return;
                }

                _r3TrPerT0Value = value;
            }
        }

        public decimal R4TrPerR1Value
        {
            get { return _r4TrPerR1Value; }
            set
            {
                if (value == _r4TrPerR1Value)
                {
                    return;
                }

                _r4TrPerR1Value = value;
            }
        }

        public decimal T1TrPerJ1Value
        {
            get { return _t1TrPerJ1Value; }
            set
            {
                if (value == _t1TrPerJ1Value)
                {
                    return;
                }

                _t1TrPerJ1Value = value;
            }
        }

        public decimal T2TrPerT1Value
        {
            get { return _t2TrPerT1Value; }
            set
            {
                if (value == _t2TrPerT1Value)
                {
                    return;
                }

                _t2TrPerT1Value = value;
            }
        }

        public decimal T3TrValue
        {
            get { return _t3TrValue; }
            set
            {
                if (value == _t3TrValue)
                {
                    return;
                }

                _t3TrValue = value;
            }
        }

        public decimal T4TrValue
        {
            get { return _t4TrValue; }
            set
            {
                if (value == _t4TrValue)
                {
                    return;
                }

                _t4TrValue = value;
            }
        }

        /// <summary>
        /// First of the eight Di counterparts, running to T4aDiValue, with the same storage as the
        /// Tr group and no link between the two groups.
        /// </summary>
        public decimal R1aDiPerRd0Value
        {
            get { return _r1aDiPerRd0Value; }
            set
            {
                if (value == _r1aDiPerRd0Value)
                {
                    return;
                }

                _r1aDiPerRd0Value = value;
            }
        }

        public decimal R2aDiPerJd0Value
        {
            get { return _r2aDiPerJd0Value; }
            set
            {
                if (value == _r2aDiPerJd0Value)
                {
                    return;
                }

                _r2aDiPerJd0Value = value;
            }
        }

        public decimal R3aDiPerTd0Value
        {
            get { return _r3aDiPerTd0Value; }
            set
            {
                if (value == _r3aDiPerTd0Value)
                {
                    return;
                }

                _r3aDiPerTd0Value = value;
            }
        }

        public decimal R4aDiPerRd1Value
        {
            get { return _r4aDiPerRd1Value; }
            set
            {
                if (value == _r4aDiPerRd1Value)
                {
                    return;
                }

                _r4aDiPerRd1Value = value;
            }
        }

        public decimal T1aDiPerJd1Value
        {
            get { return _t1aDiPerJd1Value; }
            set
            {
                if (value == _t1aDiPerJd1Value)
                {
                    return;
                }

                _t1aDiPerJd1Value = value;
            }
        }

        public decimal T2aDiPerTd1Value
        {
            get { return _t2aDiPerTd1Value; }
            set
            {
                if (value == _t2aDiPerTd1Value)
                {
                    return;
                }

                _t2aDiPerTd1Value = value;
            }
        }

        public decimal T3aDiValue
        {
            get { return _t3aDiValue; }
            set
            {
                if (value == _t3aDiValue)
                {
                    return;
                }

                _t3aDiValue = value;
            }
        }

        public decimal T4aDiValue
        {
            get { return _t4aDiValue; }
            set
            {
                if (value == _t4aDiValue)
                {
                    return;
                }

                _t4aDiValue = value;
            }
        }

        /// <summary>
        /// String == compares contents, so writing an equal string held in another object keeps the
        /// reference already stored. Null can be written and read back.
        /// </summary>
        public string PathJa
        {
            get { return _pathJa; }
            set
            {
                if (value == _pathJa)
                {
                    return;
                }

                _pathJa = value;
            }
        }

        /// <summary>
        /// Kept apart from PathJa; neither path is checked for format or existence here.
        /// </summary>
        public string PathEn
        {
            get { return _pathEn; }
            set
            {
                if (value == _pathEn)
                {
                    return;
                }

                _pathEn = value;
            }
        }

        /// <summary>
        /// Backed by the field _thermalContactResistance, whose name lacks the Value suffix that
        /// the property has.
        /// </summary>
        public decimal ThermalContactResistanceValue
        {
            get { return _thermalContactResistance; }
            set
            {
                if (value == _thermalContactResistance)
                {
                    return;
                }

                _thermalContactResistance = value;
            }
        }

        /// <summary>
        /// 定格VCE値を取得、設定する。
        /// </summary>
        public decimal RatedVoltageValue
        {
            get { return _ratedVoltage; }
            set
            {
                if (value == _ratedVoltage)
                {
                    return;
                }

                // Like every setter here, this stores any decimal, including zero or negative
                // values.
                _ratedVoltage = value;
            }
        }

        /// <summary>
        /// 定格IC値を取得、設定する。
        /// </summary>
        public decimal RatedCurrentValue
        {
            get { return _ratedCurrent; }
            set
            {
                if (value == _ratedCurrent)
                {
                    return;
                }

                // No link to RatedVoltageValue or to the Icp limits; each rated value is stored on
                // its own.
                _ratedCurrent = value;
            }
        }
    }
}
