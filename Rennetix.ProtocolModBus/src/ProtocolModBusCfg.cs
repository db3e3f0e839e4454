/*
 * Modbus protocol configuration holding the slave address, 1 by default; the address in decimal
 * serves as the protocol id, and ToString renders it as Slave=1.
 */
using Rennetix.Protocol;
using System;
using System.Runtime.Serialization;
using Rennetix.Services;
using log4net;

namespace Rennetix.ProtocolModBus
{
    [Serializable]
    [DataContract]
    public class ProtocolModBusCfg : ProtoCfg
    {
        [DataMember]
        public byte SlaveAddr { get; set; }

        public ProtocolModBusCfg()
        {
            SlaveAddr = 1;
        }
        public override string GetProtocolId()
        {
            return SlaveAddr.ToString();
        }
        public override string ToString()
        {
            return string.Format("Slave={0}", SlaveAddr);
        }
    }
}
