/*
 * Models a three-phase ANPC circuit of four transistors and four diodes in four module slots. Its
 * state lives in base-class arrays: elements at fixed indices 0 to 7, modules in
 * BaseModules[0..3], and reference and group numbers per slot or element. Modules are placed in
 * pairs: SetModule1 fills slots 1 and 2, and SetModule3 fills slots 3 and 4. The module segment
 * decides whether each pair shares one group number. Slot 3 opens only after Module1 holds a
 * 1-in-1 or 2-in-1 module, so SetModule1 must come first.
 */
using System;

namespace Jp.Co.GalleRex.PowerLossSim.Models
{
    public class ThreePhaseAnpcCircuitEntity : CircuitEntity
    {
        #region [フィールド]

        /// <summary>
        /// Indices into BaseElements: transistors take 0 to 3 and diodes 4 to 7, each one past the
        /// previous. Transistor n and diode n are therefore four apart; for example,
        /// Diode1ElementIndex is 4.
        /// </summary>
        public static readonly int Transistor1ElementIndex = 0;
        public static readonly int Transistor2ElementIndex = Transistor1ElementIndex + 1;
        public static readonly int Transistor3ElementIndex = Transistor2ElementIndex + 1;
        public static readonly int Transistor4ElementIndex = Transistor3ElementIndex + 1;
        public static readonly int Diode1ElementIndex = Transistor4ElementIndex + 1;
        public static readonly int Diode2ElementIndex = Diode1ElementIndex + 1;
        public static readonly int Diode3ElementIndex = Diode2ElementIndex + 1;
        public static readonly int Diode4ElementIndex = Diode3ElementIndex + 1;

        #endregion

        #region [コンストラクタ]

        /// <summary>初期化せずに回路素子エンティティ クラスの新しいインスタンスを初期化します。</summary>
        public ThreePhaseAnpcCircuitEntity()
            : base(CircuitType.ThreePhaseAnpc)
        {
        }

        #endregion

        #region [プロパティ]

        /// <summary>回路の素子数。</summary>
        /// <remarks>モジュールの設定によらず、回路としてあると想定する素子の数を返します。</remarks>
        public override int ModuleCount
        {
            get { return 4; }
        }

        /// <summary>回路が有するトランジスタの数。</summary>
        /// <remarks>モジュールの設定によらず、回路としてあると想定する素子の数を返します。</remarks>
        public override int TransistorCount
        {
            get { return 4; }
        }

        /// <summary>回路が有するダイオードの数。</summary>
        /// <remarks>モジュールの設定によらず、回路としてあると想定する素子の数を返します。</remarks>
        public override int DiodeCount
        {
            get { return 4; }
        }

        /// <summary>第1のトランジスタ。</summary>
        public TransistorEntity Transistor1
        {
            // Reads a fixed index and casts; a non-transistor element at index 0 makes the cast
            // throw InvalidCastException.
            get { return (TransistorEntity)BaseElements[Transistor1ElementIndex]; }
        }

        /// <summary>第2のトランジスタ。</summary>
        public TransistorEntity Transistor2
        {
            get { return (TransistorEntity)BaseElements[Transistor2ElementIndex]; }
        }

        /// <summary>第3のトランジスタ。</summary>
        public TransistorEntity Transistor3
        {
            get { return (TransistorEntity)BaseElements[Transistor3ElementIndex]; }
        }

        /// <summary>第4のトランジスタ。</summary>
        public TransistorEntity Transistor4
        {
            get { return (TransistorEntity)BaseElements[Transistor4ElementIndex]; }
        }

        /// <summary>第1のダイオード。</summary>
        public DiodeEntity Diode1
        {
            get { return (DiodeEntity)BaseElements[Diode1ElementIndex]; }
        }

        /// <summary>第2のダイオード。</summary>
        public DiodeEntity Diode2
        {
            get { return (DiodeEntity)BaseElements[Diode2ElementIndex]; }
        }

        /// <summary>第3のダイオード。</summary>
        public DiodeEntity Diode3
        {
            get { return (DiodeEntity)BaseElements[Diode3ElementIndex]; }
        }

        /// <summary>第4のダイオード。</summary>
        public DiodeEntity Diode4
        {
            get { return (DiodeEntity)BaseElements[Diode4ElementIndex]; }
        }

