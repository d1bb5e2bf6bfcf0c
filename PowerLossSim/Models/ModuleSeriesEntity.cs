/*
 * Represents a named module series belonging to a division, and owns the modules of that series.
 * The private list is exposed only through a read-only wrapper created once in the constructor
 * over that same list. Modules therefore shows every module added later, while callers cannot add
 * or remove modules through it. New modules enter only through AddModule, which rejects a null
 * name and a name already present, then creates the module with this series passed as its owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jp.Co.GalleRex.PowerLossSim.Utility;
using System.Collections.ObjectModel;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// モジュールシリーズ情報を表します。
    /// </summary>
    public class ModuleSeriesEntity
    {
        string _name;
        ModuleDivisionEntity _owningDivision;
        List<ModuleEntity> _modules;
        IList<ModuleEntity> _ifModules;

        /// <summary>
        /// <see cref="ModuleSeriesEntity"/> クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="name">シリーズ名。</param>
        /// <param name="owningDivision">このシリーズが属する区分。</param>
        public ModuleSeriesEntity(string name, ModuleDivisionEntity owningDivision)
        {
            _modules = new List<ModuleEntity>();
            // The wrapper is a view, not a copy, so it must wrap _modules itself; assigning a new
            // list to _modules later would leave Modules showing the old one.
            _ifModules = new ReadOnlyCollection<ModuleEntity>(_modules);

            Name = name;
            OwningDivision = owningDivision;
        }

        #region プロパティ
        /// <summary>
        /// 名前を取得します。
        /// </summary>
        public string Name
        {
            get { return _name; }
            private set
            {
                // Name rejects null, while OwningDivision has no such check and accepts null.
                if (value == null)
                {
                    throw new ArgumentNullException("Name");
                }

                if (value == _name)
                {
                    return;
                }

                _name = value;
            }
        }
        /// <summary>
        /// このモジュールシリーズが属するモジュール区分を取得します。
        /// </summary>
        public ModuleDivisionEntity OwningDivision
        {
            get { return _owningDivision; }
            private set
            {
                if (value == _owningDivision)
                {
                    return;
                }

                _owningDivision = value;
            }
        }
        /// <summary>
        /// モジュール情報を取得します。
        /// </summary>
        public IList<ModuleEntity> Modules { get { return _ifModules; } }
        #endregion

        /// <summary>
        /// モジュールを追加します。
        /// </summary>
        /// <param name="moduleName">モジュール名。</param>
        /// <returns>追加されたモジュール情報。</returns>
        public ModuleEntity AddModule(string moduleName)
        {
            if (moduleName == null)
            {
                throw new ArgumentNullException("moduleName");
            }

            // 同じ名前のモジュールが既に存在するかを確認します。
            if (FindModule(moduleName) != null)
            {
                throw new ArgumentException("同じ名前のモジュールが、既に存在します。", "moduleName");
            }

            var module = new ModuleEntity(moduleName, this);
            // Added at the end, so Modules lists modules in the order they were added.
            _modules.Add(module);
            return module;
        }

        ModuleEntity FindModule(string moduleName)
        {
            // Linear search with ordinal string equality, so names that differ only in case count
            // as different; returns null when no module matches.
            return _modules.Find(item => item.Name == moduleName);
        }
    }
}
