/*
 * Holds the values read from settings.json; MapToStaticClass publishes them on SettingsStatic for
 * code that holds no Settings instance.
 */
namespace TorteVel.WebDriver
{
    using Newtonsoft.Json;
    using System.Linq;
    using System.Reflection;

    public class Settings
    {
        public bool HeadlessState { get; set; }
        public string Driver { get; set; }
        public string DriverVersion { get; set; }
        public int ImplicitTimeOut { get; set; }
        public int NumberOfAttempts { get; set; }
        public int PageLoadTimeout { get; set; }

        public void MapToStaticClass()
        {
            PropertyInfo[] settingsProps = GetType().GetProperties(),
                settingsStaticProps = typeof(SettingsStatic).GetProperties(BindingFlags.Static | BindingFlags.Public);

            foreach (var prop in settingsProps)
            {
                // Single throws unless SettingsStatic has exactly one property with this name, so
                // both classes must keep matching property names.
                PropertyInfo propInfo = settingsStaticProps.Single(p => p.Name == prop.Name);
                propInfo.SetValue(null, prop.GetValue(this));
            }
        }
    }
}
