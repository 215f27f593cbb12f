/*
 * Reads a pipe's wall thickness through the RbsPipeWallThickness parameter and returns Revit's
 * internal double value without unit conversion.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

namespace Brimeto.Ribbon.Extensions
{
    public static class PipeExtensions
    {
        public static double NORRALINGetWallThicknessInternal(this Pipe pipe)
        {
            var wallThicknessParameterId = ParameterTypeId.RbsPipeWallThickness;
            Parameter wallThicknessParameter = pipe.GetParameter(wallThicknessParameterId);
            return wallThicknessParameter.AsDouble();
        }
    }
}
