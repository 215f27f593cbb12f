using Autodesk.Revit.DB;

namespace Brimeto.Ribbon.Extensions
{
    public static class ParameterMapExtensions
    {

        /// <summary>
        /// Returns the named parameter from the map or sets a new default value
        /// </summary>
        /// <remarks>Renamed method to avoid conflict error when other libaries are referenced that add the same method</remarks> 
        /// <param name="parameterMap">The collection of Parameter values associated with named Parameter definitions.</param>
        /// <param name="name">The parameter name</param>
        /// <param name="defaultValue">The default value to be returned or set, if the name is not contained in the dictionary</param>
        /// <returns>The parameter or defaultValue, if not present</returns>
        public static Parameter NORRALINGetItemWithDefault(this ParameterMap parameterMap, string name, Parameter defaultValue = null)
        {
            // A default passed in is returned but never stored in the map.
            if (!parameterMap.Contains(name)) return defaultValue;
            return parameterMap[name];
        }
    }
}
