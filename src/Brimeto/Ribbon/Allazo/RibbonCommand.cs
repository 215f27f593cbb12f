using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.AuthAPI;
using System;
using System.Reflection;

namespace Brimeto.Ribbon.Allazo;
/// <summary>
/// Run by Allazo's push button: lets the add-in's assemblies be found, then runs the licensed
/// <see cref="Command"/>.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class RibbonCommand : IExternalCommand
{
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        try
        {
            return new Command().Execute(commandData, ref message, elements);
        }
        finally
        {
            AppDomain.CurrentDomain.AssemblyResolve -= ResolveAssembly;
        }
    }

    private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
    {
        return AssemblyResolver.ResolveBrimetoAssembly(args);
    }
}
