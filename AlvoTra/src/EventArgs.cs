/*
 * Event argument types: one carries a device collection and a success flag, the other a message
 * and a success flag.
 */
using System;

namespace AlvoTra
{
    public class NewDeviceArgs : EventArgs
    {
        public NormeTecCollection Devices { get; set; }
        public bool Success { get; set; }
    }

    public class CompletedEventArgs : EventArgs
    {
        public string Message { get; set; }
        public bool Success { get; set; }
    }
}
