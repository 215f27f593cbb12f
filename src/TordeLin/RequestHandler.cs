using Autodesk.Revit.UI;

namespace TordeLin
{
    ///<summary>
    ///Passes the requests of a modeless view to its model in Revit's API context
    ///</summary>
    public class RequestHandler : IExternalEventHandler
    {
        private readonly NORRALINModel model;

        public RequestHandler(NORRALINModel model)
        {
            this.model = model;
            model.ExternalEvent = ExternalEvent.Create(this);
        }

        public void Execute(UIApplication app)
        {
            model.HandleRequest(app);
        }

        public string GetName()
        {
            return GetType().FullName;
        }
    }
}
