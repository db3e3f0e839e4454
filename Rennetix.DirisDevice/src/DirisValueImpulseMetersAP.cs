using log4net;
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Impulse meters of a device whose optional module slots are listed in four option registers;
    /// each slot holding the input/output module adds two meters.
    /// </summary>
    public class DirisValueImpulseMetersAP : DirisValueMeters
    {
        /// <summary>
        /// The size (in bytes) of an impulse value
        /// </summary>
        private const int SIZE_OF_AN_IMPULSE_VALUE = 2;

        /// <summary>
        /// Maximum number of impulse meters that can be enable with this version of driver.
        /// It depends on the logic of the driver which can only manage a fixed number of meters.
        /// </summary>
        private const int NB_IMPULSE_METERS = 2;

        /// <summary>
        /// 0x0102, address of optional modules register
        /// See DOCA0004EN-06 manual for more details
        /// </summary>
        private const int OPTIONS_START_ADDRESS = 258;

        /// <summary>
        /// 0x04, it is intended to be read 4 registers.
        /// See DOCA0004EN-06 manual for more details
        /// </summary>
        private const int OPTIONS_REGISTERS_LENGTH = 4;

        /// <summary>
        /// 0x20 is the value as defined for the option "Input/Output": 1 output and 1 input.
        /// See DOCA0004EN-06 manual for more details
        /// </summary>
        private const int INPUT_OUPUT_OPTION = 32;


        /// <summary>
        /// Mask coding energy meters availabled
        /// The index 0 corresponds to the 1st meter
        /// </summary>
        private bool[] m_MetersAvailabled = new bool[NB_IMPULSE_METERS * 4];

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">configuration node</param>
        public DirisValueImpulseMetersAP(XElement xml_node_param)
            : base(xml_node_param)
        { }

        /// <summary>
        /// See base class
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult result = null;
            ushort[] options_value = null;
            int i_index = 0;

            // This check performs its own read of the option registers, so the options are read
            // twice per forced read.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol) == true)
            {

                // The "as" cast gives null for a non-Modbus protocol, and the Driver access would
                // then throw.
                ProtocolModBus.ProtocolModBus ProtocolModBusForced = Protocol as ProtocolModBus.ProtocolModBus;
                if (ProtocolModBusForced.Driver != null)
                {
                    // Read the registers indicating the optional modules installed in the device
                    options_value = ProtocolModBusForced.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);

                    if (options_value != null)
                    {
                        // The loop indexes options_value up to OPTIONS_REGISTERS_LENGTH, so a
                        // reply shorter than four registers throws here.
                        for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                        {
                            // Check if the module is present
                            if (options_value[i] == INPUT_OUPUT_OPTION)
                            {
                                // Two flags per option register, so four registers fill all eight
                                // entries; the meter order follows the slot order.
                                m_MetersAvailabled[i_index++] = true;
                                m_MetersAvailabled[i_index++] = true;
                            }
                            else
                            {
                                m_MetersAvailabled[i_index++] = false;
                                m_MetersAvailabled[i_index++] = false;
                            }
                        }

                        // The availability flags are set before the protocol read so that
                        // UpdateServiceValue can match register pairs to present meters.
                        result = Protocol.ReadServiceForced(s_dev_name, Cfg, null);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, Cfg.ServiceName, Defines.CMD_NOK, string.Format("Unable to read the data for slave {0}", ProtocolModBusForced.SlaveAddress));
                    }
                }
            }
            else
            {
                // With no input/output module in any slot, no protocol read is done and the caller
                // gets a not-authorized result.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, Defines.CMD_NOK_NOAUTH, string.Format("Device is not in good configuration, respective module not present"));
            }
            // When Driver is null on an available service, result stays null and null is returned.
            return result;
        }

        /// <summary>
        /// Builds one meter per available flag, taking consecutive register pairs; unavailable
        /// slots consume no registers.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CMeter meter;
            int cpt = 0;

            ModBusValue protoValueForced = m_protoValue as ModBusValue;

            if (protoValueForced.ValueAsRegisters != null)
            {
                (m_serviceValue as CMeters).Meters.Clear();

                foreach (bool available in m_MetersAvailabled)
                {
                    if (available == true)
                    {
                        meter = new CMeter();
                        // The low register holds units and the high register counts tens of
                        // thousands, e.g. registers 1234 and 5 give 51234.
                        meter.TotalValue = (ulong)(protoValueForced.ValueAsRegisters[cpt] + (protoValueForced.ValueAsRegisters[cpt + 1] * 10000));
                        meter.Enable = true;
                        meter.MaxTotalValue = GetMaxTotalValue();
                        (m_serviceValue as CMeters).Meters.Add(meter);
                        // Each present meter uses two registers, so the register count must be at
                        // least twice the number of true flags.
                        cpt = cpt + 2;
                    }
                }
            }
        }

        /// <summary>
        /// See base class
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            // With a non-zero mask, the value returned is whatever the Write returns; with a zero
            // mask this OK result is returned unchanged.
            ICmdResult result = new CmdResultOK(s_dev_name, service.ServiceName);
            ushort[] regs = new ushort[1];
            int mask = 0;

            ProtocolModBus.ProtocolModBus ProtocolModBusForced = protocol as ProtocolModBus.ProtocolModBus;
            CMeters counters = value as CMeters;

            if (counters != null)
            {
                for (int i = 0; i < counters.Meters.Count; i++)
                {
                    // A meter is selected for reset by having a TotalValue set; its position in
                    // the list decides the bit.
                    if (counters.Meters[i].TotalValue != null)
                    {
                        // Positions above 5 set no bit and are silently ignored.
                        switch (i)
                        {
                            case 0:
                                mask |= 0x0001;
                                break;
                            case 1:
                                mask |= 0x0002;
                                break;
                            case 2:
                                mask |= 0x0004;
                                break;
                            case 3:
                                mask |= 0x0008;
                                break;
                            case 4:
                                mask |= 0x0010;
                                break;
                            case 5:
                                mask |= 0x0020;
                                break;
                        }
                    }
                }

                // Each bit of the single reset register selects one meter, e.g. meters 0 and 2
                // give mask 0x0005.
                regs[0] = (ushort)mask;

                // Do not write if mask is equal to 0 : Useless to reset no meter !!!
                if (mask > 0)
                {
                    result = ProtocolModBusForced.Write(s_dev_name, service as ServiceModBusCfg, m_StartAddressReset, regs);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, Defines.CMD_NOK_BAD_PARAMETER);
            }

            return result;
        }

        /// <summary>
        /// True as soon as any of the option registers reports the input/output module; a failed
        /// read gives false.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] options_value = null;
            bool value = false;
            ProtocolModBus.ProtocolModBus ProtocolModBusForced = protocol as ProtocolModBus.ProtocolModBus;

            options_value = ProtocolModBusForced.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (options_value != null)
            {
                foreach (ushort option in options_value)
                {
                    // Check if the module is present
                    if (option == INPUT_OUPUT_OPTION)
                    {
                        value = true;
                        break;
                    }
                }
            }
            return value;
        }
    }
}
