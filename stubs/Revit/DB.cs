// Stand-in for Autodesk Revit's API (RevitAPI.dll and RevitAPIUI.dll), which ships only with Revit,
// a CAD host that is not rebuilt here. Plain objects that hold what the add-in sets and answer from
// it, with only the members that the add-in calls.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter { VIEW_SCALE, VIEW_DETAIL_LEVEL, VIEW_PHASE }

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
        /// <summary>The element's parameters by type id; GetParameter answers null for one not here.</summary>
        public Dictionary<ForgeTypeId, Parameter> Parameters { get; } = new Dictionary<ForgeTypeId, Parameter>();

        public Parameter GetParameter(ForgeTypeId parameterTypeId) => Parameters.TryGetValue(parameterTypeId, out var parameter) ? parameter : null;
    }

    public class View : Element
    {
        private List<ElementId> nonControlledTemplateParameterIds = new List<ElementId>();

        /// <summary>The parameters that this view, as a template, can control.</summary>
        public List<ElementId> TemplateParameterIds { get; } = new List<ElementId>();

        public ICollection<ElementId> GetTemplateParameterIds() => TemplateParameterIds.ToList();
        public ICollection<ElementId> GetNonControlledTemplateParameterIds() => nonControlledTemplateParameterIds.ToList();
        public void SetNonControlledTemplateParameterIds(ICollection<ElementId> newSet) => nonControlledTemplateParameterIds = newSet.ToList();
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class Pipe : Element { }
}
