using Microsoft.Win32;
using System.IO;

namespace Brimeto.AuthAPI
{
    public static class ZwCADUpdater
    {
        private const string ZwCADKey = @"Software\ZwSoft\ZwCAD";

        /// <summary>
        /// Registers a managed app with every installed ZwCAD version and language, so that ZwCAD
        /// loads it at start.
        /// </summary>
        /// <param name="applicationPath">The folder that holds the app's assembly</param>
        /// <param name="applicationName">The name of the Applications subkey</param>
        /// <param name="applicationAssembly">The assembly's file name</param>
        public static void RegisterZwCADCommand(string applicationPath, string applicationName, string applicationAssembly)
        {
            using (var zwCAD = Registry.LocalMachine.OpenSubKey(ZwCADKey))
            {
                if (zwCAD == null) return;

                foreach (var version in zwCAD.GetSubKeyNames())
                {
                    using (var versionKey = zwCAD.OpenSubKey(version))
                    {
                        foreach (var language in versionKey.GetSubKeyNames())
                        {
                            using (var appKey = Registry.LocalMachine.CreateSubKey($@"{ZwCADKey}\{version}\{language}\Applications\{applicationName}"))
                            {
                                appKey.SetValue("LOADER", Path.Combine(applicationPath, applicationAssembly));
                                appKey.SetValue("LOADCTRLS", 2, RegistryValueKind.DWord);
                                appKey.SetValue("MANAGED", 1, RegistryValueKind.DWord);
                                appKey.SetValue("DESCRIPTION", applicationName);
                            }
                        }
                    }
                }
            }
        }
    }
}
