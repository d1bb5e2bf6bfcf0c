/*
 * Base model of a power circuit. It owns its list of elements, a list of module slots, a
 * group-number list that runs parallel to the elements, and a map from element number to a
 * referenced element number. The constructor sizes all of these from the subclass's ModuleCount,
 * TransistorCount and DiodeCount, so every slot starts null and elements are laid out transistors
 * first, then diodes, each kind numbered from 1. Subclasses fill slots, groups and references
 * through the protected Base* accessors, while callers see read-only views. The range methods
 * combine the BaseInfo limits of the assigned modules and skip empty slots; the per-element
 * methods look up one transistor or diode by number and use its module.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 回路エンティティを表す抽象クラス。
    /// </summary>
    public abstract class CircuitEntity
    {
        /// <summary>
        /// 回路種別。
        /// </summary>
        private CircuitType _type;

        /// <summary>
        /// 回路素子。
        /// </summary>
        private List<CircuitElementEntity> _elements;

        /// <summary>
        /// 外部に公開する回路素子。
        /// </summary>
        private ReadOnlyCollection<CircuitElementEntity> _ifElements;

        /// <summary>
        /// モジュール。
        /// </summary>
        private List<ModuleEntity> _modules;

        /// <summary>
        /// 外部に公開するモジュール。
        /// </summary>
        private ReadOnlyCollection<ModuleEntity> _ifModules;

        /// <summary>
        /// 回路素子グループ番号。
        /// </summary>
        private List<int?> _elementGroupNumbers;

        /// <summary>
        /// 参照回路素子番号。
        /// </summary>
        private Dictionary<int, int?> _refElementNumbers;

        /// <summary>
        /// モジュール数を取得する。
        /// </summary>
        public abstract int ModuleCount { get; }

        /// <summary>
        /// トランジスタ数を取得する。
        /// </summary>
        public abstract int TransistorCount { get; }

        /// <summary>
        /// ダイオード数を取得する。
        /// </summary>
        public abstract int DiodeCount { get; }

        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        /// <param name="type">回路種別。</param>
        protected CircuitEntity(CircuitType type)
        {
            _elements = new List<CircuitElementEntity>();
            // ReadOnlyCollection wraps the list rather than copying it. Elements and Modules
            // therefore show changes made later through BaseElements and BaseModules, while
            // callers cannot add or remove items.
            _ifElements = new ReadOnlyCollection<CircuitElementEntity>(_elements);
            _modules = new List<ModuleEntity>();
            _ifModules = new ReadOnlyCollection<ModuleEntity>(_modules);
            _elementGroupNumbers = new List<int?>();
            _refElementNumbers = new Dictionary<int, int?>();

            // The type is validated by its setter, so an undefined CircuitType throws before any
            // element is created.
            Type = type;

            // ModuleCount, TransistorCount and DiodeCount are read through overrides while the
            // base constructor runs, before the subclass constructor body. An override must
            // therefore not rely on state that body sets.
            for (var i = 0; i < ModuleCount; i++)
            {
                // There is one null placeholder per slot, so subclasses can write slots by index
                // at once; with four slots, BaseModules[3] already exists.
                BaseModules.Add(null);
            }

            for (var i = 0; i < TransistorCount; i++)
            {
                // Transistors are numbered 1..TransistorCount and named Tr1, Tr2 and so on. With 4
                // transistors they fill list positions 0–3.
                var number = i + 1;
                var name = string.Format("Tr{0}", number);
                BaseElements.Add(CircuitElementFactory.Create(CircuitElementType.Transistor, number, name, this));
                // Group numbers grow in step with BaseElements, so position i of both lists
                // describes the same element, starting with no group.
                BaseElementGroupNumbers.Add(null);
            }

            for (var i = 0; i < DiodeCount; i++)
            {
                // Diode numbering restarts at 1, so a diode can share a number with a transistor.
                // With 4 transistors and 6 diodes, Di1 sits at position 4 and Di6 at position 9.
                var number = i + 1;
                var name = string.Format("Di{0}", number);
                BaseElements.Add(CircuitElementFactory.Create(CircuitElementType.Diode, number, name, this));
                BaseElementGroupNumbers.Add(null);
                // Reference entries are keyed by number, not by position, and are added only in
                // this diode loop. The keys are 1..DiodeCount and each starts as null.
                BaseRefElementNumbers.Add(number, null);
            }
        }

        /// <summary>
        /// 回路種別を取得する。
        /// </summary>
        /// <exception cref="InvalidEnumArgumentException">
        /// 不正な列挙体の値が設定されようとした場合にスローされる。
        /// </exception>
        public CircuitType Type
        {
            get { return _type; }
            private set
            {
                // Rejects an integer cast to CircuitType that matches no declared member.
                if (!Enum.IsDefined(typeof(CircuitType), value))
                {
                    throw new InvalidEnumArgumentException("Type", (int)value, typeof(CircuitType));
                }
                if (value == _type) return;
                
                _type = value;
            }
        }

        /// <summary>
        /// 回路素子を取得する。
        /// </summary>
        public IList<CircuitElementEntity> Elements
        {
            get { return _ifElements; }
        }

        /// <summary>
        /// トランジスタを取得する。
        /// </summary>
        public IList<TransistorEntity> Transistors
        {
            // Builds a new read-only snapshot on every read, filtered by runtime type. A list
            // already returned does not reflect later element changes.
            get { return _elements.OfType<TransistorEntity>().ToList().AsReadOnly(); }
        }

        /// <summary>
        /// ダイオードを取得する。
        /// </summary>
        public IList<DiodeEntity> Diodes
        {
            get { return _elements.OfType<DiodeEntity>().ToList().AsReadOnly(); }
        }

        /// <summary>
        /// 回路素子を取得する。
        /// </summary>
        protected List<CircuitElementEntity> BaseElements
        {
            // Exposes the mutable list itself. Subclasses read elements at fixed positions, so
            // inserting or reordering here would shift what those positions mean.
            get { return _elements; }
        }

        /// <summary>
        /// モジュールを取得する。
        /// </summary>
        public IList<ModuleEntity> Modules
        {
            get { return _ifModules; }
        }

        /// <summary>
        /// モジュールを取得する。
        /// </summary>
        protected List<ModuleEntity> BaseModules
        {
            get { return _modules; }
        }

        /// <summary>
        /// 回路素子グループ番号を取得する。
        /// </summary>
        protected List<int?> BaseElementGroupNumbers
        {
            get { return _elementGroupNumbers; }
        }

        /// <summary>
        /// 参照回路素子番号を取得する。
        /// </summary>
        protected Dictionary<int, int?> BaseRefElementNumbers
        {
            get { return _refElementNumbers; }
        }

        /// <summary>
        /// Vcc の値の範囲の下限値を取得する。
        /// </summary>
        /// <returns>値。</returns>
        public decimal GetVccValueLowerRange()
        {
            // The lower bound is the highest module minimum, so the value suits every assigned
            // module; empty slots contribute decimal.MinValue and never win. If all slots are
            // empty the result is decimal.MinValue. If there are zero slots, Max has no elements
            // and throws InvalidOperationException.
            return Modules.Max(item => (item != null) ? item.BaseInfo.VccMinValue : decimal.MinValue);
        }

        /// <summary>
        /// Vcc 値の範囲の上限値を取得する。
        /// </summary>
        /// <returns>値。</returns>
        public decimal GetVccValueUpperRange()
        {
            // Starts unbounded, so a circuit whose slots are all empty returns decimal.MaxValue.
            var result = decimal.MaxValue;
            for (var i = 0; i < Modules.Count; i++)
            {
                var item = Modules[i];
                if (item != null)
                {
                    var number = i + 1;
                    // Each module's maximum is scaled by its slot's factor, using the 1-based slot
                    // number, before the smallest is kept. For example, with a scale of 2, maxima
                    // of 600 and 900 become 1200 and 1800, so the result is 1200.
                    result = Math.Min(result, item.BaseInfo.VccMaxValue * GetVccMaxRangeScale(number));
                }
            }
            return result;
        }

        /// <summary>
        /// Io 値の範囲の上限値を取得する。
        /// </summary>
        /// <returns>値。</returns>
        public decimal GetIoValueUpperRange()
        {
            // The tightest upper bound is the smallest IcpDisplayMaxValue among assigned modules;
            // empty slots give decimal.MaxValue. With zero slots, Min throws
            // InvalidOperationException.
            return Modules.Min(item => (item != null) ? item.BaseInfo.IcpDisplayMaxValue : decimal.MaxValue);
        }

        /// <summary>
        /// Fc 値の範囲の下限値を取得する。
        /// </summary>
        /// <returns>値。</returns>
        public decimal GetFcValueLowerRange()
        {
            // The highest FswMinValue wins, so the lower bound suits every assigned module; empty
            // slots give decimal.MinValue.
            return Modules.Max(item => (item != null) ? item.BaseInfo.FswMinValue : decimal.MinValue);
        }

        /// <summary>
        /// Fc 値の範囲の上限値を取得する。
        /// </summary>
        /// <returns>値。</returns>
        public decimal GetFcValueUpperRange()
        {
            // Each module contributes the lower of its FswMaxValue and FcDisplayMaxValue, and then
            // the smallest across modules wins. For example, limits (20, 30) and (25, 15) give 20
            // and 15, so the result is 15.
            return Modules.Min(item => (item != null) ? Math.Min(item.BaseInfo.FswMaxValue, item.BaseInfo.FcDisplayMaxValue) : decimal.MaxValue);
        }

        /// <summary>
        /// トランジスタの RgOn 値の範囲の下限値を取得する。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>値。</returns>
        /// <exception cref="ArgumentException">
        /// 条件に一致するトランジスタが見つからない場合にスローされる。
        /// </exception>
        public decimal GetTransistorRgOnValueLowerRange(int number)
        {
            // Only transistors are searched, so a diode with the same number is never matched. A
            // number with no transistor throws ArgumentException.
            var transistor = FindTransistorByNumber(number);
            if (transistor == null)
            {
                throw new ArgumentException("不正な値です。", "number");
            }

            // A transistor without a module is unconstrained, so its lower bound is
            // decimal.MinValue; the matching upper-range method returns decimal.MaxValue.
            if (transistor.Module == null)
            {
                return decimal.MinValue;
            }

            return transistor.Module.BaseInfo.RgOnMinValue;
        }

        /// <summary>
        /// トランジスタの RgOn 値の範囲の上限値を取得する。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>値。</returns>
        /// <exception cref="ArgumentException">
        /// 条件に一致するトランジスタが見つからない場合にスローされる。
        /// </exception>
        public decimal GetTransistorRgOnValueUpperRange(int number)
        {
            // This uses the same lookup as the lower bound, so an unknown number throws here too,
            // and a missing module gives decimal.MaxValue.
            var transistor = FindTransistorByNumber(number);
            if (transistor == null)
            {
                throw new ArgumentException("不正な値です。", "number");
            }

            if (transistor.Module == null)
            {
                return decimal.MaxValue;
            }

            return transistor.Module.BaseInfo.RgOnMaxValue;
        }

        /// <summary>
        /// トランジスタの RgOff 値の範囲の下限値を取得する。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>値。</returns>
        /// <exception cref="ArgumentException">
        /// 条件に一致するトランジスタが見つからない場合にスローされる。
        /// </exception>
        public decimal GetTransistorRgOffValueLowerRange(int number)
        {
            // The RgOff limits follow the same pattern as RgOn: look up the transistor by number,
            // then read the limit from its module's BaseInfo.
            var transistor = FindTransistorByNumber(number);
            if (transistor == null)
            {
                throw new ArgumentException("不正な値です。", "number");
            }

            if (transistor.Module == null)
            {
                return decimal.MinValue;
            }

            return transistor.Module.BaseInfo.RgOffMinValue;
        }

        /// <summary>
        /// トランジスタの RgOff 値の範囲の上限値を取得する。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>値。</returns>
        /// <exception cref="ArgumentException">
        /// 条件に一致するトランジスタが見つからない場合にスローされる。
        /// </exception>
        public decimal GetTransistorRgOffValueUpperRange(int number)
        {
            var transistor = FindTransistorByNumber(number);
            if (transistor == null)
            {
                throw new ArgumentException("不正な値です。", "number");
            }

            if (transistor.Module == null)
            {
                return decimal.MaxValue;
            }

            return transistor.Module.BaseInfo.RgOffMaxValue;
        }

        /// <summary>
        /// トランジスタの Tf 値の範囲の下限値を取得する。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>値。</returns>
        /// <exception cref="ArgumentException">
        /// 条件に一致するトランジスタが見つからない場合にスローされる。
        /// </exception>
        public decimal GetTransistorTfValueLowerRange(int number)
        {
            // The transistor Tf range reads the same BaseInfo fields as the diode Tf range; only
            // the element lookup differs.
            var transistor = FindTransistorByNumber(number);
            if (transistor == null)
            {
                throw new ArgumentException("不正な値です。", "number");
            }

            if (transistor.Module == null)
            {
                return decimal.MinValue;
            }

            return transistor.Module.BaseInfo.TfMinValue;
        }

        /// <summary>
        /// トランジスタの Tf 値の範囲の上限値を取得する。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>値。</returns>
        /// <exception cref="ArgumentException">
        /// 条件に一致するトランジスタが見つからない場合にスローされる。
        /// </exception>
        public decimal GetTransistorTfValueUpperRange(int number)
        {
            var transistor = FindTransistorByNumber(number);
            if (transistor == null)
            {
                throw new ArgumentException("不正な値です。", "number");
            }

            if (transistor.Module == null)
            {
                return decimal.MaxValue;
            }

            return transistor.Module.BaseInfo.TfMaxValue;
        }

        /// <summary>
        /// ダイオードの Tf 値の範囲の下限値を取得する。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>値。</returns>
        /// <exception cref="ArgumentException">
        /// 条件に一致するダイオードが見つからない場合にスローされる。
        /// </exception>
        public decimal GetDiodeTfValueLowerRange(int number)
        {
            // Only diodes are searched, so number 1 here means Di1 even when a Tr1 also exists.
            var diode = FindDiodeByNumber(number);
            if (diode == null)
            {
                throw new ArgumentException("不正な値です。", "number");
            }

            if (diode.Module == null)
            {
                return decimal.MinValue;
            }

            return diode.Module.BaseInfo.TfMinValue;
        }

        /// <summary>
        /// ダイオードの Tf 値の範囲の上限値を取得する。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>値。</returns>
        /// <exception cref="ArgumentException">
        /// 条件に一致するダイオードが見つからない場合にスローされる。
        /// </exception>
        public decimal GetDiodeTfValueUpperRange(int number)
        {
            // A diode without a module gives decimal.MaxValue, which leaves the range open-ended.
            var diode = FindDiodeByNumber(number);
            if (diode == null)
            {
                throw new ArgumentException("不正な値です。", "number");
            }

            if (diode.Module == null)
            {
                return decimal.MaxValue;
            }

            return diode.Module.BaseInfo.TfMaxValue;
        }

        /// <summary>
        /// Vcc 値の範囲の拡大率を取得する。
        /// </summary>
        /// <param name="moduleNumber">モジュール番号。</param>
        /// <returns>拡大率。</returns>
        public virtual decimal GetVccMaxRangeScale(int moduleNumber)
        {
            // The default scale of 1 leaves VccMaxValue unchanged in GetVccValueUpperRange.
            // Subclasses can override it per 1-based slot number.
            return 1m;
        }

        /// <summary>
        /// 指定した番号に一致するトランジスタを取得する。一致する番号が見つからない場合は null を返す。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>トランジスタ。</returns>
        private TransistorEntity FindTransistorByNumber(int number)
        {
            // Scans a fresh snapshot on each call. FirstOrDefault yields null when there is no
            // match, and every caller turns that null into an ArgumentException.
            return Transistors.FirstOrDefault(item => item.Number == number);
        }

        /// <summary>
        /// 指定した番号に一致するダイオードを取得する。一致する番号が見つからない場合は null を返す。
        /// </summary>
        /// <param name="number">番号。</param>
        /// <returns>ダイオード。</returns>
        private DiodeEntity FindDiodeByNumber(int number)
        {
            return Diodes.FirstOrDefault(item => item.Number == number);
        }

        /// <summary>
        /// 同一グループの素子番号列を取得する。null は含まれない。
        /// </summary>
        /// <param name="number">回路素子番号。</param>
        /// <returns>素子番号列。</returns>
        public IList<int> GetElementGroupMemberNumbers(int number)
        {
            var result = new List<int>();
            // Every element with a matching number is examined, and transistors and diodes share
            // numbers, so asking for 1 gathers the groups of both Tr1 and Di1.
            for (var i = 0; i < BaseElements.Count; i++)
            {
                if (BaseElements[i].Number == number)
                {
                    var groupNumber = BaseElementGroupNumbers[i];
                    if (groupNumber != null)
                    {
                        for (var j = 0; j < BaseElementGroupNumbers.Count; j++)
                        {
                            var item = BaseElementGroupNumbers[j];
                            // A null entry never equals a non-null group, and Contains keeps each
                            // number once. For example, if Tr1, Di1 and Di5 share group 1, asking
                            // for 1 adds 1 for Tr1, skips Di1's 1, adds 5 for Di5, and yields [1,
                            // 5].
                            if ((item == groupNumber) && (!result.Contains(BaseElements[j].Number)))
                            {
                                result.Add(BaseElements[j].Number);
                            }
                        }
                    }
                }
            }
            // The list is empty when no element has the number or when the matching elements have
            // no group.
            return result;
        }

        /// <summary>
        /// 回路素子番号に対応する参照回路素子番号を取得する。
        /// </summary>
        /// <param name="number">回路素子番号。</param>
        /// <returns>参照回路素子番号。</returns>
        public int? GetRefElementNumber(int number)
        {
            // The Dictionary indexer throws KeyNotFoundException for a number outside the keys
            // 1..DiodeCount added by the constructor. A present key can still map to null.
            return BaseRefElementNumbers[number];
        }
    }
}
