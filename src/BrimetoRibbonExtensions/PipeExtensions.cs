/*
 * Reads a pipe's wall thickness as a raw double from its built-in wall-thickness parameter, in
 * Revit internal units.
 */
namespace Brimeto.Ribbon.Extensions;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

public static class PipeExtensions
{
	public static double NORRALINGetWallThicknessInternal(this Pipe pipe)
	{
		ForgeTypeId parameterId = ParameterTypeId.RbsPipeWallThickness;
		Parameter parameter = pipe.GetParameter(parameterId);
		return parameter.AsDouble();
	}
}
