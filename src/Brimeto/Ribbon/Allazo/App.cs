/*
 * Adds the Allazo push button to a Revit ribbon panel: AddRibbonPanel gathers the tab, panel and
 * button names, the localised texts, the help link, the two icons and the RibbonCommand,
 * Availability and Command types into one NORRALINRibbonButtonData. It then hands that data, with
 * the application, to SetupRibbonPushButton.
 */
using Autodesk.Revit.UI;
using TordeLin;
using Brimeto.Ribbon.Resources;
using System;
using System.Reflection;
using System.Windows.Media.Imaging;

namespace Brimeto.Ribbon.Allazo;
class App : AbstractNORRALINApp
{
    public override string PanelTitle => LocalisedTexts.QueryPanelTitle;
    /// <summary>
    /// Fixed rather than localised, and passed as ButtonName, unlike the visible ButtonText.
    /// </summary>
    public override string StartupButtonName => "NORRALINAllazo";

    public override void AddRibbonPanel(UIControlledApplication application)
    {
        // The pack URIs name the assembly Allazo, so renaming the assembly or moving the icons out
        // of Resources breaks both images.
        NORRALINRibbonButtonData data = new NORRALINRibbonButtonData()
        {
            TabName = TabTitle,
            PanelTitle = PanelTitle,
            ButtonName = StartupButtonName,
            ButtonText = LocalisedTexts.BtnTitleAllazo,
            ButtonToolTip = LocalisedTexts.BtnTooltipAllazo,
            ButtonLongDescription = LocalisedTexts.BtnLongDescriptionAllazo,
            Assembly = Assembly.GetExecutingAssembly(),
            RibbonCommandType = typeof(RibbonCommand),
            AvailabilityType = typeof(Availability),
            CommandType = typeof(Command),
            ContextualHelp = new ContextualHelp(ContextualHelpType.Url, LocalisedTexts.AllazoDocsLink),
            BigImage = new BitmapImage(new Uri("pack://application:,,,/Allazo;component/Resources/icon32.png")),
            SmallImage = new BitmapImage(new Uri("pack://application:,,,/Allazo;component/Resources/icon16.png"))
        };

        // Every field is filled before this single call, which receives the whole data object at
        // once.
        NORRALINRibbonButtonData.SetupRibbonPushButton(application, data);
    }
}
