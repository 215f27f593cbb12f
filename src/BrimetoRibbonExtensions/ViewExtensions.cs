/*
 * Makes the given parameters controlled by a Revit view template by removing them from the
 * template's parameter ids and marking the rest non-controlled. The BuiltInParameter overload
 * converts its values to ElementIds and delegates.
 */
namespace Brimeto.Ribbon.Extensions;

using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

public static class ViewExtensions
{

	public static void NORRALINSetControlledTemplateParameterIds(this View viewTemplate, ICollection<BuiltInParameter> controlledBuiltInParameters)
	{
		viewTemplate.NORRALINSetControlledTemplateParameterIds(controlledBuiltInParameters.Select(bp => new ElementId(bp)).ToArray());
	}

	public static void NORRALINSetControlledTemplateParameterIds(this View viewTemplate, ICollection<ElementId> controlledTemplateParameterIds)
	{
		List<ElementId> viewTemplateParameterIds = [.. viewTemplate.GetTemplateParameterIds()];
		foreach (ElementId parameterId in controlledTemplateParameterIds)
		{
			if (viewTemplateParameterIds.Contains(parameterId))
				viewTemplateParameterIds.Remove(parameterId);
		}

		// Any previously controlled parameter not passed in ends up in this list and becomes
		// non-controlled.
		viewTemplate.SetNonControlledTemplateParameterIds(viewTemplateParameterIds);
	}
}
