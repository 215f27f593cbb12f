extern alias Extensions002;

using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Xunit;
using Copy001 = Brimeto.Ribbon.Extensions;
using Copy002 = Extensions002::Brimeto.Ribbon.Extensions;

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

            Assert.Same(present, Copy001.ParameterMapExtensions.NORRALINGetItemWithDefault(map, "Length", fallback));
            Assert.Same(fallback, Copy001.ParameterMapExtensions.NORRALINGetItemWithDefault(map, "Width", fallback));
            Assert.Same(present, Copy002.ParameterMapExtensions.NORRALINGetItemWithDefault(map, "Length", fallback));
            Assert.Same(fallback, Copy002.ParameterMapExtensions.NORRALINGetItemWithDefault(map, "Width", fallback));
            Assert.False(map.Contains("Width"));
        }

        [Fact]
        public void GetWallThicknessInternalReadsThePipeWallThickness()
        {
            var pipe = new Pipe();
            pipe.Parameters[ParameterTypeId.RbsPipeWallThickness] = new Parameter(0.01);

            Assert.Equal(0.01, Copy001.PipeExtensions.NORRALINGetWallThicknessInternal(pipe));
            Assert.Equal(0.01, Copy002.PipeExtensions.NORRALINGetWallThicknessInternal(pipe));
        }

        [Fact]
        public void SetControlledTemplateParameterIdsLeavesTheOtherTemplateParametersNonControlled()
        {
            var template = new View();
            template.TemplateParameterIds.AddRange(new[] { BuiltInParameter.VIEW_SCALE, BuiltInParameter.VIEW_DETAIL_LEVEL }.Select(p => new ElementId(p)));
            var controlled = new[] { BuiltInParameter.VIEW_SCALE, BuiltInParameter.VIEW_PHASE };
            var expected = new[] { new ElementId(BuiltInParameter.VIEW_DETAIL_LEVEL) };

            Copy001.ViewExtensions.NORRALINSetControlledTemplateParameterIds(template, controlled);
            Assert.Equal(expected, template.GetNonControlledTemplateParameterIds());
            template.SetNonControlledTemplateParameterIds(new ElementId[0]);
            Copy002.ViewExtensions.NORRALINSetControlledTemplateParameterIds(template, controlled);
            Assert.Equal(expected, template.GetNonControlledTemplateParameterIds());
        }
    }
}
