using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Windows.Controls;
using Autodesk.Revit.Attributes;

namespace TordeLin.Availability
{
    /// <summary>
    /// Enables this <see cref="IExternalCommand"/> when project document is open and a 3D, plan, section or elevation view is active
    /// </summary>
    public class PlanOr3DViewInProjectDocument : ProjectDocument
    {
        /// <summary>
        /// Turns on view-type filtering in the base availability check; without it
        /// SupportedViewTypes is not consulted.
        /// </summary>
        internal override bool FilterByViewType { get => true; }

        /// <summary>
        /// Drafting views, sheets and schedules are deliberately excluded.
        /// </summary>
        internal override List<ViewType> SupportedViewTypes => new List<ViewType> { ViewType.ThreeD, ViewType.FloorPlan, ViewType.Section, ViewType.Elevation };
    }
}
