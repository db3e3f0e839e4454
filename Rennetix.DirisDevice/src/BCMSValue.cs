/*
 * Maps BCMS Modbus registers onto service values and runs register resets. The abstract base holds
 * voltage and current option register constants and an update that does nothing. The two value
 * subclasses each pair a Modbus value object with a service object in their constructor and fill
 * the service from the registers on update. The reset class publishes three reset groups. On write
 * it turns the caller's selected groups into register addresses through UpdateResetList, then
 * writes one zero word to each address in order, stopping at the first failure.
 */
using log4net;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Base for the BCMS values. Subclasses that carry data replace the empty UpdateServiceValue
    /// with their own register-to-service mapping.
    /// </summary>
    public abstract class BCMSValue : DeviceValueWithParam
    {
        protected const ushort VOLTAGE_OPTION_ADDRESS = 0x01A9;
        protected const ushort VOLTAGE_OPTION_LEN = 1;

        protected const ushort CURRENT_OPTION_ADDRESS = 0x01A8;
        protected const ushort CURRENT_OPTION_LEN = 1;

        public BCMSValue()
        {
        }

        /// <summary>
        /// A subclass that does not override this leaves its service value untouched when new
        /// registers arrive.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
    }

    public class BCMSValueAvailableChannelCount : BCMSValue
    {
        public BCMSValueAvailableChannelCount()
        {
            // The raw Modbus value and the service value are created together, so
            // UpdateServiceValue can cast both without a null check.
            m_protoValue = new ModBusValue();

            SetServiceValue(new CCount());
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ModBusValue mValue = this.m_protoValue as ModBusValue;
            CCount mService = GetOrCreateServiceValue(cacheParam, typeof(CCount)) as CCount;

            // Counts every register not equal to 0xFFFF, wherever it sits in the block. For
            // example, registers {3, 0xFFFF, 7, 0xFFFF} give Count 2.
            mService.Count = mValue.ValueAsRegisters.Where(x => x != 0xFFFF).Count();
        }
    }

    public class BCMSValuePercentage : BCMSValue
    {
        public BCMSValuePercentage()
        {
            m_protoValue = new OneWordModBusValue();

            SetServiceValue(new CPercentage());
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            OneWordModBusValue mValue = m_protoValue as OneWordModBusValue;

            CPercentage mService = GetOrCreateServiceValue(cacheParam, typeof(CPercentage)) as CPercentage;
            // The single word's SingleValue is stored as is, with no scaling in this method.
            mService.Percentage = mValue.SingleValue;
        }
    }

    /// <summary>
    /// Maps reset selections onto fixed register addresses and writes a zero word to each one.
    /// </summary>
    public class BCMSValueResetServices : DirisValueReset
    {
        const ushort Main_Energy_Reset_Address = 0x01CF; // 463
        const ushort Branch_Energy_Reset_Address = 0x01BB; // 443
        const ushort Min_Max_Current_Reset_Address = 0x01A4; // 420

        /// <summary>
        /// Shared by WriteServiceForced and UpdateResetList. It is cleared at the start of each
        /// write so earlier selections do not carry over.
        /// </summary>
        List<ushort> resetList = new List<ushort>();
        public BCMSValueResetServices()
        {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// Rebuilds the offered groups on each update, in a fixed order: min and max currents as
        /// one group, then IEaPInst alone, then IEnergyActivesInst alone.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();

            IResetService existResetService = new CResetService();
            existResetService.ResetParameters.Add(typeof(Services.Metrology.IMinCurrentsInst).FullName.ToString());
            existResetService.ResetParameters.Add(typeof(Services.Metrology.IMaxCurrentsInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(existResetService);

            existResetService = new CResetService();
            existResetService.ResetParameters.Add(typeof(Services.Energy.IEaPInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(existResetService);

            existResetService = new CResetService();
            existResetService.ResetParameters.Add(typeof(Services.Energy.IEnergyActivesInst).FullName.ToString());
            (this.m_serviceValue as CResetServices).AvailableValues.Add(existResetService);
        }

        /// <summary>
        /// Does not read the device. It pushes a one-word zero buffer into the cache under
        /// FinalServiceName and returns OK with the current ServiceValue.
        /// </summary>
        public override Services.ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            Services.ICmdResult res;

            ushort[] initialReadBuffer = new ushort[1] { 0 };
            ProtocolModBus.ProtocolModBus mProtocol = this.Protocol as ProtocolModBus.ProtocolModBus;

            Manager.SingManager.Instance.CacheMgr.UpdateService(s_dev_name, this.Cfg.FinalServiceName, initialReadBuffer, null);

            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);

            return res;
        }

        public override Services.ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, Services.CValue value, Protocol.Protocol protocol)
        {
            Services.ICmdResult res = null;
            ProtocolModBus.ProtocolModBus mProtocol = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg mServicemodbusCfg = service as ProtocolModBus.ServiceModBusCfg;

            CResetServices service_reset = value as CResetServices;

            if (service_reset != null)
            {
                // Without this clear, addresses from a previous write would be written again.
                resetList.Clear();
                foreach (IResetService reset_service in service_reset.SelectedValues)
                {
                    foreach (string reset_param in reset_service.ResetParameters)
                    {
                        // Each reset parameter is stored as a full type name, so it is turned back
                        // into a Type before matching.
                        Type deviceSeviceType = DirisValueReset.CreateDeviceServiceType(reset_param);
                        this.UpdateResetList(deviceSeviceType);
                    }
                }

                ushort[] values = new ushort[1] { 0 };

                // Duplicates are kept. A selected group holding both IMinCurrentsInst and
                // IMaxCurrentsInst adds 0x01A4 twice, so that address is written twice.
                foreach (ushort reset_addr in resetList)
                {
                    res = mProtocol.Write(s_dev_name, mServicemodbusCfg, reset_addr, values);
                    if ((res == null) || !res.Success)
                        break;
                }

                // A failed write stops the loop and decides the result; with no matching selection res
                // stays null and a write error is returned.
                if ((res != null) && res.Success)
                {
                    res = new CmdResultOK(s_dev_name, service.ServiceName, value);
                }
                else
                {
                    res = new CmdResult(s_dev_name, service.ServiceName, CmdResult.MODBUS_WRITE_ERROR);
                }
            }
            else
            {
                // A value that is not a CResetServices writes nothing and reports a write error.
                res = new CmdResult(s_dev_name, service.ServiceName, CmdResult.MODBUS_WRITE_ERROR);
            }

            return res;
        }

        /// <summary>
        /// Types outside the four matched here add no address. Any selection of this kind leads to
        /// no write and to the error result.
        /// </summary>
        private void UpdateResetList(Type deviceSeviceType)
        {
            if (deviceSeviceType == typeof(Services.Energy.IEaPInst))
                this.resetList.Add(Main_Energy_Reset_Address);
            if (deviceSeviceType == typeof(Services.Energy.IEnergyActivesInst))
                this.resetList.Add(Branch_Energy_Reset_Address);
            if (deviceSeviceType == typeof(Services.Metrology.IMinCurrentsInst) ||
                deviceSeviceType == typeof(Services.Metrology.IMaxCurrentsInst))
                this.resetList.Add(Min_Max_Current_Reset_Address);
        }
    }
}
