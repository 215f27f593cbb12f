/*
 * Selection filter that lets a user pick only elements whose category matches one built-in
 * category, while every reference is accepted.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace Brimeto.Ribbon.SelectionFilters
{
    public class CategorySelectionFilter : ISelectionFilter
    {
        public BuiltInCategory BuiltInCategoryId { get; private set; }

        internal CategorySelectionFilter() { }

        public CategorySelectionFilter(BuiltInCategory builtInCategory)
        {
            BuiltInCategoryId = builtInCategory;
        }

        public bool AllowElement(Element elem)
        {
            if (elem != null && elem.Document != null)
            {
                // The category is resolved in the element's own document on each call.
                var elementCategory = Category.GetCategory(elem.Document, BuiltInCategoryId);

                // Elements that are null, have no document or have no category are rejected.
                if (elem.Category != null)
                {
                    if (elem.Category.Id == elementCategory.Id) return true; // category ids match
                }
            }
            return false;
        }

        /// <summary>
        /// Atually not necessary here since this will only be used on points
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public bool AllowReference(Reference reference, XYZ position)
        {
            return true;
        }
    }
}
