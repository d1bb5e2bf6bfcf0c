/*
 * Reads a module data file, builds a circuit of the type named by the second argument, fills it
 * with one or two modules, builds a simulation condition from "Name=value" arguments, checks the
 * condition against the module ratings, simulates, and prints a tab-separated table of losses and
 * junction temperatures. Every failure before the simulation writes a message to standard error
 * and returns 1; a printed result returns 0. From the third argument on, names and settings may be
 * mixed in any order, because they are told apart only by whether they contain '='.
 */
using System;
using System.Linq;
using Jp.Co.GalleRex.PowerLossSim;
using Jp.Co.GalleRex.PowerLossSim.IO;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Jp.Co.GalleRex.PowerLossSim.Utility;

namespace Jp.Co.GalleRex.PowerLossSim.Examples
{
    /// <summary>
    /// モジュールデータファイルから回路を組み、損失と接合温度をシミュレーションする例です。
    /// Simulate.exe &lt;modules.xml&gt; &lt;CircuitType&gt; &lt;module1&gt; [module2] [Vcc=600 Io=100 PF=0.9 M=0.9 Fc=10 Fo=50 Tc=80 RgOn=5 RgOff=5 RgOn1=.. RgOff4=..]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// エントリ ポイントです。
        /// </summary>
        public static int Main(string[] args)
        {
            // The file path, the circuit type and at least one further argument are required.
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Simulate <modules.xml> <ThreePhaseNpcType1|ThreePhaseNpcType2|ThreePhaseAnpc> <module1> [module2] [Name=value ...]");
                return 1;
            }

            var data = new ModuleDataEntity();
            if (!new ModuleDataFileReader().Read(args[0], data))
            {
                Console.Error.WriteLine("モジュールデータファイルを読み取れません: {0}", args[0]);
                return 1;
            }

            // Any argument from the third on without '=' is taken as a module name, and only the
            // first two names are used.
            var names = args.Skip(2).Where(item => !item.Contains("=")).ToArray();
            var module1 = data.FindModule(names[0]);
            // A second module is optional and stays null when only one name is given.
            var module2 = (names.Length > 1) ? data.FindModule(names[1]) : null;
            // A missing second name is allowed, but a second name that is not found in the data is
            // an error.
            if (module1 == null || (names.Length > 1 && module2 == null))
            {
                Console.Error.WriteLine("モジュールが見つかりません: {0}", string.Join(" ", names));
                return 1;
            }

            // Enum.Parse matches the name case-sensitively and throws on a name that is not a
            // CircuitType member.
            var type = (CircuitType)Enum.Parse(typeof(CircuitType), args[1]);
            var circuit = CircuitFactory.Create(type);
            // A circuit can accept its modules and still have empty slots; for example, NPC Type2
            // with only a chopper pair leaves slots 2 and 3 null, so Contains(null) rejects it.
            if (!SetModules(circuit, data, module1, module2) || circuit.Modules.Contains(null))
            {
                Console.Error.WriteLine("モジュールを回路に設定できません。");
                return 1;
            }

            var condition = CreateCondition(args.Skip(2).Where(item => item.Contains("=")).ToArray());
            // The condition is checked against the modules' ratings before simulating, so an
            // out-of-range run is never started.
            if (!condition.IsInRange(circuit))
            {
                Console.Error.WriteLine("シミュレーション条件がモジュールの定格の範囲外です。");
                return 1;
            }

            // Transistor rows are printed before diode rows, both with two decimals.
            var result = new DesignEntity { Circuit = circuit, Condition = condition }.Simulate();
            Console.WriteLine("Element\tP[W]\tSw[W]\tDc[W]\tTjAve[C]\tTjMax[C]");
            foreach (var item in result.TransistorResults)
            {
                Console.WriteLine("{0}\t{1:0.00}\t{2:0.00}\t{3:0.00}\t{4:0.00}\t{5:0.00}", item.Name, item.PValue, item.SwValue, item.DcValue, item.TjAveValue, item.TjMaxValue);
            }
            foreach (var item in result.DiodeResults)
            {
                Console.WriteLine("{0}\t{1:0.00}\t{2:0.00}\t{3:0.00}\t{4:0.00}\t{5:0.00}", item.Name, item.PValue, item.SwValue, item.DcValue, item.TjAveValue, item.TjMaxValue);
            }
            // This range check is made on the simulation result, separately from the earlier check
            // on the condition.
            Console.WriteLine("IsInRange\t{0}", result.IsInRange(circuit));
            return 0;
        }

        /// <summary>
        /// 回路の種類ごとに、モジュール 1 (と 2) を回路に設定します。
        /// </summary>
        private static bool SetModules(CircuitEntity circuit, ModuleDataEntity data, ModuleEntity module1, ModuleEntity module2)
        {
            // For NPC Type1, module 1 fills slots 1 to 4 and module 5 takes the second module, or
            // module 1 again when only one name was given.
            var npc1 = circuit as ThreePhaseNpcType1CircuitEntity;
            if (npc1 != null)
            {
                return npc1.TrySetModule1(module1) && npc1.TrySetModule5(module2 ?? module1);
            }
            var npc2 = circuit as ThreePhaseNpcType2CircuitEntity;
            if (npc2 != null)
            {
                // For NPC Type2, module 1 is paired with the chopper lower module that the data
                // finds for module 1's name, and module 2 is set only when a second name was
                // given.
                return npc2.TrySetModule1(module1, data.FindChopperLower(module1.Name))
                    && (module2 == null || npc2.TrySetModule2(module2));
            }
            // Any circuit that is not one of the two NPC types is cast to ANPC, where module 3
            // falls back to module 1 in the same way as module 5 does for NPC Type1.
            var anpc = (ThreePhaseAnpcCircuitEntity)circuit;
            return anpc.TrySetModule1(module1) && anpc.TrySetModule3(module2 ?? module1);
        }

        /// <summary>
        /// "名前=値" の引数からシミュレーション条件を作成します。指定のない値は既定値です。
        /// </summary>
        private static ConditionEntity CreateCondition(string[] settings)
        {
            // The last matching setting wins, and names are matched without regard to case; for
            // example, "vcc=700 Vcc=650" gives 650. The prefix includes '=', so "RgOn=" never
            // matches "RgOn1=7".
            Func<string, decimal, decimal> get = (name, defaultValue) =>
            {
                var setting = settings.LastOrDefault(item => item.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase));
                return (setting == null) ? defaultValue : ConvertUtility.ParseAsDecimal(setting.Substring(name.Length + 1));
            };

            var condition = new ConditionEntity
            {
                VccValue = get("Vcc", 600m),
                IoValue = get("Io", 100m),
                PfValue = get("PF", 0.9m),
                MValue = get("M", 0.9m),
                FcValue = get("Fc", 10m),
                FoValue = get("Fo", 50m),
                TcValue = get("Tc", 80m),
            };
            // Each of the four transistors takes its own numbered Rg value, then the shared one,
            // then 5; for example, "RgOn=8 RgOn2=12" gives RgOn 8, 12, 8, 8.
            for (var i = 1; i <= 4; i++)
            {
                var transistor = condition.AddTransistorCondition();
                transistor.RgOnValue = get("RgOn" + i, get("RgOn", 5m));
                transistor.RgOffValue = get("RgOff" + i, get("RgOff", 5m));
            }
            return condition;
        }
    }
}
