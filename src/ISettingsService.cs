/*
 * Contract for loading settings.json into SettingsStatic and saving it back.
 */
namespace TorteVel.WebDriver
{
    public interface ISettingsService
    {
        void GetSettingsAsJson();
        void SaveSettingsAsJson(Settings settings);
    }
}
