/*
 * Launches a CAD host application for the app a subclass names, trying AutoCAD first when
 * SupportsAutoCAD is set and ZwCAD next when SupportsZwCAD is set. Start builds one argument list,
 * looks for an executable and passes both to StartWithExe from the base launcher. For ZwCAD,
 * RegisterZwCAD first registers the command through ZwCADUpdater. GetCompatibleZwCAD then searches
 * the registry for a version and language whose Applications key lists AppName, and GetZwCADPath
 * reads the Location of that installation. Start returns false when neither host is found.
 */
using OwnACCL;
using Brimeto.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Brimeto.AuthAPI.Ownlicmanager.Types;
using Brimeto.AuthAPI;
using System.IO;
using System.Windows.Threading;
using System.Windows;
using System.Reflection;
using Microsoft.Win32.TaskScheduler;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace Brimeto.Launcher
{
    [SuppressMessage("Interoperability", "CA1416:Plattformkompatibilität überprüfen", Justification = "<Ausstehend>")]
    internal abstract class AbstractCADAppLauncher : AbstractAppLauncher
    {
        internal override AppType AppType { get => AppType.CAD; }

        /// <summary>
        /// An empty variant makes Start pass "ACAD" as the /Product value.
        /// </summary>
        internal virtual string AcadVariant { get => ""; }

        internal virtual bool SupportsAutoCAD => false;
        internal virtual bool SupportsZwCAD => false;

        internal override bool Start(string[] args = null)
        {
            var argumentList = new List<string>();
            if (args != null && args.Length > 0)
            {
                // User arguments follow a "--" separator; with null or empty args no separator is
                // added.
                argumentList.Add("--");
                argumentList.AddRange(args);
            }

            if (SupportsAutoCAD)
            {
                var acad = AutoCADFinder.GetLatest(AcadVariant);

                // The product switch is placed before the separator, so an empty AcadVariant with
                // args {"x"} gives /Product ACAD -- x. It is inserted before the null check on
                // acad, so the ZwCAD branch receives the same list.
                argumentList.InsertRange(0, new string[] { "/Product", string.IsNullOrWhiteSpace(AcadVariant) ? "ACAD" : AcadVariant });

                if (acad != null) return StartWithExe(acad.AcadExe, argumentList);
            }

            if (SupportsZwCAD)
            {
                // Passing null means RegisterZwCAD has no startup-argument fallback if the
                // assembly path lookup throws.
                RegisterZwCAD(null);
                var zwVersion = GetCompatibleZwCAD();
                if (zwVersion != null)
                {
                    var zwPath = GetZwCADPath(zwVersion);
                    if (zwPath != null)
                    {
                        var zwExe = Path.Combine(zwPath, "zwcad.exe");
                        if (File.Exists(zwExe))
                        {
                            return StartWithExe(zwExe, argumentList);
                        }
                    }
                }
            }

            return false;
        }

        internal string GetCompatibleZwCAD()
        {
            using var zwSoftKey = RegistryHelper.GetRegistryKey("Software/ZwSoft/ZwCAD");
            if (zwSoftKey != null)
            {
                // Version subkeys are tried in descending string order. The first language under a
                // version whose Applications key contains AppName, compared case-insensitively, is
                // returned as "version/language".
                foreach (var version in (from n in zwSoftKey.GetSubKeyNames() orderby n descending select n))
                {
                    using var versionKey = zwSoftKey.OpenSubKey(version);
                    if (versionKey != null)
                    {
                        foreach (var language in versionKey.GetSubKeyNames())
                        {
                            using var languageKey = versionKey.OpenSubKey(language);
                            if (languageKey != null)
                            {
                                using var appsKey = languageKey.OpenSubKey("Applications");
                                if (appsKey != null && appsKey.GetSubKeyNames().Select(n => n.ToUpperInvariant()).Contains(AppName.ToUpperInvariant()))
                                {
                                    return version + "/" + language;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        internal string GetZwCADPath(string verlang)
        {
            // The slash path is turned into backslashes and opened under HKEY_LOCAL_MACHINE; a
            // missing key or a non-string Location yields null.
            using var key = Registry.LocalMachine.OpenSubKey($@"Software/ZwSoft/ZwCAD/{verlang}".Replace("/", @"\"));
            return key?.GetValue("Location", null) as string;
        }

        internal static void RegisterZwCAD(System.Windows.StartupEventArgs e)
        {
            string applicationPath = null;
            string applicationName = null;
            string applicationAssembly = null;

            try
            {
                // Walks three directories up from the executing assembly; the last folder name of
                // that path becomes the application name, and with ".dll" appended it becomes the
                // assembly name.
                applicationPath = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)));
                applicationName = Path.GetFileNameWithoutExtension(applicationPath);
                applicationAssembly = applicationName + ".dll";
            }
            catch
            {
                // If that throws, path, name and assembly come from startup arguments 1 to 3,
                // which needs at least four arguments.
                if (e != null && e.Args.Count() > 3)
                {
                    applicationPath = e.Args[1];
                    applicationName = e.Args[2];
                    applicationAssembly = e.Args[3];
                }
            }
            // Registration is skipped when any of the three values is blank.
            if (!string.IsNullOrWhiteSpace(applicationPath) && !string.IsNullOrWhiteSpace(applicationName) && !string.IsNullOrWhiteSpace(applicationAssembly)) AuthAPI.ZwCADUpdater.RegisterZwCADCommand(applicationPath, applicationName, applicationAssembly);
        }
    }
}
