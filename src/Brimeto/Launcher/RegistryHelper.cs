using Microsoft.Win32;

namespace Brimeto.Utils
{
    internal static class RegistryHelper
    {
        /// <summary>
        /// Opens the HKLM key at a slash-separated path, such as Software/ZwSoft/ZwCAD.
        /// </summary>
        /// <returns>The key, or null when it does not exist</returns>
        internal static RegistryKey GetRegistryKey(string path)
        {
            return Registry.LocalMachine.OpenSubKey(path.Replace("/", @"\"));
        }
    }
}
