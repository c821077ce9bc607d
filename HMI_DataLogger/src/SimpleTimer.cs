/*
 * Reports whether a given number of milliseconds has passed since it was last started, using the
 * local wall clock; Restart reuses the previous duration.
 */
using System;

namespace HMI_DataLogger
{
    class SimpleTimer
    {
        private UInt32 Duration { get; set; }
        private DateTime StartTime { get; set; }

        public Boolean Expired
        {
            get
            {
                DateTime now = DateTime.Now;
                // Expiry needs strictly more than Duration milliseconds to have passed, so a zero
                // duration expires on the first later tick.
                if ((now - StartTime).TotalMilliseconds > Duration)
                {
                    return true;
                }
                else return false;
            }
        }

        public SimpleTimer(UInt32 duration)
        {
            Start(duration);
        }

        public void Start(UInt32 duration)
        {
            StartTime = DateTime.Now;
            Duration = duration;
        }

        public void Restart()
        {
            Start(Duration);
        }
    }
}
