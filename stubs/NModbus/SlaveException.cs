// Stand-in for the NModbus library: an exception reply from the slave. The message's second and
// third lines read "Function Code: N" and "Exception Code: C - text", which the generic Modbus
// protocol parses; Source is "Modbus", which it checks.
using System;

namespace NModbus
{
    public class SlaveException : Exception
    {
        public SlaveException(byte functionCode, byte exceptionCode)
            : base($"Modbus slave exception.\r\nFunction Code: {functionCode}\r\nException Code: {exceptionCode} - {Describe(exceptionCode)}")
        {
            Source = "Modbus";
        }

        private static string Describe(byte code)
        {
            switch (code)
            {
                case 1: return "The function code received in the query is not an allowable action for the slave.";
                case 2: return "The data address received in the query is not an allowable address for the slave.";
                case 3: return "A value contained in the query data field is not an allowable value for the slave.";
                case 4: return "An unrecoverable error occurred while the slave was attempting to perform the requested action.";
                default: return "Slave exception.";
            }
        }
    }
}
