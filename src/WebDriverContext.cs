namespace TorteVel.WebDriver
{
    using Microsoft.Edge.SeleniumTools;
    using OpenQA.Selenium;
    using OpenQA.Selenium.Chrome;
    using OpenQA.Selenium.Support.UI;
    using System;

    /// <summary>
    /// Lazily created single browser session shared by the whole process; the browser type is read
    /// when Instance starts it, on first access or after Release.
    /// </summary>
    public sealed class WebDriverContext
    {
        private WebDriverContext(WebDriverApplication webDriverApplication)
        {
            // Constructing WebDriverOptions reads settings.json, so SettingsStatic is filled
            // before any option below is built.
            IWebDriverOptions webDriverOptions = new WebDriverOptions();

            switch (webDriverApplication)
            {
                case WebDriverApplication.Chrome:
                    {
                        webDriver = new ChromeDriver(webDriverOptions.GetChromeDriverService(), webDriverOptions.GetChromeDriverOptions());
                        break;
                    }
                case WebDriverApplication.Edge:
                    {
                        webDriver = new EdgeDriver(webDriverOptions.GetEdgeDriverOptions());
                        break;
                    }
                default:
                    // Reached for Mozilla or any unlisted value.
                    throw new ArgumentNullException("Application Type Is Not Found : null");
            }
            // Zero or negative leaves the driver's default page-load timeout in place.
            if (SettingsStatic.PageLoadTimeout > 0)
                webDriver.Manage().Timeouts().PageLoad = TimeSpan.FromSeconds(SettingsStatic.PageLoadTimeout);
        }

        /// <summary>
        /// Held statically, so every WebDriverContext access returns the same driver.
        /// </summary>
        private static IWebDriver webDriver;
        private static WebDriverApplication _webDriverApplication;

        private static WebDriverContext instance = null;
        private static readonly object padlock = new object();

        public static WebDriverApplication WebDriverApplication { get => _webDriverApplication; set => _webDriverApplication = value; }
        public static WebDriverContext Instance
        {
            get
            {
                // The lock keeps two threads from starting two browsers on first access.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        // Later changes to WebDriverApplication have no effect once the instance
                        // exists.
                        instance = new WebDriverContext(WebDriverApplication);
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Drops the quit session, so the next read of Instance starts a new browser.
        /// </summary>
        internal static void Release()
        {
            lock (padlock)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Null until Instance has been read once, and again after Release.
        /// </summary>
        public IWebDriver GetWebDriver
        {
            get
            {
                if (instance != null)
                    return webDriver;

                return null;
            }
        }
    }
}
