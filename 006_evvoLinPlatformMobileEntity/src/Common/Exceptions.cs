using System;

namespace evvoLin.Platform.Common.Exceptions
{
    /// <summary>
    /// A failure the user can be told about, such as a file whose hash does not match.
    /// </summary>
    public class BusinessException : Exception
    {
        public BusinessException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A failure of the program itself, such as an operation the current platform cannot do.
    /// </summary>
    public class TechnicalException : Exception
    {
        public TechnicalException(string message) : base(message)
        {
        }
    }
}
