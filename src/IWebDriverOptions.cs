/*
 * Supplies Selenium Edge options, and Chrome options plus its driver service, for starting a
 * browser session.
 */
namespace TorteVel.WebDriver
{
    using Microsoft.Edge.SeleniumTools;
    using OpenQA.Selenium.Chrome;

    public interface IWebDriverOptions
    {
        EdgeOptions GetEdgeDriverOptions();
        ChromeOptions GetChromeDriverOptions();
        ChromeDriverService GetChromeDriverService();
    }
}
