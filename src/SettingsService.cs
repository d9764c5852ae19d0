/*
 * Reads and writes settings.json in the executing assembly's folder. Loading deserializes the file
 * into Settings and then publishes it to SettingsStatic, which the browser options and page-load
 * timeout depend on.
 */
namespace TorteVel.WebDriver
{
    using Newtonsoft.Json;
    using System.IO;
    using System.Reflection;

    public class SettingsService : ISettingsService
    {
        private Settings _settings = null;
        private string settingsFilePath = "";

        public SettingsService()
        {
            settingsFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "settings.json");
        }

        public void GetSettingsAsJson()
        {
            if (File.Exists(settingsFilePath))
            {
                string json = File.ReadAllText(settingsFilePath);
                // Fields missing from the JSON keep their type defaults (false, null, 0).
                _settings = JsonConvert.DeserializeObject<Settings>(json);
                _settings.MapToStaticClass();
            }
            else
            {
                // A missing file is an error on load, so WebDriverOptions cannot be built without
                // it.
                throw new FileNotFoundException("settings file is not found");
            }
        }

        public void SaveSettingsAsJson(Settings settings)
        {
            // Saving never creates the file: if it is absent the call does nothing.
            if (File.Exists(settingsFilePath))
            {
                string jsonSettings = JsonConvert.SerializeObject(settings);
                // Truncates first, so an empty serialization leaves an empty file rather than the
                // old content.
                File.WriteAllText(settingsFilePath, "");

                if (!string.IsNullOrEmpty(jsonSettings))
                {
                    File.WriteAllText(settingsFilePath, jsonSettings);
                }
            }
        }
    }
}
