/*
 * Builds browser startup options from SettingsStatic. Constructing it loads settings.json, which
 * fills SettingsStatic, so the getters reflect the file; a missing file makes the constructor
 * throw FileNotFoundException.
 */
namespace TorteVel.WebDriver
{
    using Microsoft.Edge.SeleniumTools;
    using OpenQA.Selenium;
    using OpenQA.Selenium.Chrome;
    using System.Collections.Generic;

    public class WebDriverOptions : IWebDriverOptions
    {
        private ISettingsService _settingsService;
        
        public WebDriverOptions()
        {
            _settingsService = new SettingsService();
            _settingsService.GetSettingsAsJson();   
        }
        
        public ChromeOptions GetChromeDriverOptions()
        {
            var options = new ChromeOptions();

            if (SettingsStatic.HeadlessState)
            {
                // Headless Chrome also gets no-sandbox; a visible window is started maximized
                // instead.
                options.AddArguments(new List<string>() { "no-sandbox", "headless" });
            }
            else
            {
                options.AddArgument("start-maximized");
            }
            
            return options;
        }

        public ChromeDriverService GetChromeDriverService()
        {
            var service = ChromeDriverService.CreateDefaultService();
            if(SettingsStatic.HeadlessState)
            {
                // The driver's console window is hidden only for headless runs.
                service.HideCommandPromptWindow = true;
            }
            return service;
        }

        public EdgeOptions GetEdgeDriverOptions()
        {
            var options = new EdgeOptions();
            // Selects the Chromium-based Edge; unlike Chrome, a visible Edge gets no maximize
            // argument.
            options.UseChromium = true;
            if (SettingsStatic.HeadlessState)
            {
                options.AddArguments(new string[] { "headless", "no-sandbox" });
            }
            return options;
        }


    }
}
