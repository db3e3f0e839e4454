/*
 * Adds no members to ConcException, and its constructors forward the message and inner exception,
 * so catching ConcException also catches it.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services.Exception
{
    [DataContract]
    public class ConcCfgException : ConcException
    {
        public ConcCfgException()
        { }

        public ConcCfgException(string message) : base(message)
        { }

        public ConcCfgException(string message, System.Exception e) : base(message, e)
        { }
    }
}
