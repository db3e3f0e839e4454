/*
 * Adds no members to ConcException, and its constructors forward the message and inner exception,
 * so catching ConcException also catches it.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services.Exception
{
    [DataContract]
    public class ConcCommException : ConcException
    {
        public ConcCommException()
        { }

        public ConcCommException(string message) : base(message)
        { }

        public ConcCommException(string message, System.Exception e) : base(message, e)
        { }
    }
}