        /// <summary>第1のモジュール。</summary>
        public ModuleEntity Module1
        {
            get { return BaseModules[0]; }
            // Writing a module slot also points that slot's diode and transistor at the same
            // module, keeping the three in step. The setter is private and is called only from the
            // Set and Unset helpers below.
            private set
            {
                BaseModules[0] = value;
                Diode1.Module = value;
                Transistor1.Module = value;
            }
        }

        /// <summary>第2モジュール。</summary>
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

        /// <summary>第3のモジュール。</summary>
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

        /// <summary>第4のモジュール。</summary>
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

        /// <summary>第1モジュールが設定可能かどうかを示す値。</summary>
        public bool Module1Enabled
        {
            // Always true, so slot 1 can be set at any time and the guard in SetModule1 never
            // rejects a call.
            get
            {
                return true;
            }
        }

        /// <summary>第2モジュールが設定可能かどうかを示す値。</summary>
        public bool Module2Enabled
        {
            // Slot 2 is open only when Module1 is a 1-in-1 module; a 2-in-1 module, another
            // segment or no module closes it.
            get
            {
                if (!Module1Enabled) return false;
                if (Module1 == null) return false;
                if (Module1.Segment != ModuleSegment.OneInOne) return false;

                return true;
            }
        }

        /// <summary>第3モジュールが設定可能かどうかを示す値。</summary>
        public bool Module3Enabled
        {
            // Slot 3 needs Module1 to be 1-in-1 or 2-in-1; any other segment, or no Module1,
            // closes it.
            get
            {
                if (!Module1Enabled) return false;
                if (Module1 == null) return false;
                if (Module1.Segment != ModuleSegment.OneInOne
                    && Module1.Segment != ModuleSegment.TwoInOne) return false;

                return true;
            }
        }

        /// <summary>第4モジュールが設定可能かどうかを示す値。</summary>
        public bool Module4Enabled
        {
            // Same rule as Module3Enabled, so slots 3 and 4 always open and close together.
            get
            {
                if (!Module1Enabled) return false;
                if (Module1 == null) return false;
                if (Module1.Segment != ModuleSegment.OneInOne
                    && Module1.Segment != ModuleSegment.TwoInOne) return false;

                return true;
            }
        }

