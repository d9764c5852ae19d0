/*
 * Runs WebDriverOperations against the local page.html in one browser shared by the "Browser"
 * xUnit collection. Each test instance reloads the page in its constructor, so tests start from an
 * empty form but keep the same session. Disposing the fixture ends that session, then checks that
 * a fresh operations object starts a browser the old one also reaches.
 */
namespace TorteVel.WebDriver.Tests
{
    using OpenQA.Selenium;
    using OpenQA.Selenium.Remote;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Starts the one shared headless browser for the collection and ends it once at the end.
    /// </summary>
    public class BrowserFixture : IDisposable
    {
        /// <summary>
        /// An absolute file URI for page.html beside the test assembly; GetCurrentUrl results are
        /// compared against this exact string.
        /// </summary>
        public static readonly string PageUrl = new Uri(Path.Combine(AppContext.BaseDirectory, "page.html")).AbsoluteUri;

        public WebDriverOperations Operations { get; } = new WebDriverOperations(WebDriverApplication.Chrome);

        public void Dispose()
        {
            // Read before termination so the same driver object can be checked afterwards for a
            // null SessionId.
            var driver = (RemoteWebDriver)WebDriverContext.Instance.GetWebDriver;
            Operations.TerminateDriver();
            Assert.Null(driver.SessionId);

            // The next operations object starts a new browser, which the earlier one drives too.
            var restarted = new WebDriverOperations(WebDriverApplication.Chrome);
            Assert.True(restarted.NavigateToUrl(PageUrl));
            Assert.Equal(PageUrl, Operations.GetCurrentUrl());
            restarted.TerminateDriver();
        }
    }

    /// <summary>
    /// xUnit creates one BrowserFixture for every class marked with this collection name and
    /// disposes it after the last of them.
    /// </summary>
    [CollectionDefinition("Browser")]
    public class BrowserCollection : ICollectionFixture<BrowserFixture>
    {
    }

    [Collection("Browser")]
    public class BrowserTests
    {
        private readonly WebDriverOperations operations;

        /// <summary>
        /// A new instance is built per test, so this navigation discards form input and dropdown
        /// choices left by the previous test.
        /// </summary>
        public BrowserTests(BrowserFixture fixture)
        {
            operations = fixture.Operations;
            Assert.True(operations.NavigateToUrl(BrowserFixture.PageUrl));
        }

        [Fact]
        public void NavigateToUrl_OpensThePageAndGivesUpOnABadUrl()
        {
            Assert.Equal(BrowserFixture.PageUrl, operations.GetCurrentUrl());
            Assert.False(operations.NavigateToUrl("not a url", 1));
        }

        [Fact]
        public void GetElement_FindsByXPathWithAndWithoutWaiting()
        {
            Assert.Equal("name", operations.GetElement("//input[@id='name']").GetAttribute("id"));
            Assert.Equal("city", operations.GetElement("//input[@id='city']", true).GetAttribute("id"));
            // GetElement reports failure as null, both for an absent node and, with the wait flag,
            // for the hidden button; GetElementById instead lets NoSuchElementException escape.
            Assert.Null(operations.GetElement("//input[@id='missing']"));
            Assert.Null(operations.GetElement("//button[@id='hidden']", true));
            Assert.Equal("greet", operations.GetElementById("greet").GetAttribute("id"));
            Assert.Throws<NoSuchElementException>(() => operations.GetElementById("missing"));
        }

        [Fact]
        public void SendKeysToElement_FillsOneFieldOrSeveral()
        {
            operations.SendKeysToElement("//input[@id='name']", "Ada");
            // The entry for an absent field is expected to be skipped quietly, without stopping
            // the city entry.
            operations.SendKeysToElement(new Dictionary<string, string> { { "//input[@id='city']", "Paris" }, { "//input[@id='missing']", "skipped" } });

            Assert.Equal("Ada", operations.GetAttributeFromElement("//input[@id='name']", "value"));
            Assert.Equal("Paris", operations.GetAttributeFromElement("//input[@id='city']", "value"));
        }

        [Fact]
        public void SetDropdownValue_ChoosesByValueOrTextAndRefusesAMissingOption()
        {
            Assert.True(operations.SetDropdownValue("//select[@id='color']", "green"));
            Assert.Equal("green", operations.GetAttributeFromElement("//select[@id='color']", "value"));
            // With false the match is on visible text: "Red" picks the option whose value is
            // "red", and "Blue" fails because no option shows that text.
            Assert.True(operations.SetDropdownValue("//select[@id='color']", "Red", false));
            Assert.Equal("red", operations.GetAttributeFromElement("//select[@id='color']", "value"));
            Assert.False(operations.SetDropdownValue("//select[@id='color']", "Blue", false));
            Assert.False(operations.SetDropdownValue("//select[@id='missing']", "red"));
        }

        [Fact]
        public void ClickElement_ByXPathElementAndJavascriptRaisesTheAlert()
        {
            operations.SendKeysToElement("//input[@id='name']", "Ada");
            var button = operations.GetElementById("greet");
            // Each click must raise "Hello Ada", and that alert is accepted before the next click
            // so it cannot block it.
            var clicks = new List<Action>
            {
                () => Assert.True(operations.ClickElement("//button[@id='greet']")),
                () => Assert.True(operations.ClickElement(button)),
                () => operations.ClickElementWithJavascript(button)
            };

            foreach (var click in clicks)
            {
                click();
                var alert = operations.GetAlert();
                Assert.Equal("Hello Ada", alert.Text);
                alert.Accept();
            }
        }

        [Fact]
        public void ExecuteJavascript_RunsInThePage()
        {
            operations.ExecuteJavascript("document.getElementById('city').value = 'Rome';");

            Assert.Equal("Rome", operations.GetAttributeFromElement("//input[@id='city']", "value"));
        }

        [Fact]
        public void SetImplicitTimeOut_SetsTheDriversImplicitWait()
        {
            try
            {
                // Inside try so the finally puts the implicit wait back to zero even if the
                // assertion fails, since later tests share this driver.
                operations.SetImplicitTimeOut(2);

                Assert.Equal(TimeSpan.FromSeconds(2), WebDriverContext.Instance.GetWebDriver.Manage().Timeouts().ImplicitWait);
            }
            finally
            {
                operations.SetImplicitTimeOut(0);
            }
        }

        [Fact]
        public void GetVersion_GivesTheDriversVersion()
        {
            Assert.Matches(@"^\d+\.\d+\.\d+\.\d+ ", operations.getVersion());
        }

        [Fact]
        public void ExceptionHandled_IsRaisedWhenAnOperationSwallowsAnError()
        {
            var watched = new WebDriverOperations(WebDriverApplication.Chrome);
            var raised = new List<WebDriverOperationsEventArgs>();
            watched.ExceptionHandled += (source, args) => raised.Add(args);
            // Found without waiting, so the hidden button comes back; clicking it then fails
            // inside ClickElement, which returns false and raises one event carrying that element
            // and a non-empty message.
            var hidden = watched.GetElement("//button[@id='hidden']");

            Assert.False(watched.ClickElement(hidden));
            Assert.Single(raised);
            Assert.Equal(hidden, raised[0].webElement);
            Assert.False(string.IsNullOrEmpty(raised[0].ExceptionMessage));

            // A value missing from the list raises a second event whose element is the select
            // itself.
            Assert.False(watched.SetDropdownValue("//select[@id='color']", "blue"));
            Assert.Equal(2, raised.Count);
            Assert.Equal("color", raised[1].webElement.GetAttribute("id"));
        }
    }
}
