/*
 * Fills in the local page.html in a browser chosen by the first argument and clicks its greet
 * button. It then prints the greeting alert, the chosen colour value and the current URL before
 * ending the driver.
 */
namespace TorteVel.WebDriver.Example
{
    using System;
    using System.IO;

    /// <summary>
    /// Drives page.html in the browser named by the first argument (Chrome when none is given).
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            // Parsing ignores case, so "chrome" selects Chrome; an unknown name makes Enum.Parse
            // throw before any browser starts.
            var application = args.Length > 0 ? (WebDriverApplication)Enum.Parse(typeof(WebDriverApplication), args[0], true) : WebDriverApplication.Chrome;
            var operations = new WebDriverOperations(application);

            operations.NavigateToUrl(new Uri(Path.Combine(AppContext.BaseDirectory, "page.html")).AbsoluteUri);
            operations.SendKeysToElement("//input[@id='name']", "Ada");
            operations.SetDropdownValue("//select[@id='color']", "Green", false);
            operations.ClickElement("//button[@id='greet']");
            var alert = operations.GetAlert();
            Console.WriteLine("Alert: " + alert.Text);
            // Accepting closes the alert before the next commands read the page.
            alert.Accept();
            Console.WriteLine("Color: " + operations.GetAttributeFromElement("//select[@id='color']", "value"));
            Console.WriteLine("Url: " + operations.GetCurrentUrl());

            operations.TerminateDriver();
        }
    }
}
