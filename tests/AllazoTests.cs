/*
 * Exercises the Allazo command's parts against the Revit classes under stubs: the category
 * selection filter, the two availability checks, the model's Initialise that picks pipes and reads
 * their wall thickness, and the updater base class's registration and naming. Each test builds its
 * own Document, wrapped by Active, except the updater tests. Those write into UpdaterRegistry's
 * static lists, which every test in the run shares, so the trigger test looks only at entries
 * carrying its own updater's Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Brimeto.Ribbon.Allazo;
using Brimeto.Ribbon.SelectionFilters;
using TordeLin;
using TordeLin.Availability;
using Xunit;

namespace Brimeto.Tests
{
    public class AllazoTests
    {
        /// <summary>
        /// A minimal concrete updater whose type name the naming test reads; DoExecute does
        /// nothing, since only setup and naming are tested.
        /// </summary>
        private class Pipe__Auto_Size : AbstractUpdater
        {
            public Pipe__Auto_Size(IList<Change> changes) : base(null, new AddInId(Guid.NewGuid()), ChangePriority.MEPSystems, changes) { }

            /// <summary>
            /// A fresh Guid per instance keeps each updater's triggers apart in the shared
            /// registry.
            /// </summary>
            public override Guid Guid { get; } = Guid.NewGuid();

            public override void DoExecute(UpdaterData data) { }
        }

        [Fact]
        public void CategorySelectionFilterAllowsOnlyElementsOfItsCategory()
        {
            var document = new Document();
            var filter = new CategorySelectionFilter(BuiltInCategory.OST_PipeCurves);

            Assert.True(filter.AllowElement(new Pipe(document) { Category = new Category(BuiltInCategory.OST_PipeCurves) }));
            Assert.False(filter.AllowElement(new Element(document) { Category = new Category(BuiltInCategory.OST_Walls) }));
            // An element with no Category at all must be refused, so the filter has to cope with a
            // null Category.
            Assert.False(filter.AllowElement(new Element(document)));
        }

        [Fact]
        public void AllazoIsAvailableInProjectDocumentsOnly()
        {
            var availability = new Availability();

            Assert.True(availability.IsCommandAvailable(Active(new Document()), null));
            Assert.False(availability.IsCommandAvailable(Active(new Document { IsFamilyDocument = true }), null));
            // A UIApplication with no active document counts as unavailable rather than failing.
            Assert.False(availability.IsCommandAvailable(new UIApplication(), null));
        }

        [Fact]
        public void PlanOr3DViewInProjectDocumentNeedsASupportedActiveView()
        {
            var document = new Document();
            document.ActiveView = new View(document) { ViewType = ViewType.FloorPlan };
            var availability = new PlanOr3DViewInProjectDocument();

            Assert.True(availability.IsCommandAvailable(Active(document), null));
            document.ActiveView.ViewType = ViewType.DraftingView;
            Assert.False(availability.IsCommandAvailable(Active(document), null));
        }

        [Fact]
        public void InitialiseKeepsThePickedPipesWallThicknessInMillimetres()
        {
            var document = new Document();
            var pipe = new Pipe(document) { Category = new Category(BuiltInCategory.OST_PipeCurves) };
            pipe.Parameters[ParameterTypeId.RbsPipeWallThickness] = new Parameter(0.01);
            var wall = new Element(document) { Category = new Category(BuiltInCategory.OST_Walls) };
            var application = Active(document);
            application.ActiveUIDocument.Selection.PickedReferences.AddRange(new[] { new Reference(pipe), new Reference(wall) });
            var model = new AllazoModel();
            var message = "";

            Assert.Equal(Result.Succeeded, model.Initialise(new ExternalCommandData { Application = application }, ref message, new ElementSet()));
            // The wall was picked too, but the filter drops it, so only the pipe's id is a key.
            Assert.Equal(new[] { pipe.Id }, model.WallThicknesses.Keys);
            // 0.01 is the internal value in feet; 0.01 × 304.8 = 3.048 millimetres, compared to
            // six decimal places.
            Assert.Equal(3.048, model.WallThicknesses[pipe.Id], 6);
        }

        [Fact]
        public void InitialiseLetsACancelledPickEndTheCommand()
        {
            var application = Active(new Document());
            application.ActiveUIDocument.Selection.Cancelled = true;
            var message = "";

            // Esc is not turned into Result.Cancelled: the exception from PickObjects must pass
            // out of Initialise.
            Assert.Throws<Autodesk.Revit.Exceptions.OperationCanceledException>(() => new AllazoModel().Initialise(new ExternalCommandData { Application = application }, ref message, new ElementSet()));
        }

        [Fact]
        public void SetupRegistersTheUpdaterOnceWithATriggerPerChangeType()
        {
            ElementFilter pipes = new ElementFilter(), fittings = new ElementFilter();
            ChangeType added = new ChangeType(), geometry = new ChangeType();
            var updater = new Pipe__Auto_Size(new List<AbstractUpdater.Change>
            {
                new AbstractUpdater.Change { Filter = pipes, ChangeTypes = new[] { added, geometry } },
                new AbstractUpdater.Change { Filter = fittings, ChangeTypes = new[] { added } }
            });

            updater.Setup();

            // Single with a value checks that exactly one entry equals this updater, so Setup
            // registered it once.
            Assert.Single(UpdaterRegistry.Updaters, updater);
            // One trigger per filter and change type, in the order the changes and their
            // ChangeTypes were listed: pipes gets two, fittings one.
            Assert.Equal(new[] { (pipes, added), (pipes, geometry), (fittings, added) }, UpdaterRegistry.Triggers.Where(t => t.Updater.GUID == updater.Guid).Select(t => (t.Filter, t.Change)));
        }

        [Fact]
        public void AnUpdaterIsNamedAfterItsType()
        {
            var updater = new Pipe__Auto_Size(new List<AbstractUpdater.Change>());

            // The expected name shows the type name's double underscore turned into a colon and
            // space, and the single underscore into a space.
            Assert.Equal("Pipe: Auto Size", updater.GetUpdaterName());
            Assert.Equal("Pipe: Auto Size", updater.GetAdditionalInformation());
        }

        private static UIApplication Active(Document document)
        {
            return new UIApplication { ActiveUIDocument = new UIDocument(document) };
        }
    }
}
