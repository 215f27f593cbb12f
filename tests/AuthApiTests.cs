/*
 * Tests the assembly resolver and the registration of BlockLink. The registration test writes two
 * versions, 9999 and 9998, under HKEY_LOCAL_MACHINE, registers BlockLink with each, and removes
 * the keys again in finally.
 */
using System;
using Brimeto.AuthAPI;
using Brimeto.Launcher;
using Microsoft.Win32;
using Xunit;

namespace Brimeto.Tests
{
    public class AuthApiTests
    {
        [Fact]
        public void ResolveBrimetoAssemblyLoadsFromTheAddInFolderOnly()
        {
            // The answer's simple name must be Newtonsoft.Json, although the request also carries
            // a version and culture.
            var found = AssemblyResolver.ResolveBrimetoAssembly(new ResolveEventArgs("Newtonsoft.Json, Version=13.0.0.0, Culture=neutral"));

            Assert.Equal("Newtonsoft.Json", found.GetName().Name);
            Assert.Null(AssemblyResolver.ResolveBrimetoAssembly(new ResolveEventArgs("Brimeto.Unknown")));
        }

        [Fact]
        public void BlockLinkIsRegisteredWithEveryZwCADAndTheNewestIsFound()
        {
            const string zwCAD = @"Software\ZwSoft\ZwCAD\";
            var languages = new[] { @"9999\en-US", @"9998\de-DE" };
            // Whether ZwSoft existed before decides the cleanup: if it did, only the two version
            // keys are deleted; otherwise the whole ZwSoft key goes.
            var existed = Registry.LocalMachine.OpenSubKey(@"Software\ZwSoft") != null;
            foreach (var language in languages)
            {
                using (var key = Registry.LocalMachine.CreateSubKey(zwCAD + language)) key.SetValue("Location", "/opt/ZwCAD" + language.Substring(0, 4));
            }
            var launcher = new BlockLinkLauncher();
            try
            {
                // The version keys alone are not enough: before BlockLink is registered, no
                // compatible version is found.
                Assert.Null(launcher.GetCompatibleZwCAD());

                ZwCADUpdater.RegisterZwCADCommand("/opt/BlockLink", "BlockLink", "BlockLink.dll");

                foreach (var language in languages)
                {
                    using (var app = Registry.LocalMachine.OpenSubKey(zwCAD + language + @"\Applications\BlockLink"))
                    {
                        Assert.Equal(System.IO.Path.Combine("/opt/BlockLink", "BlockLink.dll"), app.GetValue("LOADER"));
                        Assert.Equal(2, app.GetValue("LOADCTRLS"));
                        Assert.Equal(1, app.GetValue("MANAGED"));
                    }
                }
                // Version 9999 is chosen over 9998, and the answer joins version and language with
                // a forward slash, not the key's backslash.
                Assert.Equal("9999/en-US", launcher.GetCompatibleZwCAD(), ignoreCase: true); // Mono keeps key names in lower case
                // The path comes from the Location value written above for 9999.
                Assert.Equal("/opt/ZwCAD9999", launcher.GetZwCADPath("9999/en-US"));
            }
            finally
            {
                if (existed) foreach (var language in languages) Registry.LocalMachine.DeleteSubKeyTree(zwCAD + language.Substring(0, 4));
                else Registry.LocalMachine.DeleteSubKeyTree(@"Software\ZwSoft");
            }
        }
    }
}
