using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace Brimeto.Ribbon.Extensions
{

    /// <summary>
    /// Extended methods for the <see cref="View"/> class
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>
        /// Sets the control view template parameters.
        /// </summary>
        /// <remarks>Renamed method to avoid conflict error when other libaries are referenced that add the same method</remarks>
        /// <param name="viewTemplate">The view template.</param>
        /// <param name="controlledBuiltInParameters">The controlled built-in parameters.</param>
        public static void NORRALINSetControlledTemplateParameterIds(this View viewTemplate, ICollection<BuiltInParameter> controlledBuiltInParameters)
        {
            // Each built-in parameter is wrapped in an ElementId, then passed to the overload that
            // takes ElementIds.
            viewTemplate.NORRALINSetControlledTemplateParameterIds(controlledBuiltInParameters.Select(bp => new ElementId(bp)).ToArray());
        }


        /// <summary>
        /// Sets the control view template parameters.
        /// </summary>
        /// <remarks>Renamed method to avoid conflict error when other libaries are referenced that add the same method</remarks>
        /// <param name="viewTemplate">The view template.</param>
        /// <param name="controlledTemplateParameterIds">The controlled template parameter ids.</param>
        public static void NORRALINSetControlledTemplateParameterIds(this View viewTemplate, ICollection<ElementId> controlledTemplateParameterIds)
        {
            // Revit stores the inverse list, so the template's full parameter set is the starting
            // point.
            var templateParameters = viewTemplate.GetTemplateParameterIds().ToList();
            foreach (var controlledParameter in controlledTemplateParameterIds)
            {
                // Ids that are not template parameters are ignored, and duplicates have no further
                // effect.
                if (templateParameters.Contains(controlledParameter)) templateParameters.Remove(controlledParameter);
            }
            // Every template parameter not named here becomes uncontrolled, and any earlier
            // controlled state for those parameters is replaced.
            viewTemplate.SetNonControlledTemplateParameterIds(templateParameters);
        }
    }
}
