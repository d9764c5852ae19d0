/*
 * Payload of ExceptionHandled: the element involved and the caught exception's message.
 */
namespace TorteVel.WebDriver
{
    using OpenQA.Selenium;
    using System;

    public class WebDriverOperationsEventArgs : EventArgs
    {
        public IWebElement webElement { get; set; }
        public String ExceptionMessage { get; set; }
    }
}
