/*
 * Reads a block of power-factor registers over Modbus, plus a separate block of sign words, and
 * turns each register into a signed power factor held in a list service value. UpdateServiceValue
 * does nothing. ReadServiceForced fills the list directly from the raw registers, either for the
 * requested channel numbers or for every channel up to a 0xFFFF marker. Whether the service exists
 * is decided separately, from one configuration register read by CheckTheAvailablityOfThisService.
 */
using System;
using System.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class BCMSValueChannelPowerFactors : BCMSValue
    {
        #region Constructor

        /// <summary>
        /// Constructor for Power factors channels, according to the value type - CpF(not percentage)
        /// </summary>
        public BCMSValueChannelPowerFactors()
            : base()
        {
            // The service value starts as an empty CValueList, which ReadServiceForced clears and
            // refills on each call.
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValue();
            SetServiceValue(new CValueList(), null);
        }

        #endregion Constructor

        #region IDeviceValue Members
        /// <summary>
        /// Left empty because ReadServiceForced builds the service value itself from the registers,
        /// without going through m_protoValue.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Returns a CmdResultOK carrying the filled list when both register reads succeed, and
        /// otherwise a FRAME_INVALID result naming the slave address. readParams serves both as the
        /// channel list and as the key for the cached service value and the last-read date.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            ICmdResult commandResult;
            var modbus_protocol = this.Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            var channelNbList = readParams as CChannelNumberList;
            CpF powerFactorValue;
            var serviceValueX = GetOrCreateServiceValue(readParams, typeof(CValueList)) as CValueList;
            // The list is cleared first so that it holds only this read's results; if a read then
            // fails, the cached list stays empty.
            serviceValueX.ValueList.Clear();
            var serviceCfg = this.Cfg as Rennetix.ProtocolModBus.ServiceModBusCfg;
            // The start address and length come from the Modbus service configuration, and the
            // length sets how many channels the code below can see.
            var modbusPFValues = modbus_protocol.ReadOperation(serviceCfg.GetStartAddressByOccurency(null), serviceCfg.Len, null);

            if (modbusPFValues != null)
            {
                // Counts the channels; requested channel numbers above this count, or whose
                // register is 0xFFFF, are treated as absent.
                int nbChannelOk = modbusPFValues.Count();
                //Statuses
                var modbusPFStatus = modbus_protocol.ReadOperation((ushort)1000, (ushort)72, null);
                // The status words read at 1000 line up index by index with the values: a status
                // of 0 keeps the sign and any other word makes the factor negative.
                if (modbusPFStatus != null && modbusPFValues != null)
                {
                    if (channelNbList != null)
                    {
                        // Channel numbers are 1-based, so channel 1 reads index 0. Each requested
                        // number adds exactly one entry, so the result list matches the request
                        // list position by position, with null wherever a channel is absent.
                        foreach (int index in channelNbList.ChannelNumberList)
                        {
                            if (index <= nbChannelOk && modbusPFValues[index - 1] != (ushort)0xFFFF)
                            {
                                // Example: a register of 850 with status 0 gives 0.85, and the
                                // same register with status 1 gives -0.85.
                                var valueFormed = (modbusPFValues[index - 1] / 1000d) * (modbusPFStatus[index - 1] == 0 ? 1 : -1);
                                powerFactorValue = new CpF(valueFormed);

                                serviceValueX.ValueList.Add(powerFactorValue);
                            }
                            else
                            {
                                serviceValueX.ValueList.Add(null);
                            }
                        }
                    }
                    else
                    {
                        // Without a channel list, the channels are read in register order starting
                        // from the first.
                        for (int i = 0; i <= modbusPFValues.Length - 1; i++)
                        {
                            if (modbusPFValues[i] != (ushort)0xFFFF)
                            {
                                var valueFormed = (modbusPFValues[i] / 1000d) * (modbusPFStatus[i] == 0 ? 1 : -1);
                                powerFactorValue = new CpF(valueFormed);

                                serviceValueX.ValueList.Add(powerFactorValue);
                            }
                            else
                            {
                                // Stops at the first 0xFFFF register, so later channels are
                                // dropped and the list can be shorter than the register block;
                                // unlike the per-channel path, no null placeholders are added.
                                break;
                            }
                        }
                    }

                    // The last-read date is stamped only on this success path.
                    SetLastReadDate(readParams, System.DateTime.Now);
                    commandResult = new Rennetix.Protocol.CmdResultOK(s_dev_name, this.Cfg.ServiceName, serviceValueX);
                }
                else
                {
                    commandResult = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrorCode.FRAME_INVALID, string.Format("Unable to read the data for slave {0}", modbus_protocol.SlaveAddress));
                }
            }
            else
            {
                commandResult = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrorCode.FRAME_INVALID, string.Format("Unable to read the data for slave {0}", modbus_protocol.SlaveAddress));
            }

            return commandResult;
        }

        /// <summary>
        /// Reports the service as available only when the read of register 425 succeeds and bit 0
        /// of that word is clear; a failed read counts as unavailable. For example, a word of 2
        /// gives true and a word of 3 gives false.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Rennetix.Protocol.Protocol protocol)
        {
            ushort[] values = null;
            var isAvailable = false;
            var modbus_protocol = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            values = modbus_protocol.ReadOperation(425, 1, null);
            if (values != null)
            {
                if ((values[0] & 1) != 1)
                    isAvailable = true;
            }

            return isAvailable;
        }

        #endregion
    }
}
