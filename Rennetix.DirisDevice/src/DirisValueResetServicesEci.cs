/*
 * Resets impulse meters on a Modbus device, one load at a time. Reading only rebuilds the single
 * offered option, which names the total, partial and custom impulse meter interfaces, and returns
 * it without any device I/O. Writing turns each selected name into a bit mask for register 0x9F00
 * and drops duplicate masks. For each remaining mask it unlocks the device, writes a block and
 * stores the reset, in that order. The load number from the parameter picks which word of the
 * seven-word block carries the mask.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Energy;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    internal class DirisValueResetServicesEci : DirisValueReset
    {
        #region CONSTANTS
            
        //Registers from Diris manual
        protected const ushort UNLOCK_REGISTER_ADDRESS         = 0xE300;
        protected const ushort SAVE_RESET_REGISTER_ADDRESS     = 0xE200;
        /// <summary>
        /// Receives a block of INPUT_NUMBER words, one per load, with the reset mask in the
        /// selected load's word.
        /// </summary>
        protected const ushort RESET_PARTIAL_AND_CUSTOM_METER_ADDRESS = 0x9F00;
        //Partial And Custom Meter Reset Mask
        protected const ushort PARTIAL_METER_RESET_VAL = 0x0001;
        protected const ushort CUSTOM_RESET_VAL        = 0x0002;
        /// <summary>
        /// 0x0001 | 0x0002 = 0x0003, the mask used for the total impulse meters entry.
        /// </summary>
        protected const ushort PARTIAL_AND_CUSTOM_METER_RESET_VAL = PARTIAL_METER_RESET_VAL | CUSTOM_RESET_VAL;
        /// <summary>
        /// Length of the block written to 0x9F00. LoadNumber 1 to 7 maps to index 0 to 6, and any
        /// other LoadNumber throws IndexOutOfRangeException when the block is indexed.
        /// </summary>
        protected const int INPUT_NUMBER = 7;

        #endregion

        #region CONSTRUCTOR

        public DirisValueResetServicesEci()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region GENERIC READ/WRITE METHODS
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ((CResetServices)m_serviceValue).AvailableValues = new List<IResetService>();

            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(ITotalImpulseMeters).FullName.ToString());
            service.ResetParameters.Add(typeof(IPartialImpulseMeters).FullName.ToString());
            service.ResetParameters.Add(typeof(ICustomImpulseMeters).FullName.ToString());
            
            ((CResetServices)m_serviceValue).AvailableValues.Add(service);

        }
        /// <summary>
        /// Ignores the device and param: it refreshes the available list and returns the cached
        /// ServiceValue as a success.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            UpdateServiceValue();
            return new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
        }
        /// <summary>
        /// Needs a CResetServices value and a CLoadNumberParam. If either cast fails or nothing is
        /// selected, the initial TM_ERR_DEV_VALUE result is returned unchanged.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value,  Protocol.Protocol protocol, object param)
        {

            ICmdResult result = new CmdResult(s_dev_name, service.ServiceName, (int)DCSErrors.TM_ERR_DEV_VALUE);

            // protocol must be a ProtocolModBus, since the unlock, write and store calls all go
            // through a reference obtained this way.
            ProtocolModBus.ProtocolModBus protocolModBus  = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;

            CResetServices reset = value as CResetServices;
            if (reset != null)
            {
                CLoadNumberParam loadParam = param as CLoadNumberParam;
                if (loadParam != null)
                {
                    var resetValues = GetWriteParameters(reset);
                    // The block is allocated once, so each mask lands in the same slot and the
                    // other slots stay zero. For LoadNumber 3 and mask 0x0002 the block is
                    // [0,0,2,0,0,0,0].
                    ushort[] auxValues = new ushort[INPUT_NUMBER];
                    foreach(WriteParameter writeParameter in resetValues)
                    {
                        if (writeParameter != null)
                        {
                            auxValues[(loadParam.LoadNumber - 1)] = writeParameter.Values[0];
                            // Each mask gets its own unlock before the write and its own store
                            // after it.
                            result = UnlockDevice(s_dev_name, service, value, protocol);
                            if (result != null && result.Success)
                            {
                                result = protocolModBus.Write(s_dev_name, serviceModBus, writeParameter.Address, auxValues);
                                if (result != null && result.Success)
                                {
                                    result = StoreReset(s_dev_name, service, value, protocol);
                                }
                                // A failed write or store ends the loop, and that result is
                                // returned as is.
                                if (result == null || !result.Success)
                                {
                                    break;
                                }
                                // Only the last mask's outcome survives the loop, so a final
                                // success means every mask completed.
                                result = new CmdResultOK(s_dev_name, service.ServiceName, value);
                            }
                            else
                            {
                                // An unlock failure is replaced by the generic value error before
                                // the loop stops.
                                result = new CmdResult(s_dev_name, service.ServiceName, (int)DCSErrors.TM_ERR_DEV_VALUE);
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        protected ICmdResult UnlockDevice(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;

            // Writes the fixed two-word sequence to the unlock register. Its result alone decides
            // whether the meter write goes ahead.
            result = protocolModBus.Write(s_dev_name, serviceModBus, UNLOCK_REGISTER_ADDRESS, new ushort[2] { 0x1AA9, 0x0 });

            return result;
        }

        protected ICmdResult StoreReset(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBus = service as ServiceModBusCfg;

            // Writes the single command word 0xD4 to the save register after each meter write.
            result = protocolModBus.Write(s_dev_name, serviceModBus, SAVE_RESET_REGISTER_ADDRESS, new ushort[1] { 0xD4 });

            return result;
        }

        #endregion
      
        #region SERVICE PARAMETERS METHODS
        /// <summary>
        /// Compares against the full type name, as held in the available list; names
        /// that match none of the three give null.
        /// </summary>
        private WriteParameter GetServiceWriteParameter(string deviceServiceName)
        {
            // Total maps to 0x0003, partial to 0x0001 and custom to 0x0002, all at address 0x9F00.
            WriteParameter param = deviceServiceName == typeof(ITotalImpulseMeters).FullName ? 
                new WriteParameter(RESET_PARTIAL_AND_CUSTOM_METER_ADDRESS, PARTIAL_AND_CUSTOM_METER_RESET_VAL) :
                deviceServiceName == typeof(IPartialImpulseMeters).FullName ? 
                new WriteParameter(RESET_PARTIAL_AND_CUSTOM_METER_ADDRESS, PARTIAL_METER_RESET_VAL) :
                deviceServiceName == typeof(ICustomImpulseMeters).FullName ? 
                new WriteParameter(RESET_PARTIAL_AND_CUSTOM_METER_ADDRESS, CUSTOM_RESET_VAL) : null;
            return param;
        }
        /// <summary>
        /// Flattens every name of every selected option into write entries, keeping one entry per
        /// distinct address and first word. Selecting the offered option yields three entries,
        /// 0x0003, 0x0001 and 0x0002, which are written one after another.
        /// </summary>
        protected List<WriteParameter> GetWriteParameters(CResetServices selectedServices)
        {
            List<WriteParameter> writeParametersList = new List<WriteParameter>();

            foreach (var selectedValue in selectedServices.SelectedValues)
            { 
                foreach (string serviceName in selectedValue.ResetParameters)
                {
                    WriteParameter param = GetServiceWriteParameter(serviceName);
                    // Every entry shares 0x9F00, so in practice duplicates are judged by the mask
                    // alone.
                    if (!writeParametersList.Any(item => item.Address == param.Address && item.Values[0] == param.Values[0]))
                    {
                        writeParametersList.Add(param);
                    }
                }
            }
            return writeParametersList;
        }

        #endregion
    }
}
