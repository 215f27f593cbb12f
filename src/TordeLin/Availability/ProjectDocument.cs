using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TordeLin.Availability
{
    /// <summary>
    /// Enables this <see cref="IExternalCommand"/> when a project document, not a family document, is active
    /// </summary>
    public class ProjectDocument : IExternalCommandAvailability
    {
        /// <summary>
        /// When true, the active view's type must also be one of SupportedViewTypes.
        /// </summary>
        internal virtual bool FilterByViewType { get => false; }

        internal virtual List<ViewType> SupportedViewTypes => new List<ViewType>();

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            var document = applicationData.ActiveUIDocument?.Document;
            if (document == null || document.IsFamilyDocument) return false;

            return !FilterByViewType || SupportedViewTypes.Contains(document.ActiveView.ViewType);
        }
    }
}
