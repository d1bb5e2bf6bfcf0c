/*
 * Models a circuit with four module slots, four transistors and six diodes. It keeps the slots,
 * each element's module, the group numbers and the reference map in step as modules are placed.
 * Elements sit at fixed positions matching the base constructor's layout: transistors 1–4 at 0–3
 * and diodes 1–6 at 4–9. Modules are placed only through SetModule1/TrySetModule1 and
 * SetModule2/TrySetModule2; slot 1 also fills slot 4, slot 2 also fills slot 3, and each slot
 * setter pushes its module onto its own transistor and diodes. Slot 2 accepts a module only after
 * slot 1 holds a two-in-one or chopper (P) module, so the calls must come in that order.
 */
using System;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    /// <summary>
    /// 三相3レベルNPC2型回路エンティティを表すクラス。
    /// </summary>
    public class ThreePhaseNpcType2CircuitEntity : CircuitEntity
    {
        /// <summary>
        /// モジュール数を取得する。
        /// </summary>
        public override int ModuleCount
        {
            // The base constructor reads this to create four null slots, which Module1–Module4
            // index as 0–3.
            get { return 4; }
        }

        /// <summary>
        /// トランジスタ数を取得する。
        /// </summary>
        public override int TransistorCount
        {
            get { return 4; }
        }

        /// <summary>
        /// ダイオード数を取得する。
        /// </summary>
        public override int DiodeCount
        {
            // There are six diodes against four transistors, so slots 1 and 4 each carry one extra
            // diode, Di5 and Di6.
            get { return 6; }
        }

        /// <summary>
        /// トランジスタ エンティティ インデックス。
        /// </summary>
        public static readonly int Transistor1ElementIndex = 0;

        /// <summary>
        /// トランジスタ エンティティ インデックス。
        /// </summary>
        public static readonly int Transistor2ElementIndex = Transistor1ElementIndex + 1;

        /// <summary>
        /// トランジスタ エンティティ インデックス。
        /// </summary>
        public static readonly int Transistor3ElementIndex = Transistor2ElementIndex + 1;

        /// <summary>
        /// トランジスタ エンティティ インデックス。
        /// </summary>
        public static readonly int Transistor4ElementIndex = Transistor3ElementIndex + 1;

        /// <summary>
        /// ダイオードエンティティ インデックス。
        /// </summary>
        public static readonly int Diode1ElementIndex = Transistor4ElementIndex + 1;

        /// <summary>
        /// ダイオードエンティティ インデックス。
        /// </summary>
        public static readonly int Diode2ElementIndex = Diode1ElementIndex + 1;

        /// <summary>
        /// ダイオードエンティティ インデックス。
        /// </summary>
        public static readonly int Diode3ElementIndex = Diode2ElementIndex + 1;

        /// <summary>
        /// ダイオードエンティティ インデックス。
        /// </summary>
        public static readonly int Diode4ElementIndex = Diode3ElementIndex + 1;

        /// <summary>
        /// ダイオードエンティティ インデックス。
        /// </summary>
        public static readonly int Diode5ElementIndex = Diode4ElementIndex + 1;

        /// <summary>
        /// ダイオードエンティティ インデックス。
        /// </summary>
        public static readonly int Diode6ElementIndex = Diode5ElementIndex + 1;

        /// <summary>
        /// インスタンスを初期化する。
        /// </summary>
        public ThreePhaseNpcType2CircuitEntity()
            : base(CircuitType.ThreePhaseNpcType2)
        {
        }

        /// <summary>
        /// トランジスタ 1 を取得する。
        /// </summary>
        public TransistorEntity Transistor1
        {
            // The cast by fixed position holds because the base constructor adds the four
            // transistors at positions 0–3 before any diode.
            get { return (TransistorEntity)BaseElements[Transistor1ElementIndex]; }
        }

        /// <summary>
        /// トランジスタ 2 を取得する。
        /// </summary>
        public TransistorEntity Transistor2
        {
            get { return (TransistorEntity)BaseElements[Transistor2ElementIndex]; }
        }

        /// <summary>
        /// トランジスタ 3 を取得する。
        /// </summary>
        public TransistorEntity Transistor3
        {
            get { return (TransistorEntity)BaseElements[Transistor3ElementIndex]; }
        }

        /// <summary>
        /// トランジスタ 4 を取得する。
        /// </summary>
        public TransistorEntity Transistor4
        {
            get { return (TransistorEntity)BaseElements[Transistor4ElementIndex]; }
        }

        /// <summary>
        /// ダイオード 1 を取得する。
        /// </summary>
        public DiodeEntity Diode1
        {
            // Position 4 is the first diode because the four transistors come first in the list.
            get { return (DiodeEntity)BaseElements[Diode1ElementIndex]; }
        }

        /// <summary>
        /// ダイオード 2 を取得する。
        /// </summary>
        public DiodeEntity Diode2
        {
            get { return (DiodeEntity)BaseElements[Diode2ElementIndex]; }
        }

        /// <summary>
        /// ダイオード 3 を取得する。
        /// </summary>
        public DiodeEntity Diode3
        {
            get { return (DiodeEntity)BaseElements[Diode3ElementIndex]; }
        }

        /// <summary>
        /// ダイオード 4 を取得する。
        /// </summary>
        public DiodeEntity Diode4
        {
            get { return (DiodeEntity)BaseElements[Diode4ElementIndex]; }
        }

        /// <summary>
        /// ダイオード 5 を取得する。
        /// </summary>
        public DiodeEntity Diode5
        {
            get { return (DiodeEntity)BaseElements[Diode5ElementIndex]; }
        }

        /// <summary>
        /// ダイオード 6 を取得する。
        /// </summary>
        public DiodeEntity Diode6
        {
            get { return (DiodeEntity)BaseElements[Diode6ElementIndex]; }
        }

        /// <summary>
        /// モジュール 1 を取得する。
        /// </summary>
        public ModuleEntity Module1
        {
            get { return BaseModules[0]; }
            private set
            {
                // Setting slot 1 also gives the module to Di1, Tr1 and Di5, so their per-element
                // range lookups follow the slot. Writing BaseModules[0] directly would skip this.
                BaseModules[0] = value;
                Diode1.Module = value;
                Transistor1.Module = value;
                Diode5.Module = value;
            }
        }

        /// <summary>
        /// モジュール 2 を取得する。
        /// </summary>
        public ModuleEntity Module2
        {
            get { return BaseModules[1]; }
            private set
            {
                // Slot 2 carries Di2 and Tr2; no other element follows this slot.
                BaseModules[1] = value;
                Diode2.Module = value;
                Transistor2.Module = value;
            }
        }

        /// <summary>
        /// モジュール 3 を取得する。
        /// </summary>
        public ModuleEntity Module3
        {
            get { return BaseModules[2]; }
            private set
            {
                // Slot 3 carries Di3 and Tr3 and is filled only by the slot 1 and slot 2 paths in
                // this class.
                BaseModules[2] = value;
                Diode3.Module = value;
                Transistor3.Module = value;
            }
        }

        /// <summary>
        /// モジュール 4 を取得する。
        /// </summary>
        public ModuleEntity Module4
        {
            get { return BaseModules[3]; }
            private set
            {
                // Slot 4 carries Di4, Tr4 and Di6, mirroring slot 1's three elements.
                BaseModules[3] = value;
                Diode4.Module = value;
                Transistor4.Module = value;
                Diode6.Module = value;
            }
        }

        /// <summary>
        /// モジュール 1 が有効かどうか取得する。
        /// </summary>
        public bool Module1Enabled
        {
            // Slot 1 has no precondition, which anchors the chain of the other slots' checks.
            get { return true; }
        }

        /// <summary>
        /// モジュール 2 が有効かどうか取得する。
        /// </summary>
        public bool Module2Enabled
        {
            get
            {
                // Slot 2 opens only when slot 1 holds a two-in-one or chopper (P) module. For
                // example, after SetModule1(null), slot 2 is closed again.
                if (!Module1Enabled) return false;
                if (Module1 == null) return false;
                if ((Module1.Segment != ModuleSegment.TwoInOne) && (Module1.Segment != ModuleSegment.ChopperP)) return false;
                return true;
            }
        }

        /// <summary>
        /// モジュール 3 が有効かどうか取得する。
        /// </summary>
        public bool Module3Enabled
        {
            get
            {
                // Slot 3 opens only when slot 2 is open and holds a one-in-one module; a
                // two-in-one in slot 2 keeps it closed.
                if (!Module2Enabled) return false;
                if (Module2 == null) return false;
                if (Module2.Segment != ModuleSegment.OneInOne) return false;
                return true;
            }
        }

        /// <summary>
        /// モジュール 4 が有効かどうか取得する。
        /// </summary>
        public bool Module4Enabled
        {
            // Slot 4 follows slot 1, so it is always open as well.
            get { return Module1Enabled; }
        }

        /// <summary>
        /// トランジスタ 1 のグループ番号を取得する。
        /// </summary>
        public int? Transistor1GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor1ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor1ElementIndex] = value; }
        }

        /// <summary>
        /// トランジスタ 2 のグループ番号を取得する。
        /// </summary>
        public int? Transistor2GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor2ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor2ElementIndex] = value; }
        }

        /// <summary>
        /// トランジスタ 3 のグループ番号を取得する。
        /// </summary>
        public int? Transistor3GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor3ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor3ElementIndex] = value; }
        }

        /// <summary>
        /// トランジスタ 4 のグループ番号を取得する。
        /// </summary>
        public int? Transistor4GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor4ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor4ElementIndex] = value; }
        }

        /// <summary>
        /// ダイオード 1 のグループ番号を取得する。
        /// </summary>
        public int? Diode1GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode1ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode1ElementIndex] = value; }
        }

        /// <summary>
        /// ダイオード 2 のグループ番号を取得する。
        /// </summary>
        public int? Diode2GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode2ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode2ElementIndex] = value; }
        }

        /// <summary>
        /// ダイオード 3 のグループ番号を取得する。
        /// </summary>
        public int? Diode3GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode3ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode3ElementIndex] = value; }
        }

        /// <summary>
        /// ダイオード 4 のグループ番号を取得する。
        /// </summary>
        public int? Diode4GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode4ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode4ElementIndex] = value; }
        }

        /// <summary>
        /// ダイオード 5 のグループ番号を取得する。
        /// </summary>
        public int? Diode5GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode5ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode5ElementIndex] = value; }
        }

        /// <summary>
        /// ダイオード 6 のグループ番号を取得する。
        /// </summary>
        public int? Diode6GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode6ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode6ElementIndex] = value; }
        }

        /// <summary>
        /// モジュール 1 を設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        /// <exception cref="InvalidOperationException">
        /// <para>モジュールを設定できない場合にスローされる。</para>
        /// </exception>
        public void SetModule1(ModuleEntity module)
        {
            // No lower module is passed, so a chopper (P) module fails here; only a two-in-one
            // module or null can succeed.
            SetModule1(module, null);
        }

        /// <summary>
        /// モジュール 1 を設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        /// <param name="lowerModule">下位モジュール。上位モジュールとペアになる場合は必要。</param>
        /// <exception cref="InvalidOperationException">
        /// <para>モジュールを設定できない場合にスローされる。</para>
        /// </exception>
        public void SetModule1(ModuleEntity module, ModuleEntity lowerModule)
        {
            // This is the throwing variant: every rejection becomes an InvalidOperationException.
            SetModule1(module, lowerModule, true);
        }

        /// <summary>
        /// モジュール 1 を設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        /// <returns>真、モジュールを設定できた場合。</returns>
        public bool TrySetModule1(ModuleEntity module)
        {
            // Like SetModule1(module), this succeeds only for a two-in-one module or null, but it
            // reports failure as false.
            return TrySetModule1(module, null);
        }

        /// <summary>
        /// モジュール 1 を設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        /// <param name="lowerModule">下位モジュール。上位モジュールとペアになる場合は必要。</param>
        /// <returns>真、モジュールを設定できた場合。</returns>
        public bool TrySetModule1(ModuleEntity module, ModuleEntity lowerModule)
        {
            // Runs the same checks as SetModule1, but each rejection returns false and nothing is
            // changed.
            return SetModule1(module, lowerModule, false);
        }

        /// <summary>
        /// モジュール 1 を設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        /// <param name="lowerModule">下位モジュール。上位モジュールとペアになる場合は必要。</param>
        /// <param name="throwOnError">真、設定できない場合に例外。</param>
        /// <returns>真、モジュールを設定できた場合。 / throwOnError の値が偽かつモジュールを設定できない場合。</returns>
        private bool SetModule1(ModuleEntity module, ModuleEntity lowerModule, bool throwOnError)
        {
            // Checked first, so a closed slot rejects even a request to clear it.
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
                // The segment decides the layout. A two-in-one module fills slots 1 and 4 with
                // itself, a chopper (P) module pairs with a chopper (N) lower module in slot 4,
                // and any other segment is rejected with nothing changed.
                if (module.Segment == ModuleSegment.TwoInOne)
                {
                    SetTwoInOneToModule1(module);
                }
                else if (module.Segment == ModuleSegment.ChopperP)
                {
                    // A missing lower module, or one that is not chopper (N), fails before any
                    // slot, group or reference is touched.
                    if ((lowerModule == null) || (lowerModule.Segment != ModuleSegment.ChopperN))
                    {
                        if (throwOnError)
                        {
                            throw new InvalidOperationException("セグメントがチョッパー (P) である場合、下位モジュールが必要です。");
                        }
                        return false;
                    }
                    SetChopperPToModule1(module, lowerModule);
                }
                else
                {
                    if (throwOnError)
                    {
                        throw new InvalidOperationException("セグメントが不正です。");
                    }
                    return false;
                }
            }
            else
            {
                // Null clears slots 1 and 4 but leaves slots 2 and 3 as they are, even though
                // Module2Enabled then reads false.
                UnsetModule1();
            }

            // Clearing counts as success, so TrySetModule1(null) returns true.
            return true;
        }

        /// <summary>
        /// モジュール (ツーインワン) を モジュール 1 に設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        private void SetTwoInOneToModule1(ModuleEntity module)
        {
            Module1 = module;
            // Slot 1 is the root of the references, so its entry is null.
            BaseRefElementNumbers[1] = null;
            Transistor1GroupNumber = 1;
            Diode1GroupNumber = 1;
            Diode5GroupNumber = 1;

            Module4 = module;
            // Reference entry 4 points to 1 because slot 4 holds the very module placed in slot 1.
            BaseRefElementNumbers[4] = 1;
            Transistor4GroupNumber = 4;
            Diode4GroupNumber = 4;
            Diode6GroupNumber = 4;

            // Slots 2 and 3 are filled with the same module only while empty. A module already
            // placed through SetModule2 survives a later SetModule1.
            if (Module2 == null)
            {
                Module2 = module;
                BaseRefElementNumbers[2] = 1;
                Transistor2GroupNumber = 2;
                Diode2GroupNumber = 2;
            }

            if (Module3 == null)
            {
                Module3 = module;
                BaseRefElementNumbers[3] = 1;
                // The slot-3 group properties get 2, the same number the slot-2 ones get, so
                // GetElementGroupMemberNumbers returns them together.
                Transistor3GroupNumber = 2;
                Diode3GroupNumber = 2;
            }
        }

        /// <summary>
        /// モジュール (チョッパー (P)) を モジュール 1 に設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        /// <param name="lowerModule">下位モジュール。</param>
        private void SetChopperPToModule1(ModuleEntity module, ModuleEntity lowerModule)
        {
            // Unlike the two-in-one path, this never touches slots 2 and 3.
            Module1 = module;
            BaseRefElementNumbers[1] = null;
            Transistor1GroupNumber = 1;
            Diode1GroupNumber = 1;
            Diode5GroupNumber = 1;

            // Unlike two-in-one, slot 4 receives the separate lower module, so it refers to no
            // other slot.
            Module4 = lowerModule;
            BaseRefElementNumbers[4] = null;
            Transistor4GroupNumber = 4;
            Diode4GroupNumber = 4;
            Diode6GroupNumber = 4;
        }

        /// <summary>
        /// モジュール 1 をクリアする。
        /// </summary>
        private void UnsetModule1()
        {
            // Resets only slots 1 and 4 together with their groups and reference entries 1 and 4.
            Module1 = null;
            BaseRefElementNumbers[1] = null;
            Transistor1GroupNumber = null;
            Diode1GroupNumber = null;
            Diode5GroupNumber = null;

            Module4 = null;
            BaseRefElementNumbers[4] = null;
            Transistor4GroupNumber = null;
            Diode4GroupNumber = null;
            Diode6GroupNumber = null;
        }

        /// <summary>
        /// モジュール 2 を設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        /// <exception cref="InvalidOperationException">
        /// <para>モジュールを設定できない場合にスローされる。</para>
        /// </exception>
        public void SetModule2(ModuleEntity module)
        {
            // This is the throwing variant of SetModule2.
            SetModule2(module, true);
        }

        /// <summary>
        /// モジュール 2 を設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        /// <returns>真、モジュールを設定できた場合。</returns>
        public bool TrySetModule2(ModuleEntity module)
        {
            // Returns false instead of throwing, and leaves everything unchanged on rejection.
            return SetModule2(module, false);
        }

        /// <summary>
        /// モジュール 2 を設定する。
        /// </summary>
        /// <param name="module">モジュール</param>
        /// <param name="throwOnError">真、設定できない場合に例外。</param>
        /// <returns>真、モジュールを設定できた場合。 / throwOnError の値が偽かつモジュールを設定できない場合。</returns>
        private bool SetModule2(ModuleEntity module, bool throwOnError)
        {
            // Fails while slot 1 is empty or holds a segment other than two-in-one or chopper (P).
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
                // One-in-one and two-in-one both fill slots 2 and 3 with the same module; they
                // differ only in how slot 3 is grouped.
                if (module.Segment == ModuleSegment.OneInOne)
                {
                    SetOneInOneToModule2(module);
                }
                else if (module.Segment == ModuleSegment.TwoInOne)
                {
                    SetTwoInOneToModule2(module);
                }
                else
                {
                    if (throwOnError)
                    {
                        throw new InvalidOperationException("セグメントが不正です。");
                    }
                    return false;
                }
            }
            else
            {
                // Null clears slots 2 and 3, including a fill made earlier by
                // SetTwoInOneToModule1.
                UnsetModule2();
            }

            return true;
        }

        /// <summary>
        /// モジュール (ワンインワン) を モジュール 2 に設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        private void SetOneInOneToModule2(ModuleEntity module)
        {
            Module2 = module;
            BaseRefElementNumbers[2] = null;
            Transistor2GroupNumber = 2;
            Diode2GroupNumber = 2;

            Module3 = module;
            // Reference entry 3 points to 2 because slot 3 shares slot 2's module.
            BaseRefElementNumbers[3] = 2;
            // For a one-in-one module, the slot-3 group properties get their own group 3, so the
            // two slots are reported as separate groups.
            Transistor3GroupNumber = 3;
            Diode3GroupNumber = 3;
        }

        /// <summary>
        /// モジュール (ツーインワン) を モジュール 2 に設定する。
        /// </summary>
        /// <param name="module">モジュール。</param>
        private void SetTwoInOneToModule2(ModuleEntity module)
        {
            Module2 = module;
            BaseRefElementNumbers[2] = null;
            Transistor2GroupNumber = 2;
            Diode2GroupNumber = 2;

            Module3 = module;
            BaseRefElementNumbers[3] = 2;
            // For a two-in-one module, the slot-3 group properties join group 2, so both slots
            // count as one group.
            Transistor3GroupNumber = 2;
            Diode3GroupNumber = 2;
        }

        /// <summary>
        /// モジュール 2 をクリアする。
        /// </summary>
        private void UnsetModule2()
        {
            // Clears slots 2 and 3 and their groups and references; slots 1 and 4 are unaffected.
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
        /// Vcc 値の範囲の拡大率を取得する。
        /// </summary>
        /// <param name="moduleNumber">モジュール番号。</param>
        /// <returns>拡大率。</returns>
        public override decimal GetVccMaxRangeScale(int moduleNumber)
        {
            // Every slot doubles its VccMaxValue whatever moduleNumber is. For example, a 600
            // maximum allows up to 1200 in GetVccValueUpperRange.
            return 2m;
        }
    }
}
