/*
 * Reads a named Revit parameter from a ParameterMap, returning the given fallback, null by
 * default, when absent.
 */
namespace Brimeto.Ribbon.Extensions;

using Autodesk.Revit.DB;

public static class ParameterMapExtensions
{
	public static Parameter? NORRALINGetItemWithDefault(this ParameterMap parameterMap, string name, Parameter? defaultValue = null)
	{
		if (!parameterMap.Contains(name))
		{
			return defaultValue;
		}

		return parameterMap[name];
	}
}
