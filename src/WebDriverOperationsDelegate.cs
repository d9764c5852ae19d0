namespace TorteVel.WebDriver
{
    /// <summary>
    /// Handler shape for ExceptionHandled: the sender plus the failing element and message.
    /// </summary>
    public delegate void WebDriverOperationsDelegate(object source, WebDriverOperationsEventArgs webDriverOperationsEventArgs);
}
