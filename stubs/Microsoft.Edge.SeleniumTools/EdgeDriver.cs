// Stand-in for the Microsoft.Edge.SeleniumTools package, which is not served here, for a browser
// these machines lack: it hands on to Selenium's own Chrome classes, so an Edge session is driven by
// chromedriver in Chromium.
namespace Microsoft.Edge.SeleniumTools
{
    using OpenQA.Selenium.Chrome;

    /// <summary>
    /// Launch options; UseChromium is kept for callers, every session here is Chromium-based.
    /// </summary>
    public class EdgeOptions : ChromeOptions
    {
        public bool UseChromium { get; set; }
    }

    public class EdgeDriver : ChromeDriver
    {
        public EdgeDriver(EdgeOptions options) : base(options)
        {
        }
    }
}
