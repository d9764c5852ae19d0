/*
 * ITimeOut on the local DateTime.Now clock.
 */
namespace TorteVel.WebDriver
{
    using System;

    public class TimeOut : ITimeOut
    {
        public DateTime Now { get => DateTime.Now; }

        public bool IsTimeOut(DateTime dateTime)
        {
            // True while the deadline is still ahead, false once it is reached or past.
            return DateTime.Now < dateTime;
        }

        public DateTime Later(TimeSpan time)
        {
            return DateTime.Now.Add(time);
        }
    }
}
