/*
 * Collects the modules read from a data file and indexes them by division and series.
 * RegisterModule is the only way to add entries. It adds the module, adds that module's series the
 * first time its division and series names appear, and adds its division if that is new too. The
 * three lists are exposed only as read-only live views, and the Find methods search them linearly
 * for the first match. The version string is parsed on demand by one regular expression, and
 * Correct and TryCorrect ask every registered module, in registration order, to correct itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

using Jp.Co.GalleRex.PowerLossSim.Utility;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    ///**************************************************************************************
    /// <summary>
    /// データファイルエンティティを表します。
    /// </summary>
    ///**************************************************************************************
    public class ModuleDataEntity
    {
        private string _version;
        private string _copyright;
        private string _dataSheetUrlJa;
        private string _dataSheetUrlEn;

        /// <summary>
        /// Each list gets a read-only wrapper in the constructor, and callers see only the
        /// wrappers, so only this class changes the lists.
        /// </summary>
        private List<ModuleDivisionEntity> _divisions;
        private IList<ModuleDivisionEntity> _ifDivisions;
        private List<ModuleSeriesEntity> _series;
        private IList<ModuleSeriesEntity> _ifSeries;
        private List<ModuleEntity> _modules;
        private IList<ModuleEntity> _ifModules;

        /// <exception cref="System.ArgumentNullException"><paramref name="value"/> is null.</exception>
        public static bool IsValidVersion(string value)
        {
            // Null throws rather than returning false, so callers must check for null first.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            return VersionRegex.IsMatch(value);
        }

        /// <summary>
        /// Both groups use a greedy .*, so "Program_Version=1.2;Data_Version=3" gives "1.2" and
        /// "3". If ";Data_Version=" occurs twice, the first group runs up to the last occurrence.
        /// </summary>
        private static readonly Regex VersionRegex = new Regex(@"^Program_Version=(?<ProgramVersion>.*);Data_Version=(?<DataVersion>.*)$");

        /// <exception cref="System.ArgumentNullException"><paramref name="value"/> is null.</exception>
        public static bool IsValidDataSheetUrl(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (value.StartsWith("http://"))
            {
                return true;
            }
            if (value.StartsWith("https://"))
            {
                return true;
            }

            return false;
        }

        public ModuleDataEntity()
        {
            _divisions = new List<ModuleDivisionEntity>();
            _ifDivisions = new ReadOnlyCollection<ModuleDivisionEntity>(_divisions);
            _series = new List<ModuleSeriesEntity>();
            _ifSeries = new ReadOnlyCollection<ModuleSeriesEntity>(_series);
            _modules = new List<ModuleEntity>();
            _ifModules = new ReadOnlyCollection<ModuleEntity>(_modules);

            // Version starts as null, so ProgramVersion and DataVersion return null until it is
            // set.
            Version = null;
            Copyright = null;
            DataSheetUrlJa = null;
            DataSheetUrlEn = null;
        }

        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                if (value == _version)
                {
                    return;
                }

                _version = value;
            }
        }

        public string ProgramVersion
        {
            get
            {
                if (Version == null)
                {
                    return null;
                }

                // Parsed on every read, not cached; a Version that does not match the pattern
                // gives null rather than an empty string.
                var match = VersionRegex.Match(Version);
                if (!match.Success)
                {
                    return null;
                }

                return match.Groups["ProgramVersion"].Value;
            }
        }

        public string DataVersion
        {
            get
            {
                if (Version == null)
                {
                    return null;
                }

                var match = VersionRegex.Match(Version);
                if (!match.Success)
                {
                    return null;
                }

                return match.Groups["DataVersion"].Value;
            }
        }

        public string Copyright
        {
            get
            {
                return _copyright;
            }
            set
            {
                if (value == _copyright)
                {
                    return;
                }

                _copyright = value;
            }
        }

        public string DataSheetUrlJa
        {
            get
            {
                return _dataSheetUrlJa;
            }
            set
            {
                if (value == _dataSheetUrlJa)
                {
                    return;
                }

                _dataSheetUrlJa = value;
            }
        }

        public string DataSheetUrlEn
        {
            get
            {
                return _dataSheetUrlEn;
            }
            set
            {
                if (value == _dataSheetUrlEn)
                {
                    return;
                }

                _dataSheetUrlEn = value;
            }
        }

        public IList<ModuleDivisionEntity> Divisions
        {
            get { return _ifDivisions; }
        }

        public IList<ModuleSeriesEntity> Series
        {
            get { return _ifSeries; }
        }

        public IList<ModuleEntity> Modules
        {
            get { return _ifModules; }
        }

        /// <exception cref="System.ArgumentNullException"><paramref name="module"/> is null.</exception>
        public void RegisterModule(ModuleEntity module)
        {
            // A null module throws here. A module whose series or division is null fails at the
            // lookup below. Modules are not checked for duplicates, so one registered twice is
            // listed twice.
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }

            // シリーズ情報を収集する
            var series = FindSeries(module.OwningSeries.OwningDivision.Name, module.OwningSeries.Name);
            // The division check happens only for an unknown series, so the division of an already
            // registered series is not looked up again.
            if (series == null)
            {
                // The first module's series object is the one kept; later modules with the same
                // names leave their own series objects out of Series.
                _series.Add(module.OwningSeries);

                // 区分情報を収集する
                var division = FindDivision(module.OwningSeries.OwningDivision.Name);
                // Divisions match by name alone, so a new series under a known division adds
                // nothing to Divisions.
                if (division == null)
                {
                    _divisions.Add(module.OwningSeries.OwningDivision);
                }
            }

            // モジュール情報を収集する
            _modules.Add(module);
        }

        public ModuleDivisionEntity FindDivision(string divisionName)
        {
            // Returns the first match by ordinal equality, or null when none matches; a null name
            // matches an entry whose name is null.
            return _divisions.FirstOrDefault(item => item.Name == divisionName);
        }

        public ModuleSeriesEntity FindSeries(string divisionName, string seriesName)
        {
            // A series must match both its division's name and its own name, so equal series names
            // in different divisions stay apart.
            return _series.FirstOrDefault(item => item.OwningDivision.Name == divisionName && item.Name == seriesName);
        }

        public ModuleEntity FindModule(string moduleName)
        {
            return _modules.FirstOrDefault(item => item.Name == moduleName);
        }

        /// <param name="moduleName">Pの名前。</param>
        public ModuleEntity FindChopperLower(string moduleName)
        {
            // Works in two steps: it finds the named ChopperP module, then the ChopperN module
            // named by that module's LowerName. If either search fails, the result is null.
            var upperModule = _modules.FirstOrDefault(item => item.Name == moduleName && item.Segment == ModuleSegment.ChopperP);
            if (upperModule == null)
            {
                return null;
            }

            return _modules.FirstOrDefault(item => item.Name == upperModule.LowerName && item.Segment == ModuleSegment.ChopperN);
        }

        /// <summary>
        /// すべてのモジュールの補正を行います。
        /// </summary>
        public void Correct()
        {
            // Visits modules in registration order; an exception from one stops the loop and
            // leaves later modules uncorrected.
            foreach (var module in _modules)
            {
                module.Correct();
            }
        }

        /// <summary>
        /// すべてのモジュールの補正を行います。
        /// </summary>
        public bool TryCorrect()
        {
            foreach (var module in _modules)
            {
                // Stops at the first module that reports failure, and modules before it stay
                // corrected. An empty list returns true.
                if (!module.TryCorrect())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
