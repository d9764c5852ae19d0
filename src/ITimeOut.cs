/*
 * Clock abstraction for deadlines: compute one ahead, then test it.
 */
namespace TorteVel.WebDriver
{
    using System;

    public interface ITimeOut
    {
        DateTime Now { get; }
        DateTime Later(TimeSpan time);
        bool IsTimeOut(DateTime dateTime);
    }
}
