/*
 * Defines two ApplicationException subclasses, OverLimitException and UnAuthException, each with
 * the usual four constructors that pass straight to the base class and add no data of their own.
 */
using System;

namespace GalmeDor
{
    public class OverLimitException : System.ApplicationException
    {
        public OverLimitException()
        {
        }

        public OverLimitException(string message)
            : base(message)
        {
        }

        public OverLimitException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor, used when a serialized instance is rebuilt.
        /// </summary>
        protected OverLimitException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Same shape as OverLimitException; only the type differs, so callers can catch the two cases
    /// separately.
    /// </summary>
    public class UnAuthException : System.ApplicationException
    {
        public UnAuthException()
        {
        }

        public UnAuthException(string message)
            : base(message)
        {
        }

        public UnAuthException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        protected UnAuthException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
