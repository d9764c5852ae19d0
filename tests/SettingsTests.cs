// Tests that touch settings.json or the shared browser run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TorteVel.WebDriver.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Xunit;

    /// <summary>
    /// Works on the real settings.json in the output folder, so each test that moves or overwrites
    /// it puts the original back in a finally block.
    /// </summary>
    public class SettingsTests
    {
        private static readonly string settingsFilePath = Path.Combine(AppContext.BaseDirectory, "settings.json");

        [Fact]
        public void GetSettingsAsJson_LoadsShippedFileIntoSettingsStatic()
        {
            // Both values are first set to differ from the shipped file, so the assertions prove
            // loading overwrote them: the file is expected to hold headless true and a page load
            // timeout of 60.
            SettingsStatic.HeadlessState = false;
            SettingsStatic.PageLoadTimeout = 0;

            // Nothing is taken from the call's result here; its effect is checked through the
            // SettingsStatic fields.
            new SettingsService().GetSettingsAsJson();

            Assert.True(SettingsStatic.HeadlessState);
            Assert.Equal(60, SettingsStatic.PageLoadTimeout);
        }

        [Fact]
        public void SaveSettingsAsJson_WritesValuesThatLoadBack()
        {
            // The original text is kept so the finally block restores the shipped file for the
            // other tests, which expect its values.
            string original = File.ReadAllText(settingsFilePath);
            try
            {
                var service = new SettingsService();
                service.SaveSettingsAsJson(new Settings { HeadlessState = false, Driver = "Edge", DriverVersion = "1.2", ImplicitTimeOut = 7, NumberOfAttempts = 4, PageLoadTimeout = 9 });
                service.GetSettingsAsJson();

                Assert.False(SettingsStatic.HeadlessState);
                Assert.Equal("Edge", SettingsStatic.Driver);
                Assert.Equal("1.2", SettingsStatic.DriverVersion);
                Assert.Equal(7, SettingsStatic.ImplicitTimeOut);
                Assert.Equal(4, SettingsStatic.NumberOfAttempts);
                Assert.Equal(9, SettingsStatic.PageLoadTimeout);
            }
            finally
            {
                File.WriteAllText(settingsFilePath, original);
            }
        }

        [Fact]
        public void MissingFile_LoadThrowsAndSaveWritesNothing()
        {
            // Renaming the file away makes it absent; loading must then throw
            // FileNotFoundException, while saving must not create a new file.
            File.Move(settingsFilePath, settingsFilePath + ".away");
            try
            {
                var service = new SettingsService();
                Assert.Throws<FileNotFoundException>(() => service.GetSettingsAsJson());
                service.SaveSettingsAsJson(new Settings());
                Assert.False(File.Exists(settingsFilePath));
            }
            finally
            {
                File.Move(settingsFilePath + ".away", settingsFilePath);
            }
        }

        [Fact]
        public void WebDriverOptions_FollowHeadlessState()
        {
            // The options follow SettingsStatic at call time, so toggling HeadlessState between
            // calls changes the result: headless adds headless and no-sandbox, otherwise Chrome
            // gets only start-maximized and Edge gets no arguments.
            var webDriverOptions = new WebDriverOptions();

            SettingsStatic.HeadlessState = true;
            var chromeOptions = webDriverOptions.GetChromeDriverOptions();
            Assert.Contains("headless", chromeOptions.Arguments);
            Assert.Contains("no-sandbox", chromeOptions.Arguments);
            Assert.DoesNotContain("start-maximized", chromeOptions.Arguments);
            var edgeOptions = webDriverOptions.GetEdgeDriverOptions();
            Assert.True(edgeOptions.UseChromium);
            Assert.Contains("headless", edgeOptions.Arguments);
            Assert.Contains("no-sandbox", edgeOptions.Arguments);

            SettingsStatic.HeadlessState = false;
            Assert.Equal(new[] { "start-maximized" }, webDriverOptions.GetChromeDriverOptions().Arguments.ToArray());
            Assert.Empty(webDriverOptions.GetEdgeDriverOptions().Arguments);
        }
    }
}
