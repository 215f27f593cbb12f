using System;
using Brimeto.AuthAPI;
using Microsoft.Win32;
using Xunit;

namespace Brimeto.Tests
{
    public class AuthApiTests
    {
        [Fact]
        public void ResolveBrimetoAssemblyLoadsFromTheAddInFolderOnly()
        {
            var found = AssemblyResolver.ResolveBrimetoAssembly(new ResolveEventArgs("Newtonsoft.Json, Version=13.0.0.0, Culture=neutral"));

            Assert.Equal("Newtonsoft.Json", found.GetName().Name);
            Assert.Null(AssemblyResolver.ResolveBrimetoAssembly(new ResolveEventArgs("Brimeto.Unknown")));
        }

        [Fact]
        public void RegisterZwCADCommandMakesEveryZwCADLoadTheApp()
        {
            const string version = @"Software\ZwSoft\ZwCAD\9999";
            var createdKey = Registry.LocalMachine.OpenSubKey(@"Software\ZwSoft") == null ? @"Software\ZwSoft" : version;
            foreach (var language in new[] { "en-US", "de-DE" }) Registry.LocalMachine.CreateSubKey($@"{version}\{language}").Dispose();
            try
            {
                ZwCADUpdater.RegisterZwCADCommand("/opt/BlockLink", "BlockLink", "BlockLink.dll");

                foreach (var language in new[] { "en-US", "de-DE" })
                {
                    using (var app = Registry.LocalMachine.OpenSubKey($@"{version}\{language}\Applications\BlockLink"))
                    {
                        Assert.Equal(System.IO.Path.Combine("/opt/BlockLink", "BlockLink.dll"), app.GetValue("LOADER"));
                        Assert.Equal(2, app.GetValue("LOADCTRLS"));
                        Assert.Equal(1, app.GetValue("MANAGED"));
                    }
                }
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(createdKey);
            }
        }
    }
}
