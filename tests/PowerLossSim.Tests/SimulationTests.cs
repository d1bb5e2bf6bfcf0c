using System.IO;
using Jp.Co.GalleRex.PowerLossSim.IO;
using Jp.Co.GalleRex.PowerLossSim.Models;
using Xunit;

namespace Jp.Co.GalleRex.PowerLossSim.Tests
{
    public class SimulationTests
    {
        [Fact]
        public void Smoke()
        {
            var data = new ModuleDataEntity();
            Assert.True(new ModuleDataFileReader().Read("modules.xml", data));
        }
    }
}
