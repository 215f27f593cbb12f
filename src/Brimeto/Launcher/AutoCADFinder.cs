using Brimeto.Utils;
using System.IO;
using System.Linq;

namespace OwnACCL
{
    internal static class AutoCADFinder
    {
        internal class AutoCAD
        {
            internal string AcadExe { get; set; }
        }

        /// <summary>
        /// Finds the newest AutoCAD under HKLM\Software\Autodesk\AutoCAD\{release}\{product}, whose
        /// AcadLocation value holds its folder.
        /// </summary>
        /// <param name="variant">The product key's prefix, such as ACAD in ACAD-7101:409; any product when blank</param>
        /// <returns>The AutoCAD, or null when none is installed</returns>
        internal static AutoCAD GetLatest(string variant)
        {
            using var autoCADKey = RegistryHelper.GetRegistryKey("Software/Autodesk/AutoCAD");
            if (autoCADKey == null) return null;

            foreach (var release in autoCADKey.GetSubKeyNames().OrderByDescending(n => n))
            {
                using var releaseKey = autoCADKey.OpenSubKey(release);
                foreach (var product in releaseKey.GetSubKeyNames().Where(p => string.IsNullOrWhiteSpace(variant) || p.StartsWith(variant + "-")))
                {
                    using var productKey = releaseKey.OpenSubKey(product);
                    if (productKey.GetValue("AcadLocation") is string location) return new AutoCAD { AcadExe = Path.Combine(location, "acad.exe") };
                }
            }
            return null;
        }
    }
}
