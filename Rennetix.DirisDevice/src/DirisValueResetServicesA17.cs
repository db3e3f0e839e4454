/*
 * Resets groups of min/max values and partial energies on the device over Modbus.
 * UpdateServiceValue lists the resettable groups, each holding the full names of the service types
 * it covers. On write, GetWriteParameters resolves the names of the selected groups back to types,
 * and GetServiceWriteParameter maps each type to a single value for register 0x400. Duplicate
 * values are dropped, and WriteServiceForced sends each remaining value as its own write, in
 * order, stopping at the first failure. Reading does not touch the device and only refreshes the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Manager;
using Rennetix.Services.Statistic;
using Rennetix.Driver;
using Rennetix.Services.Energy;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Allow the reset of Diris A 17 Services ( Min Max, Powers and Energies )
    /// </summary>
    public class DirisValueResetServicesA17 : DirisValueReset
    {
        #region Constructor

        /// <summary>
        /// Standard constructor
        /// </summary>
        public DirisValueResetServicesA17()
            : base()
        {
            m_protoValue = new ModBusValue();
            // WriteServiceForced expects a CResetServices value, and UpdateServiceValue fills
            // AvailableValues on this same object.
            m_serviceValue = new CResetServices();
        }

        #endregion

        #region Constants

        /// <summary>
        /// Every reset goes to this one register; each group has its own bit value (0x01, 0x02,
        /// 0x80, 0x100, 0x800), and selected groups are written one after another rather than OR-ed
        /// together.
        /// </summary>
        protected const ushort RESET_ADDRESS = 0x400;
        protected const ushort SAVE_REGISTER_ADDRESS = 0xE200;
        protected const ushort SAVE_VALUE = 0xA1;
        protected const ushort RESET_VALUE = 0xB2;
        protected const ushort MIN_MAX_4I_RESET_VAL = 0x01;
        protected const ushort MIN_MAX_POWERS_RESET_VAL = 0x02;
        protected const ushort PARTIAL_ACTIVE_ENERGIES_RESET_VAL = 0x80;
        protected const ushort PARTIAL_REACTIVE_ENERGIES_RESET_VAL = 0x100;
        protected const ushort PARTIAL_APPARENT_ENERGIES_RESET_VAL = 0x800;

        #endregion
        /// <summary>
        /// Update the services with services available for reset
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();

            // Min/Max 4I
            IResetService item = new CResetService();
            // AvailableValues is rebuilt on every call. Names are stored as type full names and
            // turned back into types by DirisValueReset.CreateDeviceServiceType when writing, so
            // each must be a type that GetServiceWriteParameter recognises.
            item.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            item.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            item.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            item.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item);

            // Min/Max powers
            IResetService item1 = new CResetService();
            item1.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            item1.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());
            item1.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item1);

            // Part Active Energy
            IResetService item2 = new CResetService();
            // This group and the IEaNPartialInst group both map to 0x80, so selecting both sends a
            // single write.
            item2.ResetParameters.Add(typeof(IEaPPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item2);

            // Part Reactive Energy
            IResetService item3 = new CResetService();
            // This group and the IErNPartialInst group both map to 0x100 in the same way.
            item3.ResetParameters.Add(typeof(IErPPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item3);

            // Part Apparent Energy
            IResetService item4 = new CResetService();
            item4.ResetParameters.Add(typeof(IEsPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item4);

            // Part Active Energy
            IResetService item5 = new CResetService();
            item5.ResetParameters.Add(typeof(IEaNPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item5);

            // Part Reactive Energy
            IResetService item6 = new CResetService();
            item6.ResetParameters.Add(typeof(IErNPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item6);

        }

        /// <summary>
        /// Default reading of the service (read always in device)
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">cache param</param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ushort[] results = new ushort[1];
            ProtocolModBus.ProtocolModBus protocolDevice = Protocol as ProtocolModBus.ProtocolModBus;

            // No register is read; a one-element zero array is pushed to the cache under the final
            // service name, and the current service value is returned as OK.
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, results);
            cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

            return cmdResult;
        }

        /// <summary>
        /// Cumulative Write of the reset service (write always in device)
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service to write</param>
        /// <param name="value">value to write</param>
        /// <param name="protocol">working protocol ModBus</param>
        /// <returns>result command</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ProtocolModBus.ProtocolModBus protocolDevice = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusFrameCfg serviceCfgDevice = service as ServiceModBusFrameCfg;
            CResetServices serviceReset = value as CResetServices;

            // A value that isn't a CResetServices gets code -2 without any write.
            if (serviceReset != null)
            {
                // An empty selection gives an empty list, so the loop never runs and null is
                // returned.
                List<WriteParameter> regsValue = GetWriteParameters(serviceReset);

                foreach (WriteParameter param in regsValue)
                {
                    // Each parameter is written separately, so selecting min/max 4I and min/max
                    // powers writes 0x01 and then 0x02 to 0x400.
                    cmdResult = protocolDevice.Write(s_dev_name, service as ServiceModBusCfg, param.Address, param.Values);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        // On success the result is replaced by an OK result carrying the whole
                        // value, so when every write succeeds the last OK is returned.
                        cmdResult = new CmdResultOK(s_dev_name, service.ServiceName, value);
                    }
                    else
                    {
                        // A failed or null result stops the loop; writes already sent are not
                        // undone.
                        cmdResult = new CmdResult(s_dev_name, service.ServiceName, -2);
                        break;
                    }
                }
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return cmdResult;

        }

        /// <summary>
        /// Returns null for any type not listed; the groups don't overlap, so at most one branch
        /// matches each type.
        /// </summary>
        private WriteParameter GetServiceWriteParameter(Type t)
        {
            WriteParameter param = null;

            // I1 MAX outputDevice variables mask
            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) ||
                   t == typeof(II3AvgMaxInst) || t == typeof(IInAvgMaxInst))
                param = new WriteParameter(RESET_ADDRESS, MIN_MAX_4I_RESET_VAL);

            if (t == typeof(IPAvgMaxPositivInst) || t == typeof(IQAvgMaxPositiv) ||
                   t == typeof(ISSumAvgMaxInst))
                param = new WriteParameter(RESET_ADDRESS, MIN_MAX_POWERS_RESET_VAL);

            // Reset Energy
            if (t == typeof(IEaPPartialInst) || t == typeof(IEaNPartialInst))
                param = new WriteParameter(RESET_ADDRESS, PARTIAL_ACTIVE_ENERGIES_RESET_VAL);
            if (t == typeof(IEsPartialInst))
                param = new WriteParameter(RESET_ADDRESS, PARTIAL_APPARENT_ENERGIES_RESET_VAL);
            if (t == typeof(IErPPartialInst) || t == typeof(IErNPartialInst))
                param = new WriteParameter(RESET_ADDRESS, PARTIAL_REACTIVE_ENERGIES_RESET_VAL);

            return param;
        }
        /// <summary>
        /// Get write parameters to write
        /// </summary>
        /// <param name="selectedServices">Services Selected</param>
        /// <returns>List of write Parameters contains at least 1/2/3 write parameters (2 write parameters represent Min Max 4I or powers)</returns>
        protected List<WriteParameter> GetWriteParameters(CResetServices selectedServices)
        {
            List<WriteParameter> regsValue = new List<WriteParameter>();

            Type deviceServiceType;

            foreach (IResetService item in selectedServices.SelectedValues)
            {
                //recup écriture
                foreach (string str in item.ResetParameters)
                {
                    deviceServiceType = DirisValueReset.CreateDeviceServiceType(str);
                    WriteParameter param = GetServiceWriteParameter(deviceServiceType);
                    // Deduplication compares the address and the first value, so the four current
                    // types of the 4I group all map to (0x400, 0x01) and yield one entry.
                    bool result = regsValue.Any(p => p.Address == param.Address && p.Values[0] == param.Values[0]);
                    if (!result)
                    {
                        regsValue.Add(param);
                    }
                }
            }

            // The list keeps the first-seen order of the selected groups, which is the order
            // WriteServiceForced writes them in.
            return regsValue;
        }
    }
}
