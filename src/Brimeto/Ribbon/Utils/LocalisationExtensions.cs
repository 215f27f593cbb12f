using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using System.Globalization;
using System.Threading;

namespace Brimeto.Ribbon.Utils
{
    public static class LocalisationExtensions
    {
        /// <summary>
        /// Sets the UI culture to Revit's language, so that LocalisedTexts answers in it.
        /// </summary>
        public static void LocaliseApp(this UIApplication application)
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(application.Application.Language switch
            {
                LanguageType.English_GB => "en-GB",
                LanguageType.German => "de-DE",
                LanguageType.French => "fr-FR",
                _ => "en-US"
            });
        }
    }
}
