/*
 * Wraps the shared WebDriverContext session with XPath-based lookups, waits, clicks, typing,
 * dropdowns, alerts and navigation. The constructor sets the static browser type before reading
 * Instance, so the type only takes effect if no session is running yet. Depending on the method, a
 * failure shows up as a null or false result, as an ExceptionHandled event, or as a thrown
 * exception. After Stop or TerminateDriver the context is released, and GetWebDriver gives null
 * until something reads Instance again, for example a new WebDriverOperations.
 */
namespace TorteVel.WebDriver
{
    using Microsoft.Edge.SeleniumTools;
    using OpenQA.Selenium;
    using OpenQA.Selenium.Chrome;
    using OpenQA.Selenium.Interactions;
    using OpenQA.Selenium.Remote;
    using OpenQA.Selenium.Support.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    public class WebDriverOperations
    {
        private WebDriverContext webDriverContext;
        /// <summary>
        /// Used only by NavigateToUrl for its retry deadline.
        /// </summary>
        private ITimeOut timeOut;

        /// <summary>
        /// Raised only by SetDropdownValue and by ClickElement taking an element, each time they
        /// swallow an exception.
        /// </summary>
        public event WebDriverOperationsDelegate ExceptionHandled;

        public WebDriverOperations(WebDriverApplication webDriverApplication)
        {
            // Must come before reading Instance; if a session already exists, this value is
            // ignored until it is released.
            WebDriverContext.WebDriverApplication = webDriverApplication;
            webDriverContext = WebDriverContext.Instance;
            timeOut = new TimeOut();
        }

        public void TerminateDriver()
        {
            // Close shuts the current window and Quit ends the driver session; Release then drops
            // the context so a later Instance read starts afresh.
            webDriverContext.GetWebDriver.Close();
            webDriverContext.GetWebDriver.Quit();
            WebDriverContext.Release();
        }

        /// <summary>
        /// True when the element is shown and enabled.
        /// </summary>
        public bool ElementIsInteractable(IWebElement webElement)
        {
            return webElement != null && webElement.Displayed && webElement.Enabled;
        }

        /// <summary>
        /// Waits up to the given seconds, polling each second, for the element to exist, then as
        /// long again for it to be shown and enabled; returns null on timeout.
        /// </summary>
        private IWebElement WaitUntilAndGetElement(string xpath, int seconds = 10)
        {
            try
            {
                // Both waits use the same limit, so the worst case is about twice the seconds,
                // e.g. 20 s with the default 10.
                WebDriverWait webDriverWait = new WebDriverWait(webDriverContext.GetWebDriver, TimeSpan.FromSeconds(seconds))
                { PollingInterval = TimeSpan.FromSeconds(1) };
                // During polling, an element that is not found yet means try again, not failure.
                webDriverWait.IgnoreExceptionTypes(typeof(NoSuchElementException));
                var element = webDriverWait.Until(drv => drv.FindElement(By.XPath(xpath)));
                var defaultWaitForElement = new DefaultWait<IWebElement>(element) { Timeout = TimeSpan.FromSeconds(seconds) };
                defaultWaitForElement.IgnoreExceptionTypes(new Type[] { typeof(ElementNotInteractableException) });
                defaultWaitForElement.Until(ElementIsInteractable);
                return element;
            }
            catch (WebDriverTimeoutException)
            {
                return null;
            }
        }

        public string getVersion()
        {
            // Reads the chromedriverVersion entry of the "chrome" capability map, so it expects a
            // Chrome session.
            var capabilities = ((RemoteWebDriver)webDriverContext.GetWebDriver).Capabilities;
            return (capabilities.GetCapability("chrome") as Dictionary<string, object>)["chromedriverVersion"].ToString();
        }

        public void ExecuteJavascript(string javascript)
        {
            IJavaScriptExecutor jSE = (IJavaScriptExecutor)webDriverContext.GetWebDriver;
            jSE.ExecuteScript(javascript);
        }

        public IAlert GetAlert(int timeout = 10)
        {
            WebDriverWait webDriverWait = new WebDriverWait(webDriverContext.GetWebDriver, TimeSpan.FromSeconds(timeout))
            { PollingInterval = TimeSpan.FromSeconds(1) };
            webDriverWait.IgnoreExceptionTypes(typeof(NoSuchElementException));

            try
            {
                // Polls once a second for up to the given number of seconds; any failure, a
                // timeout included, becomes null.
                return webDriverWait.Until(ExpectedConditions.AlertIsPresent());
            }
            catch
            {
                return null;
            }
        }

        public IWebElement GetElement(string xpath, bool WaitUntilExist = false)
        {
            // With waiting, uses the ten-second default of WaitUntilAndGetElement; without it, a
            // single lookup (still subject to any implicit wait) where any exception gives null.
            if (WaitUntilExist)
            {
                return WaitUntilAndGetElement(xpath);
            }

            try
            {
                return webDriverContext.GetWebDriver.FindElement(By.XPath(xpath));
            }
            catch
            {
                return null;
            }
        }

        public IWebElement GetElementById(string id)
        {
            // Unlike GetElement, a missing element throws NoSuchElementException here.
            return webDriverContext.GetWebDriver.FindElement(By.Id(id));
        }

        public SelectElement GetSelectElement(string xpathDropdown)
        {
            // Waits for the element; a missing dropdown gives null.
            var dropdown = GetElement(xpathDropdown, true);
            return dropdown == null ? null : new SelectElement(dropdown);
        }

        public bool SetDropdownValue(string xpathDropDown, string data, bool byValue = true)
        {
            var dropdown = GetSelectElement(xpathDropDown);
            // A dropdown that never appears returns false without raising ExceptionHandled.
            if (dropdown == null)
                return false;
            try
            {
                // byValue matches the option's value attribute; otherwise the visible text is
                // matched.
                if (byValue)
                {
                    dropdown.SelectByValue(data);
                    return true;
                }
                else
                {
                    dropdown.SelectByText(data);
                    return true;
                }
            }
            catch (Exception exception)
            {
                // Reports the select's underlying element so handlers can tell which dropdown
                // failed.
                ExceptionHandled?.Invoke(this, new WebDriverOperationsEventArgs { webElement = dropdown.WrappedElement, ExceptionMessage = exception.Message });
                return false;
            }
        }

        public bool NavigateToUrl(string url, int attemptSecond = 10)
        {
            // Example: attemptSecond 10 sets a deadline ten seconds ahead; each failed GoToUrl is
            // retried at once, and the method returns false once the deadline is reached. A
            // negative value returns false before any attempt.
            DateTime dateTime = timeOut.Later(TimeSpan.FromSeconds(attemptSecond));

            while (true)
            {
                try
                {
                    if (!timeOut.IsTimeOut(dateTime))
                        return false;
                    webDriverContext.GetWebDriver.Navigate().GoToUrl(url);
                    return true;
                }
                catch
                {
                    continue;
                }
            }
        }

        public bool ClickElement(string xPath)
        {
            // Clicks after the standard wait; unlike the element overload, an exception from Click
            // is not caught.
            var webElement = GetElement(xPath, true);
            if (webElement != null)
            {
                webElement.Click();
                return true;
            }

            return false;
        }

        public bool ClickElement(IWebElement webElement)
        {
            try
            {
                webElement.Click();
                return true;
            }
            catch (Exception exception)
            {
                ExceptionHandled?.Invoke(this, new WebDriverOperationsEventArgs { webElement = webElement, ExceptionMessage = exception.Message });
                return false;
            }
        }

        public void ClickElementWithJavascript(IWebElement webElement)
        {
            IJavaScriptExecutor jSE = (IJavaScriptExecutor)webDriverContext.GetWebDriver;
            // The element is passed as arguments[0] and clicked by page script rather than by the
            // driver.
            jSE.ExecuteScript("arguments[0].click();", new object[] { webElement });
        }

        public string GetAttributeFromElement(string xpath, string attribute)
        {
            var webElement = WaitUntilAndGetElement(xpath);
            if (webElement != null)
                return webElement.GetAttribute(attribute);
            // An empty string means the element was not found; Selenium's GetAttribute itself may
            // return null for an absent attribute.
            return "";
        }

        public void SendKeysToElement(string xpath, string value)
        {
            var webElement = WaitUntilAndGetElement(xpath);
            // Throws NoSuchElementException when the wait times out, unlike the dictionary
            // overload.
            if (webElement != null)
                webElement.SendKeys(value);
            else
                throw new NoSuchElementException();
        }

        public void SendKeysToElement(Dictionary<string, string> elementsXpathAndValues)
        {
            if (elementsXpathAndValues.Count() > 0)
            {
                // Keys are XPaths and values the text to type; an element not found is skipped
                // after costing its full wait.
                foreach (KeyValuePair<string, string> entry in elementsXpathAndValues)
                {
                    var element = WaitUntilAndGetElement(entry.Key);
                    if (element != null)
                        element.SendKeys(entry.Value);
                    else
                        continue;
                }
            }
        }

        public void SetImplicitTimeOut(int timeOut = 15)
        {
            // Applies to every FindElement on the session, including those polled inside
            // WaitUntilAndGetElement.
            webDriverContext.GetWebDriver.Manage().Timeouts().ImplicitWait = TimeSpan.FromSeconds(timeOut);
        }

        public string GetCurrentUrl()
        {
            return webDriverContext.GetWebDriver.Url;
        }

        public void Stop()
        {
            // Quit without Close; like TerminateDriver, it releases the context afterwards.
            webDriverContext.GetWebDriver.Quit();
            WebDriverContext.Release();
        }
    }
}
