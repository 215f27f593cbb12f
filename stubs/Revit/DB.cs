// Stand-in for Autodesk Revit's API (RevitAPI.dll and RevitAPIUI.dll), which ships only with Revit,
// a CAD host that is not rebuilt here. Plain objects that hold what the add-in sets and answer from
// it, with only the members that the add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter { VIEW_SCALE, VIEW_DETAIL_LEVEL, VIEW_PHASE }

    public enum BuiltInCategory { OST_PipeCurves, OST_Walls }

    public enum ViewType { FloorPlan, ThreeD, Section, Elevation, DraftingView }

    public enum ChangePriority { MEPSystems }

    public class ElementSet { }

    public class CategorySet { }

    public class XYZ { }

    public class ElementFilter { }

    public class ChangeType { }

    public class UpdaterData { }

    public class AddInId
    {
        /// <summary>
        /// The Guid is dropped in this stub; Revit's AddInId keeps it and answers it from GetGUID.
        /// </summary>
        public AddInId(Guid val) { }
    }

    public class UpdaterId
    {
        public UpdaterId(AddInId addInId, Guid updaterGuid) { GUID = updaterGuid; }

        public Guid GUID { get; }
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    public static class UpdaterRegistry
    {
        /// <summary>The updaters registered so far, in order.</summary>
        public static List<IUpdater> Updaters { get; } = new List<IUpdater>();

        /// <summary>The triggers added so far, in order.</summary>
        public static List<(UpdaterId Updater, ElementFilter Filter, ChangeType Change)> Triggers { get; } = new List<(UpdaterId, ElementFilter, ChangeType)>();

        /// <summary>
        /// isOptional is ignored and the same updater can be added twice here, whereas Revit throws
        /// when an updater with an already registered id is registered again.
        /// </summary>
        public static void RegisterUpdater(IUpdater updater, bool isOptional) => Updaters.Add(updater);
        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change) => Triggers.Add((id, filter, change));
    }

    public class Document
    {
        private readonly Dictionary<ElementId, Element> elements = new Dictionary<ElementId, Element>();

        public bool IsFamilyDocument { get; set; }
        public View ActiveView { get; set; }

        public Element GetElement(Reference reference) => elements[reference.ElementId];

        internal ElementId Add(Element element)
        {
            var id = new ElementId(elements.Count + 1);
            elements.Add(id, element);
            return id;
        }
    }

    public class Category
    {
        public Category(BuiltInCategory builtInCategory) { Id = new ElementId((long)builtInCategory); }

        public ElementId Id { get; }

        /// <summary>
        /// The document is ignored and a new Category is made on every call, so this stub never
        /// answers null, unlike Revit, which gives null for a category the document does not have.
        /// </summary>
        public static Category GetCategory(Document document, BuiltInCategory categoryId) => new Category(categoryId);
    }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }

        public ElementId ElementId { get; }
    }

    public class ElementId
    {
        public ElementId(long value) { Value = value; }
        public ElementId(BuiltInParameter parameter) : this((long)parameter) { }

        public long Value { get; }

        public override bool Equals(object obj) => obj is ElementId other && other.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
        public static bool operator ==(ElementId left, ElementId right) => Equals(left, right);
        public static bool operator !=(ElementId left, ElementId right) => !Equals(left, right);
    }

    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }

        public string TypeId { get; }
    }

    public static class ParameterTypeId
    {
        public static ForgeTypeId RbsPipeWallThickness { get; } = new ForgeTypeId("autodesk.revit.parameter:rbsPipeWallThickness");
    }

    public class Parameter
    {
        private readonly double value;

        public Parameter(double value) { this.value = value; }

        public double AsDouble() => value;
    }

    public class ParameterMap
    {
        private readonly Dictionary<string, Parameter> parameters = new Dictionary<string, Parameter>();

        public Parameter this[string key] => parameters[key];
        public bool Contains(string key) => parameters.ContainsKey(key);
        public void Insert(string key, Parameter item) => parameters[key] = item;
    }

    public class Element
    {
        /// <summary>An element made with a document is added to it and gets its id there.</summary>
        public Element(Document document = null)
        {
            Document = document;
            Id = document?.Add(this);
        }

        public Document Document { get; }
        public ElementId Id { get; }
        public Category Category { get; set; }

        /// <summary>The element's parameters by type id; GetParameter answers null for one not here.</summary>
        public Dictionary<ForgeTypeId, Parameter> Parameters { get; } = new Dictionary<ForgeTypeId, Parameter>();

        public Parameter GetParameter(ForgeTypeId parameterTypeId) => Parameters.TryGetValue(parameterTypeId, out var parameter) ? parameter : null;
    }

    public class View : Element
    {
        private List<ElementId> nonControlledTemplateParameterIds = new List<ElementId>();

        public View(Document document = null) : base(document) { }

        public ViewType ViewType { get; set; }

        /// <summary>The parameters that this view, as a template, can control.</summary>
        public List<ElementId> TemplateParameterIds { get; } = new List<ElementId>();

        public ICollection<ElementId> GetTemplateParameterIds() => TemplateParameterIds.ToList();
        public ICollection<ElementId> GetNonControlledTemplateParameterIds() => nonControlledTemplateParameterIds.ToList();
        public void SetNonControlledTemplateParameterIds(ICollection<ElementId> newSet) => nonControlledTemplateParameterIds = newSet.ToList();
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class Pipe : Element
    {
        public Pipe(Document document = null) : base(document) { }
    }
}
