/*
 * Models a three-phase NPC Type 1 circuit with six module slots, four transistors and six diodes,
 * built on the element and module storage of CircuitEntity. Slots are filled only through
 * SetModule1, SetModule2 and SetModule5 and their Try forms. Each fills a pair of slots, 1 with 4,
 * 2 with 3 and 5 with 6, binds the elements of those slots to the module, and writes reference and
 * group numbers into the base arrays. A two-in-one module makes paired elements share group
 * numbers, and one in slot 1 also takes slots 2 and 3. The ModuleNEnabled properties decide which
 * setters may run, based on what slots 1, 2 and 5 hold.
 */
using System;
using Jp.Co.GalleRex.PowerLossSim.Utility;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 3φNPC Type1回路を表します。
    /// </summary>
    public class ThreePhaseNpcType1CircuitEntity : CircuitEntity
    {
        /// <summary>
        /// Passes the circuit type to the base class, whose BaseElements, BaseModules,
        /// BaseRefElementNumbers and BaseElementGroupNumbers arrays every member below reads and
        /// writes.
        /// </summary>
        public ThreePhaseNpcType1CircuitEntity()
            : base(CircuitType.ThreePhaseNpcType1)
        {
        }

        #region プロパティ
        /// <see cref="CircuitEntity.ModuleCount"/>
        public override int ModuleCount { get { return 6; } }
        /// <see cref="CircuitEntity.TransistorCount"/>
        public override int TransistorCount { get { return 4; } }
        /// <see cref="CircuitEntity.DiodeCount"/>
        public override int DiodeCount { get { return 6; } }

        /// <summary>
        /// トランジスタ1を取得します。
        /// </summary>
        public TransistorEntity Transistor1 { get { return (TransistorEntity)BaseElements[Transistor1ElementIndex]; } }
        /// <summary>
        /// トランジスタ2を取得します。
        /// </summary>
        public TransistorEntity Transistor2 { get { return (TransistorEntity)BaseElements[Transistor2ElementIndex]; } }
        /// <summary>
        /// トランジスタ3を取得します。
        /// </summary>
        public TransistorEntity Transistor3 { get { return (TransistorEntity)BaseElements[Transistor3ElementIndex]; } }
        /// <summary>
        /// トランジスタ4を取得します。
        /// </summary>
        public TransistorEntity Transistor4 { get { return (TransistorEntity)BaseElements[Transistor4ElementIndex]; } }
        /// <summary>
        /// ダイオード1を取得します。
        /// </summary>
        public DiodeEntity Diode1 { get { return (DiodeEntity)BaseElements[Diode1ElementIndex]; } }
        /// <summary>
        /// ダイオード2を取得します。
        /// </summary>
        public DiodeEntity Diode2 { get { return (DiodeEntity)BaseElements[Diode2ElementIndex]; } }
        /// <summary>
        /// ダイオード3を取得します。
        /// </summary>
        public DiodeEntity Diode3 { get { return (DiodeEntity)BaseElements[Diode3ElementIndex]; } }
        /// <summary>
        /// ダイオード4を取得します。
        /// </summary>
        public DiodeEntity Diode4 { get { return (DiodeEntity)BaseElements[Diode4ElementIndex]; } }
        /// <summary>
        /// ダイオード5を取得します。
        /// </summary>
        public DiodeEntity Diode5 { get { return (DiodeEntity)BaseElements[Diode5ElementIndex]; } }
        /// <summary>
        /// ダイオード6を取得します。
        /// </summary>
        public DiodeEntity Diode6 { get { return (DiodeEntity)BaseElements[Diode6ElementIndex]; } }
        /// <summary>
        /// モジュール1を取得します。
        /// </summary>
        public ModuleEntity Module1
        {
            // Slot names are one-based, while the array is zero-based, so Module1 is
            // BaseModules[0].
            get { return BaseModules[0]; }
            private set
            {
                // Besides filling the slot, the setter points transistor 1 and diode 1 at the same
                // module, keeping each element's module in step with its slot.
                BaseModules[0] = value;
                // Diode1 and Transistor1 cast BaseElements entries by index, so those entries must
                // already be a DiodeEntity and a TransistorEntity when a module is assigned.
                Diode1.Module = value;
                Transistor1.Module = value;
            }
        }
        /// <summary>
        /// モジュール2を取得します。
        /// </summary>
        public ModuleEntity Module2
        {
            get { return BaseModules[1]; }
            private set
            {
                BaseModules[1] = value;
                Diode2.Module = value;
                Transistor2.Module = value;
            }
        }
        /// <summary>
        /// モジュール3を取得します。
        /// </summary>
        public ModuleEntity Module3
        {
            get { return BaseModules[2]; }
            private set
            {
                BaseModules[2] = value;
                Diode3.Module = value;
                Transistor3.Module = value;
            }
        }
        /// <summary>
        /// モジュール4を取得します。
        /// </summary>
        public ModuleEntity Module4
        {
            get { return BaseModules[3]; }
            private set
            {
                BaseModules[3] = value;
                Diode4.Module = value;
                Transistor4.Module = value;
            }
        }
        /// <summary>
        /// モジュール5を取得します。
        /// </summary>
        public ModuleEntity Module5
        {
            get { return BaseModules[4]; }
            private set
            {
                // Slots 5 and 6 carry only diodes, so their setters bind a single element.
                BaseModules[4] = value;
                Diode5.Module = value;
            }
        }
        /// <summary>
        /// モジュール6を取得します。
        /// </summary>
        public ModuleEntity Module6
        {
            get { return BaseModules[5]; }
            private set
            {
                BaseModules[5] = value;
                Diode6.Module = value;
            }
        }
        /// <summary>
        /// モジュール1が選択可能かどうかを示す値を取得します。
        /// </summary>
        public bool Module1Enabled { get { return true; } }
        /// <summary>
        /// モジュール2が選択可能かどうかを示す値を取得します。
        /// </summary>
        public bool Module2Enabled
        {
            get
            {
                // モジュール1が２in１か４in１の場合は、モジュール2は選択できません。
                if (!Module1Enabled)
                {
                    return false;
                }
                else if (Module1 == null)
                {
                    // With slot 1 empty there is nothing for slot 2 to follow, so slot 2 stays
                    // locked.
                    return false;
                }
                else if (Module1.Segment != ModuleSegment.OneInOne)
                {
                    // Only a one-in-one module in slot 1 leaves slot 2 open; a two-in-one module
                    // in slot 1 has already been written into slots 2 and 3 by
                    // SetTwoInOneToModule1.
                    return false;
                }

                // Example: slot 1 holds a one-in-one module, so this returns true and SetModule2
                // may proceed.
                return true;
            }
        }
        /// <summary>
        /// モジュール3が選択可能かどうかを示す値を取得します。
        /// </summary>
        public bool Module3Enabled
        {
            get
            {
                // モジュール2が２in１か４in１の場合は、モジュール3は選択できません。
                if (!Module2Enabled)
                {
                    // Through this chain slot 3 also depends on slot 1: an empty or two-in-one
                    // slot 1 locks slot 3 whatever slot 2 holds.
                    return false;
                }
                else if (Module2 == null)
                {
                    return false;
                }
                else if (Module2.Segment != ModuleSegment.OneInOne)
                {
                    // Slot 3 stays open only while slot 2 holds a one-in-one module.
                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// モジュール4が選択可能かどうかを示す値を取得します。
        /// </summary>
        public bool Module4Enabled { get { return Module1Enabled; } }
        /// <summary>
        /// モジュール5が選択可能かどうかを示す値を取得します。
        /// </summary>
        public bool Module5Enabled { get { return true; } }
        /// <summary>
        /// モジュール6が選択可能かどうかを示す値を取得します。
        /// </summary>
        public bool Module6Enabled
        {
            get
            {
                // モジュール5が２in１か４in１の場合は、モジュール6は選択できません。
                if (!Module5Enabled)
                {
                    return false;
                }
                else if (Module5 == null)
                {
                    return false;
                }
                else if (Module5.Segment != ModuleSegment.OneInOne)
                {
                    // A two-in-one module in slot 5 already covers slot 6, so only a one-in-one
                    // module there opens slot 6.
                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// トランジスタ1素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Transistor1GroupNumber
        {
            // The array is indexed by element index, 0 to 9, while the stored values are one-based
            // display numbers; elements with equal numbers share a group.
            get { return BaseElementGroupNumbers[Transistor1ElementIndex]; }
            private set
            {
                // Group numbers change only through the set and unset helpers below, which is why
                // every setter here is private.
                BaseElementGroupNumbers[Transistor1ElementIndex] = value;
            }
        }
        /// <summary>
        /// トランジスタ2素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Transistor2GroupNumber
        {
            get { return BaseElementGroupNumbers[Transistor2ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Transistor2ElementIndex] = value;
            }
        }
        /// <summary>
        /// トランジスタ3素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Transistor3GroupNumber
        {
            get { return BaseElementGroupNumbers[Transistor3ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Transistor3ElementIndex] = value;
            }
        }
        /// <summary>
        /// トランジスタ4素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Transistor4GroupNumber
        {
            get { return BaseElementGroupNumbers[Transistor4ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Transistor4ElementIndex] = value;
            }
        }
        /// <summary>
        /// ダイオード1素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Diode1GroupNumber
        {
            get { return BaseElementGroupNumbers[Diode1ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Diode1ElementIndex] = value;
            }
        }
        /// <summary>
        /// ダイオード2素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Diode2GroupNumber
        {
            get { return BaseElementGroupNumbers[Diode2ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Diode2ElementIndex] = value;
            }
        }
        /// <summary>
        /// ダイオード3素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Diode3GroupNumber
        {
            get { return BaseElementGroupNumbers[Diode3ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Diode3ElementIndex] = value;
            }
        }
        /// <summary>
        /// ダイオード4素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Diode4GroupNumber
        {
            get { return BaseElementGroupNumbers[Diode4ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Diode4ElementIndex] = value;
            }
        }
        /// <summary>
        /// ダイオード5素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Diode5GroupNumber
        {
            get { return BaseElementGroupNumbers[Diode5ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Diode5ElementIndex] = value;
            }
        }
        /// <summary>
        /// ダイオード6素子の時間・損失スケールグループ番号またはnullを取得します。
        /// </summary>
        public int? Diode6GroupNumber
        {
            get { return BaseElementGroupNumbers[Diode6ElementIndex]; }
            private set
            {
                BaseElementGroupNumbers[Diode6ElementIndex] = value;
            }
        }
        #endregion

        /// <summary>
        /// モジュール1を設定します。
        /// </summary>
        /// <param name="module">モジュールエンティティ。</param>
        public void SetModule1(ModuleEntity module)
        {
            // Throwing form: a locked slot or an unsupported segment raises
            // InvalidOperationException.
            SetModule1(module, true);
        }

        /// <summary>
        /// モジュール1を設定可能かどうかを判定し、判定結果によってモジュール1を設定します。
        /// </summary>
        /// <param name="module">モジュールエンティティ。</param>
        /// <returns>モジュール1の設定が完了すれば<c>true</c>、モジュール1を設定できなければ<c>false</c>。</returns>
        public bool TrySetModule1(ModuleEntity module)
        {
            // Non-throwing form: the same failures return false, and because they are detected
            // before any write, every slot stays unchanged.
            return SetModule1(module, false);
        }

        /// <summary>
        /// Shared body of both public forms; throwOnError picks between an exception and a false
        /// result, and a null module clears the slots instead of failing.
        /// </summary>
        private bool SetModule1(ModuleEntity module, bool throwOnError)
        {
            if (!Module1Enabled)
            {
                if (throwOnError)
                {
                    throw new InvalidOperationException("モジュールを設定できません。");
                }

                return false;
            }

            if (module != null)
            {
                // Only one-in-one and two-in-one segments are accepted; NotSet or any other value
                // reaches the default branch with nothing changed.
                switch (module.Segment)
                {
                    case ModuleSegment.OneInOne:
                        SetOneInOneToModule1(module);
                        break;
                    case ModuleSegment.TwoInOne:
                        SetTwoInOneToModule1(module);
                        break;
                    default:
                        if (throwOnError)
                        {
                            throw new InvalidOperationException("セグメントが不正です。");
                        }

                        return false;
                }
            }
            else
            {
                UnsetModule1();
            }

            return true;
        }

        /// <summary>
        /// Puts a one-in-one module into slots 1 and 4, giving transistors 1 and 4 the groups 1 and
        /// 4 and diodes 1 and 4 the groups 1 and 4.
        /// </summary>
        private void SetOneInOneToModule1(ModuleEntity module)
        {
            // 設定前のセグメント
            var preModule1Segment = Module1 != null ? Module1.Segment : ModuleSegment.NotSet;

            // The previous segment has to be read before this line, because it overwrites
            // BaseModules[0] and Module1 then returns the new module.
            Module1 = module;
            BaseRefElementNumbers[1] = null;
            Transistor1GroupNumber = Transistor1ElementIndex + 1; // 表示番号で指定する。
            Diode1GroupNumber = 1; // 表示番号で指定する。
            Module4 = module;
            // Reference entries are indexed by slot number 1 to 6, and each holds the number of
            // its partner slot or null: Transistor1ElementIndex + 1 is 1, so entry 4 names slot 1.
            BaseRefElementNumbers[4] = Transistor1ElementIndex + 1; // 表示番号で指定する。
            // Transistor4ElementIndex + 1 is 4, so transistor 4 keeps a group of its own, unlike
            // in the two-in-one case.
            Transistor4GroupNumber = Transistor4ElementIndex + 1; // 表示番号で指定する。
            Diode4GroupNumber = 4; // 表示番号で指定する。

            // 設定前のセグメントが１in１でない場合のみ
            // （４in１の場合には既に１in１と設定されている場合があるので）
            if (preModule1Segment != ModuleSegment.OneInOne)
            {
                // Slots 2 and 3 are refilled only when slot 1 did not already hold a one-in-one
                // module. Switching from empty or two-in-one overwrites them, while swapping one
                // one-in-one module for another keeps the slot 2 choice. Example: slot 1 holds A
                // and slot 2 holds B, both one-in-one; setting slot 1 to C leaves slot 2 as B.
                Module2 = module;
                BaseRefElementNumbers[2] = null;
                Transistor2GroupNumber = Transistor2ElementIndex + 1; // 表示番号で指定する。
                Diode2GroupNumber = 2; // 表示番号で指定する。
                Module3 = module;
                // Transistor2ElementIndex + 1 is 2, so entry 3 names slot 2, in the same way entry
                // 4 names slot 1.
                BaseRefElementNumbers[3] = Transistor2ElementIndex + 1; // 表示番号で指定する。
                Transistor3GroupNumber = Transistor3ElementIndex + 1; // 表示番号で指定する。
                Diode3GroupNumber = 3; // 表示番号で指定する。
            }
        }

        /// <summary>
        /// Puts a two-in-one module into slots 1 and 4, with transistors 1 and 4 sharing group 1
        /// and diodes 1 and 4 sharing group 1.
        /// </summary>
        private void SetTwoInOneToModule1(ModuleEntity module)
        {
            // 設定前のセグメント
            var preModule1Segment = Module1 != null ? Module1.Segment : ModuleSegment.NotSet;

            Module1 = module;
            BaseRefElementNumbers[1] = null;
            Transistor1GroupNumber = Transistor1ElementIndex + 1; // 表示番号で指定する。
            Diode1GroupNumber = 1; // 表示番号で指定する。
            Module4 = module;
            BaseRefElementNumbers[4] = Transistor1ElementIndex + 1; // 表示番号で指定する。
            // Transistor1ElementIndex + 1 is used here rather than the index of transistor 4, so
            // both transistors of the pair land in group 1.
            Transistor4GroupNumber = Transistor1ElementIndex + 1; // 表示番号で指定する。
            Diode4GroupNumber = 1; // 表示番号で指定する。

            // 設定前のセグメントが２in１でない場合のみ
            // （４in１の場合には既に２in１と設定されている場合があるので）
            if (preModule1Segment != ModuleSegment.TwoInOne)
            {
                // Skipped when slot 1 already held a two-in-one module, leaving slots 2 and 3 as
                // they are. While this module is in slot 1, Module2Enabled is false, so slots 2
                // and 3 cannot be set on their own.
                Module2 = module;
                // Unlike the one-in-one path, reference entries 2 and 3 both hold 1. Transistors 2
                // and 3 share group 2, and diodes 2 and 3 share group 2.
                BaseRefElementNumbers[2] = Transistor1ElementIndex + 1; // 表示番号で指定する。
                Transistor2GroupNumber = Transistor2ElementIndex + 1; // 表示番号で指定する。
                Diode2GroupNumber = 2; // 表示番号で指定する。
                Module3 = module;
                BaseRefElementNumbers[3] = Transistor1ElementIndex + 1; // 表示番号で指定する。
                Transistor3GroupNumber = Transistor2ElementIndex + 1; // 表示番号で指定する。
                Diode3GroupNumber = 2; // 表示番号で指定する。
            }
        }

        /// <summary>
        /// Clears slots 1 and 4 together with their reference entries and group numbers.
        /// </summary>
        private void UnsetModule1()
        {
            // 設定前のセグメント
            var preModule1Segment = Module1 != null ? Module1.Segment : ModuleSegment.NotSet;

            Module1 = null;
            BaseRefElementNumbers[1] = null;
            Transistor1GroupNumber = null;
            Diode1GroupNumber = null;
            Module4 = null;
            BaseRefElementNumbers[4] = null;
            Transistor4GroupNumber = null;
            Diode4GroupNumber = null;

            // 設定前のセグメントがある場合のみ
            if (preModule1Segment != ModuleSegment.NotSet)
            {
                // Slots 2 and 3 are cleared as well whenever slot 1 held a module with a segment
                // set, whether they held that module or one chosen through SetModule2. They are
                // left alone when slot 1 was already empty.
                Module2 = null;
                BaseRefElementNumbers[2] = null;
                Transistor2GroupNumber = null;
                Diode2GroupNumber = null;
                Module3 = null;
                BaseRefElementNumbers[3] = null;
                Transistor3GroupNumber = null;
                Diode3GroupNumber = null;
            }
        }

        /// <summary>
        /// モジュール2を設定します。
        /// </summary>
        /// <param name="module">モジュールエンティティ。</param>
        public void SetModule2(ModuleEntity module)
        {
            // Fails unless slot 1 holds a one-in-one module, as Module2Enabled requires.
            SetModule2(module, true);
        }

        /// <summary>
        /// モジュール2を設定可能かどうかを判定し、判定結果によってモジュール2を設定します。
        /// </summary>
        /// <param name="module">モジュールエンティティ。</param>
        /// <returns>モジュール2の設定が完了すれば<c>true</c>、モジュール2を設定できなければ<c>false</c>。</returns>
        public bool TrySetModule2(ModuleEntity module)
        {
            return SetModule2(module, false);
        }

        /// <summary>
        /// Follows SetModule1, except that the enabled check can fail here and the slots written
        /// are 2 and 3.
        /// </summary>
        private bool SetModule2(ModuleEntity module, bool throwOnError)
        {
            if (!Module2Enabled)
            {
                if (throwOnError)
                {
                    throw new InvalidOperationException("モジュールを設定できません。");
                }

                return false;
            }

            if (module != null)
            {
                switch (module.Segment)
                {
                    case ModuleSegment.OneInOne:
                        SetOneInOneToModule2(module);
                        break;
                    case ModuleSegment.TwoInOne:
                        SetTwoInOneToModule2(module);
                        break;
                    default:
                        if (throwOnError)
                        {
                            throw new InvalidOperationException("セグメントが不正です。");
                        }

                        return false;
                }
            }
            else
            {
                UnsetModule2();
            }

            return true;
        }

        /// <summary>
        /// One-in-one in slot 2: transistors 2 and 3 get groups 2 and 3, diodes 2 and 3 get groups
        /// 2 and 3, and reference entry 3 names slot 2.
        /// </summary>
        private void SetOneInOneToModule2(ModuleEntity module)
        {
            Module2 = module;
            BaseRefElementNumbers[2] = null;
            Transistor2GroupNumber = Transistor2ElementIndex + 1; // 表示番号で指定する。
            Diode2GroupNumber = 2; // 表示番号で指定する。
            Module3 = module;
            BaseRefElementNumbers[3] = Transistor2ElementIndex + 1; // 表示番号で指定する。
            Transistor3GroupNumber = Transistor3ElementIndex + 1; // 表示番号で指定する。
            Diode3GroupNumber = 3; // 表示番号で指定する。
        }

        private void SetTwoInOneToModule2(ModuleEntity module)
        {
            Module2 = module;
            BaseRefElementNumbers[2] = null;
            Transistor2GroupNumber = Transistor2ElementIndex + 1; // 表示番号で指定する。
            Diode2GroupNumber = 2; // 表示番号で指定する。
            Module3 = module;
            BaseRefElementNumbers[3] = Transistor2ElementIndex + 1; // 表示番号で指定する。
            // Two-in-one in slot 2 differs only here: transistor 3 and diode 3 join group 2 with
            // their partners.
            Transistor3GroupNumber = Transistor2ElementIndex + 1; // 表示番号で指定する。
            Diode3GroupNumber = 2; // 表示番号で指定する。
        }

        /// <summary>
        /// Clears slots 2 and 3 with their reference entries and group numbers; slot 1 is not
        /// touched.
        /// </summary>
        private void UnsetModule2()
        {
            Module2 = null;
            BaseRefElementNumbers[2] = null;
            Transistor2GroupNumber = null;
            Diode2GroupNumber = null;
            Module3 = null;
            BaseRefElementNumbers[3] = null;
            Transistor3GroupNumber = null;
            Diode3GroupNumber = null;
        }

        /// <summary>
        /// モジュール5を設定します。
        /// </summary>
        /// <param name="module">モジュールエンティティ。</param>
        public void SetModule5(ModuleEntity module)
        {
            // Module5Enabled returns true, so only an unsupported segment can make this throw.
            SetModule5(module, true);
        }

        /// <summary>
        /// モジュール5を設定可能かどうかを判定し、判定結果によってモジュール5を設定します。
        /// </summary>
        /// <param name="module">モジュールエンティティ。</param>
        /// <returns>モジュール5の設定が完了すれば<c>true</c>、モジュール5を設定できなければ<c>false</c>。</returns>
        public bool TrySetModule5(ModuleEntity module)
        {
            return SetModule5(module, false);
        }

        private bool SetModule5(ModuleEntity module, bool throwOnError)
        {
            if (!Module5Enabled)
            {
                if (throwOnError)
                {
                    throw new InvalidOperationException("モジュールを設定できません。");
                }

                return false;
            }

            if (module != null)
            {
                switch (module.Segment)
                {
                    case ModuleSegment.OneInOne:
                        SetOneInOneToModule5(module);
                        break;
                    case ModuleSegment.TwoInOne:
                        SetTwoInOneToModule5(module);
                        break;
                    default:
                        if (throwOnError)
                        {
                            throw new InvalidOperationException("セグメントが不正です。");
                        }

                        return false;
                }
            }
            else
            {
                UnsetModule5();
            }

            return true;
        }

        /// <summary>
        /// Slots 5 and 6 hold only diodes, so no transistor group numbers are written.
        /// </summary>
        private void SetOneInOneToModule5(ModuleEntity module)
        {
            Module5 = module;
            BaseRefElementNumbers[5] = null;
            Diode5GroupNumber = 5; // 表示番号で指定する。
            Module6 = module;
            // A literal 5 rather than Diode5ElementIndex + 1, which would be 9, keeps the entry a
            // slot number like the other reference entries.
            BaseRefElementNumbers[6] = 5; // 表示番号で指定する。
            Diode6GroupNumber = 6; // 表示番号で指定する。
        }

        private void SetTwoInOneToModule5(ModuleEntity module)
        {
            Module5 = module;
            BaseRefElementNumbers[5] = null;
            Diode5GroupNumber = 5; // 表示番号で指定する。
            Module6 = module;
            BaseRefElementNumbers[6] = 5; // 表示番号で指定する。
            // Two-in-one: diode 6 joins diode 5 in group 5, where the one-in-one path gives it
            // group 6.
            Diode6GroupNumber = 5; // 表示番号で指定する。
        }

        /// <summary>
        /// Clears slots 5 and 6 only; slots 1 to 4 do not depend on this pair.
        /// </summary>
        private void UnsetModule5()
        {
            Module5 = null;
            BaseRefElementNumbers[5] = null;
            Diode5GroupNumber = null;
            Module6 = null;
            BaseRefElementNumbers[6] = null;
            Diode6GroupNumber = null;
        }

        /// <inheritdoc />
        public override decimal GetVccMaxRangeScale(int moduleNumber)
        {
            // The same scale of 2 is returned for every module number.
            return 2;
        }

        #region 素子添え字
#pragma warning disable 1591
        /// <summary>
        /// Each index is derived from the one before, giving transistors 0 to 3 and diodes 4 to 9,
        /// ten entries in all. Static readonly initializers run in textual order, so moving a line
        /// above the one it depends on would make it read 0.
        /// </summary>
        public static readonly int Transistor1ElementIndex = 0;
        public static readonly int Transistor2ElementIndex = Transistor1ElementIndex + 1;
        public static readonly int Transistor3ElementIndex = Transistor2ElementIndex + 1;
        public static readonly int Transistor4ElementIndex = Transistor3ElementIndex + 1;
        /// <summary>
        /// Diodes start right after the last transistor, at index 4.
        /// </summary>
        public static readonly int Diode1ElementIndex = Transistor4ElementIndex + 1;
        public static readonly int Diode2ElementIndex = Diode1ElementIndex + 1;
        public static readonly int Diode3ElementIndex = Diode2ElementIndex + 1;
        public static readonly int Diode4ElementIndex = Diode3ElementIndex + 1;
        public static readonly int Diode5ElementIndex = Diode4ElementIndex + 1;
        public static readonly int Diode6ElementIndex = Diode5ElementIndex + 1;
#pragma warning restore 1591
        #endregion
    }
}
