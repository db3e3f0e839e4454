using System;
using System.Collections.Generic;
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Manager;
using Rennetix.Services.Statistic;
using Rennetix.Driver;
using Rennetix.Services.Quality;
using Rennetix.Services.Metrology;
using ITimeCounter = Rennetix.Services.Metrology.ITimeCounter;
using Rennetix.Services.Energy;
using Rennetix.Services.Security;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Allow the reset of Diris A 80 Services ( Min Max, Powers and Energies )
    /// </summary>
    public class DirisValueResetServicesA80 : DirisValueReset
    {

        #region Constructor

        /// <summary>
        /// Standard constructor
        /// </summary>
        public DirisValueResetServicesA80()
            : base()
        {
            // The protocol value holds the six combined reset registers that SetServiceValue
            // builds.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        #endregion

        #region DM 14548 : Ajout d'une fonction permettant d'attribuer la valeur du service tout en considérant les registres reset
        /// <summary>
        /// Set current value of service
        /// </summary>
        /// <param name="newValue">New value of service</param>
        /// <param name="param">Parameter of service</param>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            // Any value other than CResetServices leaves the register image unchanged and is
            // passed on to the base unchanged.
            CResetServices writeValue = (newValue as CResetServices);

            if (writeValue != null)
            {
                ModBusValue valueToModif = m_protoValue as ModBusValue;
                // A fresh six-register array is built each time, so bits from a previous selection
                // never carry over.
                valueToModif.ValueAsRegisters = new ushort[6];
                // The combined array always has six entries, which makes the copies below
                // fixed-size.
                ushort[] combinationValue = GetCombinationRegisterValue(writeValue);
                valueToModif.ValueAsRegisters[0] = combinationValue[0];
                valueToModif.ValueAsRegisters[1] = combinationValue[1];
                valueToModif.ValueAsRegisters[2] = combinationValue[2];
                valueToModif.ValueAsRegisters[3] = combinationValue[3];
                valueToModif.ValueAsRegisters[4] = combinationValue[4];
                valueToModif.ValueAsRegisters[5] = combinationValue[5];

            }

            // The base receives the value after the register image has been set.
            base.SetServiceValue(newValue, param);
        }
        #endregion

        #region Constants

        #endregion
        /// <summary>
        /// Update the services with services available for reset
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();


            /************ FIRST REGISTER LIST ************/

            // Min/Max V l-n
            IResetService item = new CResetService();
            // The order of AvailableValues is the order in which the groups are offered. Bits are
            // chosen per type, not by position in this list.
            item.ResetParameters.Add(typeof(IV1AvgMaxInst).FullName.ToString());
            item.ResetParameters.Add(typeof(IV2AvgMaxInst).FullName.ToString());
            item.ResetParameters.Add(typeof(IV3AvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item);

            // Min/Max V l-l
            IResetService item1 = new CResetService();
            item1.ResetParameters.Add(typeof(IU12AvgMaxInst).FullName.ToString());
            item1.ResetParameters.Add(typeof(IU23AvgMaxInst).FullName.ToString());
            item1.ResetParameters.Add(typeof(IU31AvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item1);

            // Min/Max 4I
            IResetService item2 = new CResetService();
            item2.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            item2.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            item2.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            item2.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item2);

            // Min/Max Freq 
            IResetService item3 = new CResetService();
            item3.ResetParameters.Add(typeof(IFreqAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item3);

            // Min/Max Powers active positiv 
            IResetService item4 = new CResetService();
            item4.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item4);

            // Min/Max Powers active negativ
            IResetService item5 = new CResetService();
            item5.ResetParameters.Add(typeof(IPAvgMaxNegativInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item5);

            // Min/Max Reactive positiv
            IResetService item6 = new CResetService();
            item6.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item6);

            // Min/Max Reactive negativ
            IResetService item7 = new CResetService();
            item7.ResetParameters.Add(typeof(IQAvgMaxNegativ).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item7);

            // Min/Max Apparent power
            IResetService item8 = new CResetService();
            item8.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item8);

            /************ THIRD REGISTER LIST ************/

            // Active Energy Partial
            IResetService item12 = new CResetService();
            // These groups map to the third register (index 2). Energies, the time counter,
            // histories, events and alarms each have their own bit there.
            item12.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item12);

            // Reactive Energy Partial
            IResetService item13 = new CResetService();
            item13.ResetParameters.Add(typeof(IErPInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item13);

            // Apparent Energy Partial
            IResetService item14 = new CResetService();
            item14.ResetParameters.Add(typeof(IEsInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item14);

            // Active Energy Partial
            IResetService item15 = new CResetService();
            item15.ResetParameters.Add(typeof(IEaNInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item15);

            // Reactive Energy Partial
            IResetService item16 = new CResetService();
            item16.ResetParameters.Add(typeof(IErNInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item16);

            // Time counter
            IResetService item17 = new CResetService();
            item17.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item17);

            // Powers and energies histories
            IResetService item18 = new CResetService();
            // All history types set the same bit 0x0040, so these entries add nothing beyond the
            // first one.
            item18.ResetParameters.Add(typeof(IPPositiveHistory).FullName.ToString());
            item18.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            item18.ResetParameters.Add(typeof(IQPositiveHistory).FullName.ToString());
            item18.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            item18.ResetParameters.Add(typeof(ISHistory).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item18);


            // Events EN50160
            IResetService item19 = new CResetService();
            item19.ResetParameters.Add(typeof(IEN50160Events).FullName.ToString());
            // Both event type names map to bit 0x0080.
            item19.ResetParameters.Add(typeof(IEN50160_Events).FullName.ToString());         
            (m_serviceValue as CResetServices).AvailableValues.Add(item19);

            // Curves of event EN50160
            IResetService item20 = new CResetService();
            // The event curve types set the same bit 0x0080 as the EN50160 events. Selecting
            // either group clears both on the device.
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesI1).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesI2).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesI3).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesIn).FullName.ToString());          
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesV1).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesV2).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesV3).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesVn).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesU12).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesU23).FullName.ToString());
            item20.ResetParameters.Add(typeof(IEN50160EventCurvesU31).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item20);

            // Alarm History
            IResetService item21 = new CResetService();
            item21.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item21);

            // RCM Events
            IResetService item22 = new CResetService();
            // RCM events are the only entry that maps to the sixth register (index 5).
            item22.ResetParameters.Add(typeof(IRCMEvents).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(item22);
        }

        /// <summary>
        /// Default reading of the service (read always in device)
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">cache param</param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // No device read takes place here. The cache gets a single zero register, because
            // reset flags are write-only in this design.
            ICmdResult cmdResult;
            ushort[] results = new ushort[1];
            ProtocolModBus.ProtocolModBus protocolDevice = Protocol as ProtocolModBus.ProtocolModBus;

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
            ServiceModBusCfg serviceCfgDevice = service as ServiceModBusCfg;
            CResetServices serviceReset = value as CResetServices;

            if (serviceReset != null)
            {
                // Index i of this array holds the register at StartAddress + i.
                ushort[] regsValue = GetCombinationRegisterValue(serviceReset);

                ushort[] sendRegsValue = new ushort[1];
                ushort index = 0;
                // Only registers 0 to 4 are sent in this loop. Each one is its own single-register
                // write.
                while (index < regsValue.Length -1)
                {

                    sendRegsValue[0] = regsValue[index];
                    cmdResult = protocolDevice.Write(s_dev_name, service as ServiceModBusCfg, Convert.ToUInt16(serviceCfgDevice.StartAddress + index), sendRegsValue);
                    // The loop stops at the first failed write. Registers already written keep
                    // their reset bits.
                    if (cmdResult != null && !cmdResult.Success)
                    {
                        break;
                    }
                    index++;
                }
                    // Encore un truc à la con, il faut écrire sur le dernier registre en dernier sinon le truc fout l'panique à l'écriture... (Même si on traite le Address 6)
                sendRegsValue[0] = regsValue[5];
                // The sixth register goes to the fixed address 0x3C00 rather than StartAddress +
                // 5. It is sent only when every earlier write succeeded.
                if (cmdResult != null && cmdResult.Success)
                    cmdResult = protocolDevice.Write(s_dev_name, service as ServiceModBusCfg, 0x3C00, sendRegsValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return cmdResult;

        }

        #region Combinaison register construction for reset
        /// <summary>
        /// Get combination value of registers 
        /// </summary>
        /// <param name="writeValue">Services to reset</param>
        /// <returns>Value to write</returns>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            // Starts all six registers at zero. Bits are only ORed in, so repeated types are
            // harmless.
            ushort[] ret = new ushort[6];

            Type deviceServiceType;

            // Every type of every selected group is folded into the same array. For example, V l-n
            // together with Freq gives regs[0] = 0x0001 | 0x0008 = 0x0009.
            foreach (IResetService item in writeValue.SelectedValues)
            {
                //recup écriture
                foreach (string str in item.ResetParameters)
                {
                    deviceServiceType = DirisValueReset.CreateDeviceServiceType(str);
                    GetCombination(ret, deviceServiceType);
                }
            }
            return ret;
        }

        /// <summary>
        /// Get combination for each registers
        /// </summary>
        /// <param name="regs">Registers list result</param>
        /// <param name="t">Service type</param>
        private void GetCombination(ushort[] regs, Type t)
        {
            // Each per-register method only looks at its own index. The empty ones leave indexes
            // 1, 3 and 4 at zero.
            GetCombinationFirstRegister(regs, t);
            GetCombinationSecondRegister(regs, t);
            GetCombinationThirdRegister(regs, t);
            GetCombinationFourthRegister(regs, t);
            GetCombinationFifthRegister(regs, t);
            GetCombinationSixthRegister(regs, t);
        }

        /// <summary>
        /// Get combination of first register (0xe400)
        /// </summary>
        /// <param name="regs">List of register values combinated</param>
        /// <param name="t">Service type</param>
        private void GetCombinationFirstRegister(ushort[] regs, Type t)
        {
            // V l-l MAX outputDevice variables mask
            if (t == typeof(IU12AvgMaxInst) || t == typeof(IU23AvgMaxInst) ||
                   t == typeof(IU31AvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0002);

            // V l-n MAX outputDevice variables mask
            if (t == typeof(IV1AvgMaxInst) || t == typeof(IV2AvgMaxInst) ||
                   t == typeof(IV3AvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0001);

            // I MAX outputDevice variables mask
            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) ||
                   t == typeof(II3AvgMaxInst) || t == typeof(IInAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0004);

            // Freq MAX outputDevice variables mask
            if (t == typeof(IFreqAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0008);

            // P MAX positive outputDevice variables mask
            if (t == typeof(IPAvgMaxPositivInst))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0010);

            // P MAX negative outputDevice variables mask
            if (t == typeof(IPAvgMaxNegativInst))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0020);

            // Q MAX positive outputDevice variables mask
            if (t == typeof(IQAvgMaxPositiv))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0040);

            // Q MAX negative outputDevice variables mask
            if (t == typeof(IQAvgMaxNegativ))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0080);

            // SSum MAX outputDevice variables mask
            if (t == typeof(ISSumAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 0x0100);


        }

        /// <summary>
        /// Get combination of second register (0xe401)
        /// </summary>
        /// <param name="regs">List of register values combinated</param>
        /// <param name="t">Service type</param>
        private void GetCombinationSecondRegister(ushort[] regs, Type t)
        {

        }

        /// <summary>
        /// Get combination of third register (0xe402)
        /// </summary>
        /// <param name="regs">List of register values combinated</param>
        /// <param name="t">Service type</param>
        private void GetCombinationThirdRegister(ushort[] regs, Type t)
        {
            // Active Energy
            if (t == typeof(IEaPInst))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0001);

            // Reactive Energy
            if (t == typeof(IErPInst))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0002);

            // Apparent Energy
            if (t == typeof(IEsInst))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0004);

            // Active Energy
            if (t == typeof(IEaNInst))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0008);

            // Reactive Energy
            if (t == typeof(IErNInst))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0010);

            // Time Counter
            if (t == typeof(ITimeCounter))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0020);

            // Energies Histories
            if (t == typeof(IPPositiveHistory) || t == typeof(IPNegativeHistory) ||
                   t == typeof(IQPositiveHistory) ||
                     t == typeof(IQNegativeHistory) || t == typeof(ISHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0040);

            // Event EN50160
            if (t == typeof(IEN50160Events) || t == typeof(IEN50160_Events))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0080);

            // Curves Event EN50160
            if (t == typeof(IEN50160EventCurvesI1) || t == typeof(IEN50160EventCurvesI2) ||
                   t == typeof(IEN50160EventCurvesI3) ||
                     t == typeof(IEN50160EventCurvesIn) || t == typeof(IEN50160EventCurvesV1) ||
                     t == typeof(IEN50160EventCurvesV2) ||
                     t == typeof(IEN50160EventCurvesV3) ||
                     t == typeof(IEN50160EventCurvesU12) ||
                     t == typeof(IEN50160EventCurvesU23) || t == typeof(IEN50160EventCurvesU31))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0080);

            // Alarm History
            if (t == typeof(IAlarmHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 0x0100);

        }

        /// <summary>
        /// Get combination of fourth register (0xe403)
        /// </summary>
        /// <param name="regs">List of register values combinated</param>
        /// <param name="t">Service type</param>
        private void GetCombinationFourthRegister(ushort[] regs, Type t)
        {

        }

        /// <summary>
        /// Get combination of fifth register (0xe404)
        /// </summary>
        /// <param name="regs">List of register values combinated</param>
        /// <param name="t">Service type</param>
        private void GetCombinationFifthRegister(ushort[] regs, Type t)
        {

        }

        /// <summary>
        ///  Get combination of sixth register (0xe405)
        /// </summary>
        /// <param name="regs">List of register values combinated</param>
        /// <param name="t">Service type</param>
        private void GetCombinationSixthRegister(ushort[] regs, Type t)
        {
            // Bit 0x0001 of the sixth register is what ends up in the final write to 0x3C00.
            if (t == typeof(IRCMEvents))
                regs[5] = Convert.ToUInt16(regs[5] | 0x0001);
        }

        #endregion

    }
}
