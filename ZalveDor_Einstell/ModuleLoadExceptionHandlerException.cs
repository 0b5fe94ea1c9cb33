/*
 * Extends ModuleLoadException with a second exception, NestedException, kept beside the primary
 * one in InnerException. The serialization constructor and GetObjectData store and restore it
 * under the key "NestedException", so both sides must use that same name. ToString lays out the
 * type, the message and both exceptions between start and end marker lines.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace ZalveDor_Einstell
{
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Placeholder 0 is the type, 1 the message, 2 the primary exception and 3 the nested one.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

        private System.Exception nestedException;

        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            this.NestedException = nestedException;
        }

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Reads the value that GetObjectData stored; data without this key makes GetValue
            // throw.
            this.NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
        }

        public System.Exception NestedException
        {
            get
            {
                return this.nestedException;
            }
            set
            {
                this.nestedException = value;
            }
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Stored with the declared type System.Exception, matching the read in the
            // serialization constructor.
            info.AddValue("NestedException", (object)this.NestedException, typeof(System.Exception));
        }

        /// <summary>
        /// Each part is checked for null, so string.Format gets empty text instead; with no nested
        /// exception, for example, the part between its two markers is empty.
        /// </summary>
        public override string ToString()
        {
            string str1;
            if (this.InnerException != null)
                str1 = this.InnerException.ToString();
            else
                str1 = string.Empty;
            string str2;
            if (this.NestedException != null)
                str2 = this.NestedException.ToString();
            else
                str2 = string.Empty;
            object[] objArray = new object[4];
            // The type is printed by its full name.
            objArray[0] = (object)this.GetType();
            string str3;
            if (this.Message != null)
                str3 = this.Message;
            else
                str3 = string.Empty;
            objArray[1] = (object)str3;
            string str4;
            if (str1 != null)
                str4 = str1;
            else
                str4 = string.Empty;
            objArray[2] = (object)str4;
            string str5;
            if (str2 != null)
                str5 = str2;
            else
                str5 = string.Empty;
            objArray[3] = (object)str5;
            return string.Format(formatString, objArray);
        }
    }
}
