/*
 * Checks that SimulatorApp.Title reads the calling assembly's name and version, here those of the
 * test assembly.
 */
using StorageSystem.Simulators.Core;
using Xunit;

namespace Tests
{
    public class SimulatorAppTests
    {
        [Fact]
        public void Title_NamesTheCallingAssemblyAndItsVersion()
        {
            Assert.Equal("Tests [1.0.0]", SimulatorApp.Title);
        }
    }
}