        /// <summary>第1トランジスタの所属グループ番号。</summary>
        public int? Transistor1GroupNumber
        {
            // Nullable: null after an Unset helper runs, otherwise the group number written by the
            // Set helpers.
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor1ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor1ElementIndex] = value; }
        }

        /// <summary>第2トランジスタの所属グループ番号。</summary>
        public int? Transistor2GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor2ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor2ElementIndex] = value; }
        }

        /// <summary>第3トランジスタの所属グループ番号。</summary>
        public int? Transistor3GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor3ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor3ElementIndex] = value; }
        }

        /// <summary>第4トランジスタの所属グループ番号。</summary>
        public int? Transistor4GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor4ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Transistor4ElementIndex] = value; }
        }

        /// <summary>第1ダイオードの所属グループ番号。</summary>
        public int? Diode1GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode1ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode1ElementIndex] = value; }
        }

        /// <summary>第2ダイオードの所属グループ番号。</summary>
        public int? Diode2GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode2ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode2ElementIndex] = value; }
        }

        /// <summary>第3ダイオードの所属グループ番号。</summary>
        public int? Diode3GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode3ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode3ElementIndex] = value; }
        }

        /// <summary>第4ダイオードの所属グループ番号。</summary>
        public int? Diode4GroupNumber
        {
            get { return BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode4ElementIndex]; }
            private set { BaseElementGroupNumbers[ThreePhaseNpcType1CircuitEntity.Diode4ElementIndex] = value; }
        }

        #endregion

        #region [メソッド]

        /// <summary>
        /// Throws InvalidOperationException when the module is rejected; TrySetModule1 reports the
        /// same cases as false. A null module clears slots 1 and 2.
        /// </summary>
        public void SetModule1(ModuleEntity module)
        {
            SetModule1(module, true);
        }

        public bool TrySetModule1(ModuleEntity module)
        {
            return SetModule1(module, false);
        }

        /// <summary>
        /// Shared body for both entry points: throwOnError chooses between an exception and false.
        /// A segment other than OneInOne or TwoInOne fails before any state is written, so a
        /// rejected call leaves slots 1 and 2 as they were.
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

        private void SetOneInOneToModule1(ModuleEntity module)
        {
            // One 1-in-1 module fills both slots. Slot 1 is the reference, so its reference number
            // is null, and slot 2 refers to element number 1. Each slot keeps its own group, 1 and
            // 2.
            Module1 = module; BaseRefElementNumbers[1] = null; Transistor1GroupNumber = 1; Diode1GroupNumber = 1;
            Module2 = module; BaseRefElementNumbers[2] = 1; Transistor2GroupNumber = 2; Diode2GroupNumber = 2;
        }

        private void SetTwoInOneToModule1(ModuleEntity module)
        {
            // With 2-in-1 the same two slots are filled, but both pairs share group 1; that is the
            // only difference from the 1-in-1 case.
            Module1 = module; BaseRefElementNumbers[1] = null; Transistor1GroupNumber = 1; Diode1GroupNumber = 1;
            Module2 = module; BaseRefElementNumbers[2] = 1; Transistor2GroupNumber = 1; Diode2GroupNumber = 1;
        }

        private void UnsetModule1()
        {
            // Clears both slots together with their references and groups, so slot 2 never keeps a
            // module after slot 1 is emptied this way.
            Module1 = null; BaseRefElementNumbers[1] = null; Transistor1GroupNumber = null; Diode1GroupNumber = null;
            Module2 = null; BaseRefElementNumbers[2] = null; Transistor2GroupNumber = null; Diode2GroupNumber = null;
        }

        public void SetModule3(ModuleEntity module)
        {
            SetModule3(module, true);
        }

        public bool TrySetModule3(ModuleEntity module)
        {
            return SetModule3(module, false);
        }

        /// <summary>
        /// Same contract as the slot 1 version, but the guard depends on Module1: with Module1 null
        /// or of another segment, the call throws or returns false. Accepted segments are OneInOne,
        /// TwoInOneCCommon and TwoInOneECommon; plain TwoInOne falls to the default branch and is
        /// rejected.
        /// </summary>
        private bool SetModule3(ModuleEntity module, bool throwOnError)
        {
            if (!Module3Enabled)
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

                        SetOneInOneToModule3(module);
                        break;

                    case ModuleSegment.TwoInOneCCommon:

                        SetTwoInOneCCommonToModule3(module);
                        break;

                    case ModuleSegment.TwoInOneECommon:

                        SetTwoInOneECommonToModule3(module);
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
                UnsetModule3();
            }

            return true;
        }

        private void SetOneInOneToModule3(ModuleEntity module)
        {
            // Slot 4 refers to slot 3. With 1-in-1 the two elements stay in separate groups, 3
            // and 4.
            Module3 = module; BaseRefElementNumbers[3] = null; Transistor3GroupNumber = 3; Diode3GroupNumber = 3;
            Module4 = module; BaseRefElementNumbers[4] = 3; Transistor4GroupNumber = 4; Diode4GroupNumber = 4;
        }

        private void SetTwoInOneCCommonToModule3(ModuleEntity module)
        {
            // The C-common and E-common helpers write identical values: both slots share group 3,
            // and slot 4 refers to element 3.
            Module3 = module; BaseRefElementNumbers[3] = null; Transistor3GroupNumber = 3; Diode3GroupNumber = 3;
            Module4 = module; BaseRefElementNumbers[4] = 3; Transistor4GroupNumber = 3; Diode4GroupNumber = 3;
        }

        private void SetTwoInOneECommonToModule3(ModuleEntity module)
        {
            Module3 = module; BaseRefElementNumbers[3] = null; Transistor3GroupNumber = 3; Diode3GroupNumber = 3;
            Module4 = module; BaseRefElementNumbers[4] = 3; Transistor4GroupNumber = 3; Diode4GroupNumber = 3;
        }

        private void UnsetModule3()
        {
            // Clears slots 3 and 4 only; slots 1 and 2 keep their modules and groups.
            Module3 = null; BaseRefElementNumbers[3] = null; Transistor3GroupNumber = null; Diode3GroupNumber = null;
            Module4 = null; BaseRefElementNumbers[4] = null; Transistor4GroupNumber = null; Diode4GroupNumber = null;
        }

        /// <summary>
        /// Modules 3 and 4 get a ratio of 2. Every other number, including out-of-range ones such
        /// as 0 or 5, gets 1. For example, with Vcc at 400 V the module 3 transistor maximum is 2 ×
        /// 400 = 800 V.
        /// </summary>
        public override decimal GetVccMaxRangeScale(int moduleNumber)
        {
            // moduleNumber のトランジスタへ印加されるコレクタ・エミッタ間最大電圧 / Vcc

            switch (moduleNumber)
            {
                case 3:
                case 4:
                    return 2;

                default:
                    return 1;
            }
        }

        #endregion
    }
}
