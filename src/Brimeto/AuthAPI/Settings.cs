using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace Brimeto.AuthAPI
{
    /// <summary>
    /// A product's settings, kept as a JSON file under the user's application data folder.
    /// </summary>
    public class Settings
    {
        private readonly string filePath;

        public Settings(string productName)
        {
            filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Brimeto", productName + ".json");
        }

        /// <returns>The setting's value, or null when it is not set</returns>
        public string GetProductSetting(string name)
        {
            return (string)Load()[name];
        }

        public void SetProductSetting(string name, string value)
        {
            var settings = Load();
            settings[name] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, settings.ToString());
        }

        private JObject Load()
        {
            return File.Exists(filePath) ? JObject.Parse(File.ReadAllText(filePath)) : new JObject();
        }
    }
}
