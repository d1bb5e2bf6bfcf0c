/*
 * Shared fixtures for the tests: the sample module file's path, a reader of that file, a default
 * simulation condition and unique temp-file paths. ReadSample throws when the sample does not
 * read, so a broken sample fails each test that uses it with a clear message.
 */
using System;
using System.IO;
using Jp.Co.GalleRex.PowerLossSim.IO;
using Jp.Co.GalleRex.PowerLossSim.Models;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    /// <summary>
    /// The example's sample module file (M1IN1, M2IN1, MCHP/MCHN) and a default condition.
    /// </summary>
    internal static class TestData
    {
        /// <summary>
        /// The sample is looked for in the test run's base directory, so modules.xml has to be
        /// copied beside the test binaries.
        /// </summary>
        public static readonly string SamplePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "modules.xml");

        public static ModuleDataEntity ReadSample()
        {
            var data = new ModuleDataEntity();
            if (!new ModuleDataFileReader().Read(SamplePath, data))
            {
                throw new InvalidOperationException("sample file did not read");
            }
            return data;
        }

        public static ConditionEntity CreateCondition(decimal io, decimal pf)
        {
            // Only Io and PF come from the caller. Vcc 600, M 0.9, Fc 10, Fo 50 and Tc 80 are
            // fixed for every test.
            var condition = new ConditionEntity { VccValue = 600, IoValue = io, PfValue = pf, MValue = 0.9m, FcValue = 10, FoValue = 50, TcValue = 80 };
            // Four transistor conditions are added, each with 5 for turn-on and turn-off
            // resistance. Tests address them by indexes 0 to 3.
            for (var i = 0; i < 4; i++)
            {
                var transistor = condition.AddTransistorCondition();
                transistor.RgOnValue = 5;
                transistor.RgOffValue = 5;
            }
            return condition;
        }

        public static string TempFile()
        {
            // GUID format N gives 32 hex digits without dashes, so paths from separate calls and
            // parallel tests do not collide.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        }
    }
}
