/*
 * Runs each extension method twice and expects both copies to agree. One copy comes from the
 * add-in's own Brimeto.Ribbon.Extensions, the other from the assembly referenced under the
 * ExtensionsLibrary alias. The extern alias lets the two same-named namespaces be used side by
 * side.
 */
extern alias ExtensionsLibrary;

using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Xunit;
using AddInCopy = Brimeto.Ribbon.Extensions;
using LibraryCopy = ExtensionsLibrary::Brimeto.Ribbon.Extensions;

namespace Brimeto.Tests
{
    public class RibbonExtensionsTests
    {
        [Fact]
        public void GetItemWithDefaultAnswersTheMappedParameterElseTheDefault()
        {
            var present = new Parameter(1);
            var fallback = new Parameter(2);
            var map = new ParameterMap();
            map.Insert("Length", present);

            Assert.Same(present, AddInCopy.ParameterMapExtensions.NORRALINGetItemWithDefault(map, "Length", fallback));
            Assert.Same(fallback, AddInCopy.ParameterMapExtensions.NORRALINGetItemWithDefault(map, "Width", fallback));
            Assert.Same(present, LibraryCopy.ParameterMapExtensions.NORRALINGetItemWithDefault(map, "Length", fallback));
            Assert.Same(fallback, LibraryCopy.ParameterMapExtensions.NORRALINGetItemWithDefault(map, "Width", fallback));
            // Falling back to the default does not add it to the map.
            Assert.False(map.Contains("Width"));
        }

        [Fact]
        public void GetWallThicknessInternalReadsThePipeWallThickness()
        {
            var pipe = new Pipe();
            pipe.Parameters[ParameterTypeId.RbsPipeWallThickness] = new Parameter(0.01);

            // The raw internal value comes back unconverted, unlike the millimetres that
            // AllazoModel keeps.
            Assert.Equal(0.01, AddInCopy.PipeExtensions.NORRALINGetWallThicknessInternal(pipe));
            Assert.Equal(0.01, LibraryCopy.PipeExtensions.NORRALINGetWallThicknessInternal(pipe));
        }

        [Fact]
        public void SetControlledTemplateParameterIdsLeavesTheOtherTemplateParametersNonControlled()
        {
            var template = new View();
            template.TemplateParameterIds.AddRange(new[] { BuiltInParameter.VIEW_SCALE, BuiltInParameter.VIEW_DETAIL_LEVEL }.Select(p => new ElementId(p)));
            var controlled = new[] { BuiltInParameter.VIEW_SCALE, BuiltInParameter.VIEW_PHASE };
            // The template controls scale and detail level; of the requested scale and phase,
            // phase is not a template parameter, so only detail level stays non-controlled.
            var expected = new[] { new ElementId(BuiltInParameter.VIEW_DETAIL_LEVEL) };

            AddInCopy.ViewExtensions.NORRALINSetControlledTemplateParameterIds(template, controlled);
            Assert.Equal(expected, template.GetNonControlledTemplateParameterIds());
            // Cleared between the two copies so the second result cannot come from the first call.
            template.SetNonControlledTemplateParameterIds(new ElementId[0]);
            LibraryCopy.ViewExtensions.NORRALINSetControlledTemplateParameterIds(template, controlled);
            Assert.Equal(expected, template.GetNonControlledTemplateParameterIds());
        }
    }
}
