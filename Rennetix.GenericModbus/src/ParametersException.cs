/*
 * Exception thrown when a service's configured data type or length fails validation.
 */
using System;

namespace Rennetix.GenericModbus
{
    public class ParametersException : Exception
    {
        public ParametersException() : base()
        {
        }

        public ParametersException(string message) : base(message)
        {
        }
    }
}
