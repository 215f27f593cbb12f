using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Brimeto.Ribbon.Extensions;
using Brimeto.Ribbon.SelectionFilters;
using System.Collections.Generic;
using TordeLin;

namespace Brimeto.Ribbon.Allazo;
/// <summary>
/// Lets the user pick pipes and keeps the wall thickness of each.
/// </summary>
public class AllazoModel : NORRALINModel
{
    /// <summary>
    /// The wall thickness of each picked pipe in millimetres, by the pipe's id.
    /// </summary>
    public Dictionary<ElementId, double> WallThicknesses { get; } = new Dictionary<ElementId, double>();

    /// <summary>
    /// Esc during the pick ends the command through Revit's OperationCanceledException.
    /// </summary>
    public override Result Initialise(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        var document = commandData.Application.ActiveUIDocument.Document;
        var references = commandData.Application.ActiveUIDocument.Selection.PickObjects(ObjectType.Element, new CategorySelectionFilter(BuiltInCategory.OST_PipeCurves), "Select pipes");
        foreach (var reference in references)
        {
            var pipe = (Pipe)document.GetElement(reference);
            // internal units are feet
            WallThicknesses[pipe.Id] = pipe.NORRALINGetWallThicknessInternal() * 304.8;
        }
        return Result.Succeeded;
    }

    public override Result Process(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
        return Result.Succeeded;
    }
}
