/*
 * Base for reset commands sent over Modbus: a subclass supplies the words through
 * GetCombinationRegisterValue, and WriteServiceForced writes them one register at a time from the
 * service's start address. It also holds a helper that keeps the first failure of a write sequence
 * and a helper that finds a service type by short name in a services assembly.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Linq;
using System.Reflection;
using System.IO;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueReset : DeviceValue
    {               
        /// <summary>
        /// Keeps the first failure of a write sequence: the one already kept, else this result if it failed.
        /// </summary>
        protected static ICmdResult FirstFailure(ICmdResult failure, ICmdResult result)
        {
            if (failure != null)
                return failure;
            return (result != null && !result.Success) ? result : null;
        }

        /// <summary>
        /// The default is a single zero word, so without an override a 0 is written at
        /// StartAddress.
        /// </summary>
        protected virtual ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            return new ushort[1];
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult oResult = null;

            ProtocolModBus.ProtocolModBus oModbus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg oServiceModbus = service as ServiceModBusCfg;
            CResetServices valueToWrite = value as CResetServices;

            if (valueToWrite != null)
            {
                ushort[] combinationRegisterValue = GetCombinationRegisterValue(valueToWrite);
                ushort[] regValue = new ushort[1];            

                // Word i goes to StartAddress + i, so three words at a start of 100 go to 100, 101
                // and 102; Convert.ToUInt16 throws OverflowException for an address past 65535. A
                // failed write stops the loop, but a null result does not.
                for (ushort i = 0; i < combinationRegisterValue.Length; i++)
                {
                    regValue[0] = combinationRegisterValue[i];
                    oResult = oModbus.Write(s_dev_name, service as ServiceModBusCfg, Convert.ToUInt16(oServiceModbus.StartAddress + i), regValue);
            
                    if (oResult != null && oResult.Success == false)
                    {
                        break;
                    }
                }

                // An empty word array leaves oResult null, and null is returned; a failure returns
                // the failing write's own result.
                if (oResult != null && oResult.Success == true)
                    oResult = new CmdResultOK(s_dev_name, service.ServiceName, value);
            }
            else
            {
                oResult = new CmdResult(s_dev_name, service.ServiceName, (int)LOG_TYPE.RS_SEND_INVALID_COMMAND);
            }

            return oResult;
        }

        /// <summary>
        /// The extra param plays no part in the write.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol, Object param)
        {
            return WriteServiceForced(s_dev_name, service, value, protocol);
        }

        /// <summary>
        /// Finds a type in Rennetix.services.dll, which sits next to this assembly, by the last
        /// dot-separated part of its name only, so the first type whose short name matches wins.
        /// Returns null when none matches.
        /// </summary>
        public static Type CreateDeviceServiceType(string deviceServiceName)
        {
            Type deviceServiceType = null;

            // Assembly.LoadFile throws when the file is missing, and a null name throws at Split.
            // A name such as "X.Y.Z" is matched by its short name "Z".
            string currentAssemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var mySACommLibrary = Assembly.LoadFile(Path.Combine(currentAssemblyPath, "Rennetix.services.dll"));
            var serviceName = deviceServiceName.Split('.').LastOrDefault();
            deviceServiceType =
                mySACommLibrary.GetTypes().FirstOrDefault(
                    type => type.FullName.Split('.').LastOrDefault() == serviceName);
            
            return deviceServiceType;
        }
    }
}
