/*
 * Defines a serializable exception for a module that failed to load, with message, inner-exception
 * and serialization constructors; Nested is fixed text for a second exception raised after the
 * primary one.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace ZalveDor_Einstell
{
    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        public ModuleLoadException(string message) : base(message)
        {
        }

        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
