// Stand-in for the common base exception.
using System;
using System.Runtime.Serialization;

namespace Intel.DAL.Common.BaseException
{
    /// <summary>
    /// Base of the service's exceptions.
    /// </summary>
    [Serializable]
    public class ItpIIBaseException : Exception
    {
        public ItpIIBaseException(string error) : base(error)
        {
        }

        public ItpIIBaseException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {
        }

        protected ItpIIBaseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
