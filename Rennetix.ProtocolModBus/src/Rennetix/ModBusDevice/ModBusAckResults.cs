/*
 * Defines ModBus command results on top of CmdResult, and each passes a device name, service name,
 * error code and text to the base.
 */
using System;
using Rennetix.Protocol;
using System.Runtime.Serialization;


namespace Rennetix.ModBusDevice
{
    [DataContract]
    public class ModBusResult : CmdResult
    {
        /// <summary>
        /// Subclass error codes are counted down from this value.
        /// </summary>
        public const int ERROR_OFFSET = -200;

        public const int ERROR_COMM = -1;

        public ModBusResult(string s_dev_name, string s_service_name, int i_errcode, string s_info)
            : base(s_dev_name, s_service_name, i_errcode, s_info) 
        {
        }

    }

    [DataContract]
    public class ModBusResultExceptionError : ModBusResult
    {

        /// <summary>
        /// The code is ERROR_OFFSET - 1, which is -201, and the text is fixed.
        /// </summary>
        public ModBusResultExceptionError(
            string s_device_name,
            string s_service_name,
            TimeoutException e)
            : base(s_device_name,
                    s_service_name,
                    ModBusResult.ERROR_OFFSET - 1,
                    "Serial Communication Problem")
        {
        }
    }
}
