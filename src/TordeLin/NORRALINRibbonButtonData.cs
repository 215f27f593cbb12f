using Autodesk.Revit.UI;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Media;

namespace TordeLin
{
    ///<summary>
    ///Describes the push button that starts a command
    ///</summary>
    public class NORRALINRibbonButtonData
    {
        public string TabName { get; set; }
        public string PanelTitle { get; set; }
        public string ButtonName { get; set; }
        public string ButtonText { get; set; }
        public string ButtonToolTip { get; set; }
        public string ButtonLongDescription { get; set; }
        public Assembly Assembly { get; set; }

        /// <summary>
        /// The external command that the button runs.
        /// </summary>
        public Type RibbonCommandType { get; set; }

        public Type AvailabilityType { get; set; }
        public Type CommandType { get; set; }
        public ContextualHelp ContextualHelp { get; set; }
        public ImageSource BigImage { get; set; }
        public ImageSource SmallImage { get; set; }

        /// <summary>
        /// Adds the button to its panel, creating the tab and the panel where they do not exist yet.
        /// </summary>
        public static void SetupRibbonPushButton(UIControlledApplication application, NORRALINRibbonButtonData data)
        {
            try
            {
                application.CreateRibbonTab(data.TabName);
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException)
            {
                // another add-in has created the tab already
            }

            var panel = application.GetRibbonPanels(data.TabName).FirstOrDefault(p => p.Name == data.PanelTitle)
                ?? application.CreateRibbonPanel(data.TabName, data.PanelTitle);

            var buttonData = new PushButtonData(data.ButtonName, data.ButtonText, data.Assembly.Location, data.RibbonCommandType.FullName)
            {
                ToolTip = data.ButtonToolTip,
                LongDescription = data.ButtonLongDescription,
                LargeImage = data.BigImage,
                Image = data.SmallImage,
                AvailabilityClassName = data.AvailabilityType.FullName
            };
            buttonData.SetContextualHelp(data.ContextualHelp);
            panel.AddItem(buttonData);
        }
    }
}
