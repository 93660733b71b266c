using System;
using System.Runtime.Serialization;

namespace TWS_Constants
{
    /// <summary>
    /// Exception thrown by the TWS server classes for a functional error (missing data, invalid
    /// request); its message is reported to the caller.
    /// </summary>
    [Serializable]
    public class CTwsException : Exception
    {
        public CTwsException()
        {
        }

        public CTwsException(string message)
            : base(message)
        {
        }

        public CTwsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected CTwsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
