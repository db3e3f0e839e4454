/*
 * Root of these exception types; System.Exception is written in full because the enclosing
 * namespace is itself named Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services.Exception
{
    [DataContract]
    public class ConcException : System.Exception
    {
        public ConcException()
        { }

        public ConcException(string message) : base(message)
        { }

        public ConcException(string message, System.Exception e) : base(message, e)
        { }
    }
}
