using System;
using System.IO;
using System.Reflection;

namespace Brimeto.AuthAPI
{
    public static class AssemblyResolver
    {
        /// <summary>
        /// Loads the requested assembly from the folder that holds the add-in's assemblies.
        /// </summary>
        /// <returns>The assembly, or null when that folder does not hold it</returns>
        public static Assembly ResolveBrimetoAssembly(ResolveEventArgs args)
        {
            var folder = Path.GetDirectoryName(typeof(AssemblyResolver).Assembly.Location);
            var path = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }
    }
}
