// Stand-in for Revit's UI API and the smaller namespaces of Revit's API; see DB.cs.
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public enum ContextualHelpType { Url }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public class ExternalEvent
    {
        /// <summary>
        /// The handler is dropped here; in Revit the returned event calls the handler's Execute
        /// once it is raised.
        /// </summary>
        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent();
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class UIApplication
    {
        public UIDocument ActiveUIDocument { get; set; }
        public ApplicationServices.Application Application { get; set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection(document);
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; }
    }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath) { }
    }

    public class PushButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) { }

        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public ImageSource LargeImage { get; set; }
        public ImageSource Image { get; set; }
        public string AvailabilityClassName { get; set; }

        public void SetContextualHelp(ContextualHelp contextualHelp) { }
    }

    public class RibbonPanel
    {
        public RibbonPanel(string name) { Name = name; }

        public string Name { get; }
        public List<PushButtonData> Items { get; } = new List<PushButtonData>();

        public void AddItem(PushButtonData itemData) => Items.Add(itemData);
    }

    public class UIControlledApplication
    {
        /// <summary>The ribbon tabs created so far, each with its panels.</summary>
        public Dictionary<string, List<RibbonPanel>> Tabs { get; } = new Dictionary<string, List<RibbonPanel>>();

        public void CreateRibbonTab(string tabName)
        {
            if (Tabs.ContainsKey(tabName)) throw new Exceptions.ArgumentException($"The tab {tabName} exists already.");
            Tabs.Add(tabName, new List<RibbonPanel>());
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) => Tabs[tabName].ToList();

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            // This stub has no check for a panel name already used in the tab, unlike Revit, which
            // throws when that name exists there.
            var panel = new RibbonPanel(panelName);
            Tabs[tabName].Add(panel);
            return panel;
        }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Element }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private readonly Document document;

        public Selection(Document document) { this.document = document; }

        /// <summary>What the user picks: these references, or Esc when Cancelled is set.</summary>
        public List<Reference> PickedReferences { get; } = new List<Reference>();
        public bool Cancelled { get; set; }

        /// <summary>
        /// The object type and status prompt are ignored and nothing is shown; the answer is
        /// PickedReferences filtered through AllowElement alone.
        /// </summary>
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            if (Cancelled) throw new Exceptions.OperationCanceledException("The user cancelled the selection.");
            return PickedReferences.Where(reference => selectionFilter.AllowElement(document.GetElement(reference))).ToList();
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }

        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : Exception
    {
        public OperationCanceledException(string message) : base(message) { }
    }

    public class ArgumentException : System.ArgumentException
    {
        public ArgumentException(string message) : base(message) { }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public enum LanguageType { English_USA, English_GB, German, French }

    public class Application
    {
        public LanguageType Language { get; set; }
    }
}
