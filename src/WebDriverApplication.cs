/*
 * Browser choice; WebDriverContext starts only Chrome and Edge and throws for any other value.
 */
namespace TorteVel.WebDriver
{
    public enum WebDriverApplication
    {
        Chrome=1,
        Mozilla=2,
        Edge=3
    }
}
