using System;

namespace evvoLin.Platform.Mobile.BL.Exceptions
{
    /// <summary>
    /// The server refused a request because no user is signed in; ApplicationController answers
    /// it by logging off.
    /// </summary>
    public class NotLoggedException : Exception
    {
        public NotLoggedException()
        {
        }

        public NotLoggedException(string message) : base(message)
        {
        }
    }
}
