/*
 * Packs an exception into a serializable fault contract by copying its help link, message, stack
 * trace and runtime type name, and wrapping an inner exception in an ExceptionDetail when one is
 * present.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Fenvovio.ServerIT.Services.InputFacade
{
    [DataContract(Namespace = "http://fenvovio.com/ServerIT.Services.InputFacade")]
    public class SystemFault
    {
        [DataMember]
        public string HelpLink
        {
            get;
            private set;
        }

        [DataMember]
        public ExceptionDetail InnerException
        {
            get;
            private set;
        }

        [DataMember]
        public string Message
        {
            get;
            private set;
        }

        [DataMember]
        public string StackTrace
        {
            get;
            private set;
        }

        [DataMember]
        public string Type
        {
            get;
            private set;
        }

        /// <summary>
        /// Setters are private, so the fault contents come only from this constructor or from
        /// deserialization.
        /// </summary>
        public SystemFault(Exception ex)
        {
            // A null exception leaves every property null, giving an empty fault instead of
            // throwing.
            if (ex != null)
            {
                this.HelpLink = ex.HelpLink;
                if (ex.InnerException != null)
                    this.InnerException = new ExceptionDetail(ex.InnerException);
                this.Message = ex.Message;
                this.StackTrace = ex.StackTrace;
                // Type.ToString gives the full type name, for example
                // System.InvalidOperationException.
                this.Type = ex.GetType().ToString();
            }
        }
    }
}
