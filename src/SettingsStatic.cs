/*
 * Process-wide copy of the current settings, filled by Settings.MapToStaticClass and read when
 * browser options and the page-load timeout are applied.
 */
namespace TorteVel.WebDriver
{
    using Newtonsoft.Json;

    public static class SettingsStatic
    {
        public static bool HeadlessState { get; set; }
        public static string Driver { get; set; }
        public static string DriverVersion { get; set; }
        public static int ImplicitTimeOut { get; set; }
        public static int NumberOfAttempts { get; set; }
        public static int PageLoadTimeout { get; set; }
    }
}
