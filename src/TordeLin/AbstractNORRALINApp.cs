using Autodesk.Revit.UI;

namespace TordeLin
{
    ///<summary>
    ///Represents an add-in that puts its start-up button on Revit's ribbon
    ///</summary>
    public abstract class AbstractNORRALINApp : IExternalApplication
    {
        /// <summary>
        /// The ribbon tab that all NORRALIN add-ins share.
        /// </summary>
        public string TabTitle => "NORRALIN";

        public abstract string PanelTitle { get; }

        public abstract string StartupButtonName { get; }

        public abstract void AddRibbonPanel(UIControlledApplication application);

        public Result OnStartup(UIControlledApplication application)
        {
            AddRibbonPanel(application);
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
