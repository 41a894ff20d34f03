/*
 * Common base for the appender and logger lookup exceptions, so one catch clause can handle both.
 * Each constructor only forwards its arguments to the shared base exception.
 */
using Intel.DAL.Common.BaseException;
using System;
using System.Runtime.Serialization;

namespace Intel.DAL.Services.InternalLogging
{
    [Serializable]
    public class ServiceInternalLoggingBaseException : ItpIIBaseException
    {
        public ServiceInternalLoggingBaseException(string error) : base(error)
        {
        }

        public ServiceInternalLoggingBaseException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {
        }

        /// <summary>
        /// Needed so derived types can deserialize.
        /// </summary>
        protected ServiceInternalLoggingBaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
