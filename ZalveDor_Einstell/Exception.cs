/*
 * Defines a serializable exception type in this namespace that adds nothing to System.Exception;
 * each constructor passes its message, inner exception or serialization data straight to the base.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ZalveDor_Einstell
{
    [Serializable]
    internal class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }

        public Exception(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
