using log4net;
using System;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Up to four option slots, each holding the input/output module gives two meters; the register
    /// value carries six meter pairs.
    /// </summary>
    public class DirisValueImpulseMetersA40 : DirisValueMeters
    {
        /// <summary>
        /// The size (in bytes) of an impulse value
        /// </summary>
        private const int SIZE_OF_AN_IMPULSE_VALUE = 2;

        /// <summary>
        /// Maximum number of impulse meters that can be enable with this version of driver.
        /// It depends on the logic of the driver which can only manage a fixed number of meters.
        /// </summary>
        private const int NB_IMPULSE_METERS = 6;

        private const int NB_REGISTERS_READ = 24;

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
        private bool[] m_MetersAvailabled = new bool[OPTIONS_REGISTERS_LENGTH * 2];

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">configuration node</param>
        public DirisValueImpulseMetersA40(XElement xml_node_param)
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

            ProtocolModBus.ProtocolModBus ProtocolModBusForced = Protocol as ProtocolModBus.ProtocolModBus;

            if (ProtocolModBusForced.Driver != null)
            {
                // Read the registers indicating the optional modules installed in the device
                options_value = ProtocolModBusForced.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);

                if (options_value != null)
                {
                    for (int i = 0; i < OPTIONS_REGISTERS_LENGTH; i++)
                    {
                        // Check if the module is present
                        if (options_value[i] == INPUT_OUPUT_OPTION)
                        {
                            m_MetersAvailabled[i_index++] = true;
                            m_MetersAvailabled[i_index++] = true;
                       }
                        else
                        {
                            m_MetersAvailabled[i_index++] = false;
                            m_MetersAvailabled[i_index++] = false;
                        }
                    }

                    // Unlike the availability check, the module presence is taken from the read
                    // just made, so the option registers are read only once.
                    if (m_MetersAvailabled.Any(item => item == true))
                    {
                        result = Protocol.ReadServiceForced(s_dev_name, Cfg, null);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, Cfg.ServiceName, Defines.CMD_NOK_NOAUTH, string.Format("Device is not in good configuration, respective module not present"));
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, Cfg.ServiceName, Defines.CMD_NOK, string.Format("Unable to read the data for slave {0}", ProtocolModBusForced.SlaveAddress));
                }
            }

            // When Driver is null, null is returned.
            return result;
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CMeter meter;

            ModBusValue protoValueForced = m_protoValue as ModBusValue;

            int numberOfMeters = NB_IMPULSE_METERS * SIZE_OF_AN_IMPULSE_VALUE;
            TwoWordsModBusValue intermediateValue = null;

            int i_index = 0;

            // The value must hold exactly twelve registers, six meters of two registers each.
            if (protoValueForced.ValueAsRegisters != null &&
                    protoValueForced.ValueAsRegisters.Count() == numberOfMeters)
            {
                (m_serviceValue as CMeters).Meters.Clear();

                intermediateValue = new TwoWordsModBusValue();

                foreach (bool available in m_MetersAvailabled)
                {
                    if (available == true && i_index < numberOfMeters)
                    {
                        // Present meters use consecutive pairs from the start; meters beyond the
                        // sixth have no registers and are skipped.
                        intermediateValue.Init(Convert.ToUInt16(protoValueForced.ValueAsRegisters[i_index]), Convert.ToUInt16(protoValueForced.ValueAsRegisters[i_index + 1]));
                        meter = new CMeter();
                        meter.TotalValue = intermediateValue.UIntValue;
                        meter.Enable = true;
                        meter.MaxTotalValue = GetMaxTotalValue();
                        (m_serviceValue as CMeters).Meters.Add(meter);
                        i_index = i_index + 2;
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
            // Stays null when no meter is selected, unlike the other reset methods, which return
            // OK in that case.
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus ProtocolModBusForced = protocol as ProtocolModBus.ProtocolModBus;

            CMeters counters = value as CMeters;

            ushort[] regs = new ushort[1];
            int mask = 0;

            if (counters != null)
            {
                for (int i = 0; i < counters.Meters.Count; i++)
                {
                    if (counters.Meters[i].TotalValue != null)
                    {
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

                // One bit per list position, e.g. meters 1 and 4 give 0x0012; positions above 5
                // are ignored.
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

        /// <summary>
        /// Counts two meters per installed input/output module, e.g. two modules give 4; null when
        /// the read fails or is short.
        /// </summary>
        public static int? GetNumberOfImpulseMeters(Protocol.Protocol protocol)
        {
            int? value = null;
            ProtocolModBus.ProtocolModBus ProtocolModBusForced = protocol as ProtocolModBus.ProtocolModBus;

            ushort[] options_value = ProtocolModBusForced.ReadOperation(OPTIONS_START_ADDRESS, OPTIONS_REGISTERS_LENGTH);
            if (options_value != null && options_value.Length == OPTIONS_REGISTERS_LENGTH)
            {
                value = options_value.Count(item => item == INPUT_OUPUT_OPTION) * SIZE_OF_AN_IMPULSE_VALUE;
            }
            return value;
        }
    }
}
