using Autodesk.Revit.UI;
using TordeLin.Availability;

namespace Brimeto.Ribbon.Allazo;
//to define the availability we can extend the IExternalCommandAvailability
//  and use whatever we know about the state of the Revit application
//  in order to decide whether the Command will be available

public class Availability : ProjectDocument
{ /* nothing to do here */ }
