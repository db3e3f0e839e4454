/*
 * Defines an exception hierarchy in which ConcException derives from System.Exception and
 * ConcCfgException and ConcCommException derive from it, so catching ConcException also catches
 * both. Each class offers the same three constructors, which pass the message and the inner
 * exception straight to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services.Exception
{
    /// <summary>
    /// General exception Rennetix
    /// </summary>
    [DataContract]
    public class ConcException : System.Exception
    {
        public ConcException()
        { }

        public ConcException(string message)
            : base(message)
        { }

        /// <summary>
        /// Keeps the causing exception as InnerException, so its stack trace survives when it is
        /// wrapped.
        /// </summary>
        public ConcException(string message, System.Exception e)
            : base(message, e)
        { }

    }

    /// <summary>
    /// Configuration exception
    /// </summary>
    [DataContract]
    public class ConcCfgException : ConcException
    {
        public ConcCfgException()
        { }

        public ConcCfgException(string message)
            : base(message)
        { }

        public ConcCfgException(string message, System.Exception e)
            : base(message, e)
        { }
    }

    /// <summary>
    /// Communication exception
    /// </summary>
    [DataContract]
    public class ConcCommException : ConcException
    {
        public ConcCommException()
        { }

        public ConcCommException(string message)
            : base(message)
        { }

        public ConcCommException(string message, System.Exception e)
            : base(message, e)
        { }
    }
}
