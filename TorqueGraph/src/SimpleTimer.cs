/*
 * Measures elapsed wall-clock time against a duration in milliseconds; Expired becomes true once
 * more than Duration has passed since the last Start or Restart.
 */
using System;

namespace TorqueGraph
{
    class SimpleTimer
    {
        public SimpleTimer(uint duration)
        {
            Start(duration);
        }

        public void Start(uint duration)
        {
            StartTime = DateTime.Now;
            Duration = duration;
        }

        public void Restart()
        {
            Start(Duration);
        }

        private uint Duration { get; set; }
        private DateTime StartTime { get; set; }
        public bool Expired
        {
            get
            {
                if ((DateTime.Now - StartTime).TotalMilliseconds > Duration)
                    return true;
                return false;
            }
        }
    }
}
