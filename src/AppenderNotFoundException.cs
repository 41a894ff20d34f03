/*
 * Exception for an appender that cannot be found. It adds no state and forwards each constructor
 * to the internal logging base exception.
 */
using System;
using System.Runtime.Serialization;

namespace Intel.DAL.Services.InternalLogging
{
    [Serializable]
    public class AppenderNotFoundException : ServiceInternalLoggingBaseException
    {
        public AppenderNotFoundException(string error) : base(error)
        {
        }

        public AppenderNotFoundException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {
        }

        /// <summary>
        /// Lets serialization rebuild the exception.
        /// </summary>
        protected AppenderNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
