/*
 * Exception for a logger that cannot be found. It adds no fields and passes each constructor
 * straight to the internal logging base exception.
 */
using System;
using System.Runtime.Serialization;

namespace Intel.DAL.Services.InternalLogging
{
    [Serializable]
    public class LoggerNotFoundException : ServiceInternalLoggingBaseException
    {
        public LoggerNotFoundException(string error) : base(error)
        {
        }

        public LoggerNotFoundException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {
        }

        /// <summary>
        /// Used when the exception is deserialized.
        /// </summary>
        protected LoggerNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
