using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Brimeto.AuthAPI;
using System;

namespace TordeLin
{
    ///<summary>
    ///Represents the model of a command: initialised before its view is shown, processed after it
    ///</summary>
    public abstract class NORRALINModel
    {
        public LeaseManager AppInfo { get; set; }

        /// <summary>
        /// Called by Finalise, so that the app releases its model and view.
        /// </summary>
        public Action OnFinalise { get; set; }

        /// <summary>
        /// Raised by a modeless view so that HandleRequest runs in Revit's API context.
        /// </summary>
        public ExternalEvent ExternalEvent { get; set; }

        public abstract Result Initialise(ExternalCommandData commandData, ref string message, ElementSet elements);

        public abstract Result Process(ExternalCommandData commandData, ref string message, ElementSet elements);

        /// <summary>
        /// Handles a view's request once Revit has raised the model's ExternalEvent.
        /// </summary>
        public virtual void HandleRequest(UIApplication application) { }

        public void Finalise()
        {
            OnFinalise?.Invoke();
        }
    }
}
