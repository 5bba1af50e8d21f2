/*
 * Static read-only properties supply fixed identity strings and a title built from the calling
 * assembly's name and its file's product version.
 */
namespace StorageSystem.Simulators.Core {
    public static class SimulatorApp {
        public static string Company {
            get { return "Northwind Automation Ltd"; }
        }

        public static string Product {
            get { return "Storage System library"; }
        }

        public static string Title {
            get {
                // Using the calling assembly makes the title describe the code that reads Title
                // rather than this library.
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetCallingAssembly();
                string assemblyName = assembly.GetName().Name;
                // The version comes from the file's version resource, not the assembly identity
                // version.
                string versionNumber = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location).ProductVersion;
                return $"{assemblyName} [{versionNumber}]";
            }
        }
    }
}
