/*
 * Offers a fixed list of resettable counters, events and energy totals as reset services, and
 * turns a chosen selection of them into Modbus register writes. UpdateServiceValue rebuilds the
 * offered list in m_serviceValue, where each entry names service types by their full type name.
 * WriteServiceForced passes every selected name through six helpers, each of which maps names to
 * bits of one device register, and ORs those bits into six one-word masks. It then unlocks the
 * device, writes the non-zero masks in a fixed order and saves, running each step only after the
 * previous one reported success. ReadServiceForced reads nothing from the device.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Turns the selected reset services into bit masks, one per device reset register, and writes
    /// each non-zero mask between an unlock and a save.
    /// </summary>
    public class DirisValueResetServicesATySP : DirisValueReset
    {
        /// <summary>
        /// Writing SAVE_VALUE to this register stores the changes; it follows every successful
        /// reset write sequence.
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 57856;
        /// <summary>
        /// SaveRegister writes this word as a single-word payload.
        /// </summary>
        protected const ushort SAVE_VALUE = 161;

        /// <summary>
        /// Two words are written here: UNLOCK_VALUE and then 1, which must precede writes to
        /// protected registers.
        /// </summary>
        protected const ushort UNLOCK_REGISTER_ADDRESS = 58112;
        /// <summary>
        /// UnlockRegister sends this as the first of the two words it writes in one call.
        /// </summary>
        protected const ushort UNLOCK_VALUE = 6825;
    
        /// <summary>
        /// The two fields set here fix the types that the rest of the class casts to, so changing
        /// either one breaks the casts in UpdateServiceValue.
        /// </summary>
        public DirisValueResetServicesATySP()
        {
            // The protocol value is a plain ModBusValue, because no register data is decoded into
            // it here.
            m_protoValue = new ModBusValue();
            // UpdateServiceValue casts m_serviceValue to CResetServices, so it relies on the
            // object created on this line.
            m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// Update m_serviceValue -> Available services
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Rebuilds the list of offered reset services on every call, so earlier entries are
            // discarded.
            CResetServices serv = m_serviceValue as CResetServices;

            // The list ends up with 18 entries in this order: the cycle counters, three genset
            // counters, events, six source 1 counters, six source 2 counters and the factory
            // reset.
            serv.AvailableValues = new List<IResetService>();

            /*****************************************************/

            IResetService cyclesCounterServ = new CResetService();

            // All eleven cycle counter names share this one entry, so they can only be selected
            // together.
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ITotalCyclesCounter).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.IFullCycleCounterAutoMode).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ISwitchPosition0CounterAutoMode).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ISwitchPosition1CounterAutoMode).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ISwitchPosition2CounterAutoMode).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.IFullCycleCounterManualMode).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ISwitchPosition0CounterManualMode).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ISwitchPosition1CounterManualMode).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ISwitchPosition2CounterManualMode).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ITotalDutyCycle1SwitchCounter).FullName);
            cyclesCounterServ.ResetParameters.Add(typeof(Rennetix.Services.Counters.ITotalDutyCycle2SwitchCounter).FullName);
            
            // Selecting this entry sets only the ITotalCyclesCounter bit, so it leads to at most
            // one write, at 0x5B50.
            serv.AvailableValues.Add(cyclesCounterServ);

            /*****************************************************/

            IResetService gensetCounterServ1 = new CResetService();
            // Each genset counter is a separate entry, so it can be selected on its own, but all
            // three map to bits of the same register, 0x5554, and are merged into one write.
            gensetCounterServ1.ResetParameters.Add(typeof(Rennetix.Services.Counters.IEngineStartSignals).FullName);
            serv.AvailableValues.Add(gensetCounterServ1);

            IResetService gensetCounterServ2 = new CResetService();
            gensetCounterServ2.ResetParameters.Add(typeof(Rennetix.Services.Counters.IEngineRunTime).FullName);
            serv.AvailableValues.Add(gensetCounterServ2);

            IResetService gensetCounterServ3 = new CResetService();
            gensetCounterServ3.ResetParameters.Add(typeof(Rennetix.Services.Counters.IEngineRunTimeOnLoad).FullName);
            serv.AvailableValues.Add(gensetCounterServ3);

            /*****************************************************/

            IResetService eventsMaxSensServ = new CResetService();
            // This name is given as a literal and must stay equal to the string compared in
            // GetEventsRegisterValue.
            eventsMaxSensServ.ResetParameters.Add("Rennetix.Services.Quality.IEvents");
            serv.AvailableValues.Add(eventsMaxSensServ);

            /*****************************************************/

            IResetService enerSource1Serv1 = new CResetService();
            // Each name added here must equal the typeof(...).FullName that
            // GetSource1EnergyRegisterValue compares against, or the selection sets no bit.
            enerSource1Serv1.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEaPPartialInstS1).FullName.ToString());
            serv.AvailableValues.Add(enerSource1Serv1);

            IResetService enerSource1Serv2 = new CResetService();
            enerSource1Serv2.ResetParameters.Add(typeof(Rennetix.Services.Energy.IErPPartialInstS1).FullName.ToString());
            serv.AvailableValues.Add(enerSource1Serv2);

            IResetService enerSource1Serv3 = new CResetService();
            enerSource1Serv3.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEsPartialInstS1).FullName.ToString());
            serv.AvailableValues.Add(enerSource1Serv3);

            IResetService enerSource1Serv4 = new CResetService();
            enerSource1Serv4.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEaNPartialInstS1).FullName.ToString());
            serv.AvailableValues.Add(enerSource1Serv4);

            IResetService enerSource1Serv5 = new CResetService();
            enerSource1Serv5.ResetParameters.Add(typeof(Rennetix.Services.Energy.IErNPartialInstS1).FullName.ToString());
            serv.AvailableValues.Add(enerSource1Serv5);

            IResetService enerSource1Serv6 = new CResetService();
            // This entry names a Metrology type but maps to a bit in the source 1 register,
            // alongside the energy counters.
            enerSource1Serv6.ResetParameters.Add(typeof(Rennetix.Services.Metrology.ITimeCounterS1).FullName.ToString());
            serv.AvailableValues.Add(enerSource1Serv6);

            /*****************************************************/

            IResetService enerSource2Serv1 = new CResetService();
            // These entries mirror the source 1 block and are matched by
            // GetSource2EnergyRegisterValue, which feeds register 0x5553.
            enerSource2Serv1.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEaPPartialInstS2).FullName.ToString());
            serv.AvailableValues.Add(enerSource2Serv1);

            IResetService enerSource2Serv2 = new CResetService();
            enerSource2Serv2.ResetParameters.Add(typeof(Rennetix.Services.Energy.IErPPartialInstS2).FullName.ToString());
            serv.AvailableValues.Add(enerSource2Serv2);

            IResetService enerSource2Serv3 = new CResetService();
            enerSource2Serv3.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEsPartialInstS2).FullName.ToString());
            serv.AvailableValues.Add(enerSource2Serv3);

            IResetService enerSource2Serv4 = new CResetService();
            enerSource2Serv4.ResetParameters.Add(typeof(Rennetix.Services.Energy.IEaNPartialInstS2).FullName.ToString());
            serv.AvailableValues.Add(enerSource2Serv4);

            IResetService enerSource2Serv5 = new CResetService();
            enerSource2Serv5.ResetParameters.Add(typeof(Rennetix.Services.Energy.IErNPartialInstS2).FullName.ToString());
            serv.AvailableValues.Add(enerSource2Serv5);

            IResetService enerSource2Serv6 = new CResetService();
            enerSource2Serv6.ResetParameters.Add(typeof(Rennetix.Services.Metrology.ITimeCounterS2).FullName.ToString());
            serv.AvailableValues.Add(enerSource2Serv6);

            /*****************************************************/

            IResetService factoryResetServ = new CResetService();         
            // This literal must stay equal to the string compared in GetFactoryResetRegisterValue.
            factoryResetServ.ResetParameters.Add("Rennetix.Services.Setup.IFactoryReset");
            serv.AvailableValues.Add(factoryResetServ);
        }

        /// <summary>
        /// No device read happens here; a single zero word is pushed into the cache and success is
        /// always returned.
        /// </summary>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            // The protocol variable is unused, and no address or length is read.
            ICmdResult res;
            ushort[] dataArray = new ushort[1];
            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            // The cache entry is stored under FinalServiceName and always holds a single zero
            // word.
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, dataArray);

            // The result is built from ServiceName rather than FinalServiceName and carries
            // whatever ServiceValue currently holds.
            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            return res;
        }

        /// <summary>
        /// Any value other than CResetServices is refused before the device is touched. For a reset
        /// set, the result is that of the last step that ran: the unlock, a reset write or the
        /// save.
        /// </summary>
        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult res;
            ProtocolModBus.ProtocolModBus protModBus = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModBus = service as ProtocolModBus.ServiceModBusCfg;
            
            if (value is CResetServices)
            {
                // Each mask starts at zero, and a mask that is still zero at the end means that
                // register is skipped.
                ushort[] cyclesCounterRegValue = new ushort[1];
                ushort[] eventsMaxSensRegValue = new ushort[1];
                ushort[] factoryResetValue = new ushort[1];	
                ushort[] source1EnergyRegValue = new ushort[1];
                ushort[] source2EnergyRegValue = new ushort[1];
                ushort[] gensetCounterRegValue = new ushort[1];

                // Only SelectedValues is read here, so entries that are offered but not selected
                // have no effect.
                CResetServices serviceToForce = value as CResetServices;

                // Every selected parameter name is tested against every helper and ORed into its
                // mask, so several selections for the same register are combined into one write,
                // and a repeated selection sets the same bit again without effect.
                foreach (IResetService resetService in serviceToForce.SelectedValues)
                {
                    foreach (String serviceTypeFullName in resetService.ResetParameters)
                    {
                        // Only ITotalCyclesCounter sets a bit in this mask; the other cycle
                        // counter names in the same entry leave it at zero.
                        cyclesCounterRegValue[0] |= GetCyclesCounterRegisterValue(serviceTypeFullName)[0];
                        // For example, selecting the IEaPPartialInstS1 and IErPPartialInstS2
                        // entries sets Source1ActiveEnergyPP in the source 1 mask and
                        // Source2ReactiveEnergyPP in the source 2 mask. All other masks stay at
                        // zero, so only 0x5552 and then 0x5553 are written between the unlock and
                        // the save.
                        eventsMaxSensRegValue[0] |= GetEventsRegisterValue(serviceTypeFullName)[0];
                        factoryResetValue[0] |= GetFactoryResetRegisterValue(serviceTypeFullName)[0];
                        source1EnergyRegValue[0] |= GetSource1EnergyRegisterValue(serviceTypeFullName)[0];
                        source2EnergyRegValue[0] |= GetSource2EnergyRegisterValue(serviceTypeFullName)[0];
                        gensetCounterRegValue[0] |= GetGensetCounterRegisterValue(serviceTypeFullName)[0];
                    }
                }

                // Unlocking comes first; if it fails, no reset register is written and the save
                // below is skipped.
                res = UnlockRegister(s_dev_name, service, null, protocol);

                // The null check matters because a null result from a write is treated the same as
                // a failure.
                if (res != null && res.Success)
                {
                    // Registers whose mask is zero are not written, so an empty selection performs
                    // only the unlock and the save.
                    if (source1EnergyRegValue[0] != 0)
                        res = protModBus.Write(s_dev_name, serviceModBus, (ushort)0x5552, source1EnergyRegValue);

                    // Each later write runs only if the result so far is successful, so the first
                    // failing write stops all later writes and the save. That failure is the
                    // result returned.
                    if (res != null && res.Success && source2EnergyRegValue[0] != 0)
                        res = protModBus.Write(s_dev_name, serviceModBus, (ushort)0x5553, source2EnergyRegValue);

                    if (res != null && res.Success && gensetCounterRegValue[0] != 0)
                        res = protModBus.Write(s_dev_name, serviceModBus, (ushort)0x5554, gensetCounterRegValue);
                    
                    // The writes always follow the order 0x5552, 0x5553, 0x5554, 0x5B50, 0x5B51,
                    // 0x5B52, whatever order the selections arrived in.
                    if (res != null && res.Success && cyclesCounterRegValue[0] != 0)
                        res = protModBus.Write(s_dev_name, serviceModBus, (ushort)0x5B50, cyclesCounterRegValue);
                    
                    if (res != null && res.Success && eventsMaxSensRegValue[0] != 0)
                        res = protModBus.Write(s_dev_name, serviceModBus, (ushort)0x5B51, eventsMaxSensRegValue);

                    // The factory reset register is written last of the reset registers, after
                    // every counter reset in the same call has already been sent.
                    if (res != null && res.Success && factoryResetValue[0] != 0)
                        res = protModBus.Write(s_dev_name, serviceModBus, (ushort)0x5B52, factoryResetValue);
                }                                    
                
                // When the unlock fails, its failing result is returned unchanged and no save
                // happens.
                if (res != null && res.Success)
                {
                    // The save runs after the unlock and all needed writes succeed. If every mask
                    // was zero, this is the unlock result.
                    res = SaveRegister(s_dev_name, service, value, protocol);
                }                
            }
            else
            {
                // The error uses service.ServiceName from the passed configuration, not Cfg.
                res = new CmdResult(s_dev_name, service.ServiceName, (int)Enums.CmdResultKo.ErrorWriteProtocol);
            }

            return res;

        }

        /// <summary>
        /// Each helper returns a fresh one-word mask that is zero unless the name matches, so ORing
        /// results from unrelated names has no effect.
        /// </summary>
        private ushort[] GetEventsRegisterValue(String serviceTypeFullName)
        {
            // A new array is allocated on every call, so one name's bits never carry over into the
            // next call.
            ushort[] registerValue = new ushort[1];

            // The comparison is an exact, case-sensitive string match against the literal added in
            // UpdateServiceValue.
            if (serviceTypeFullName == "Rennetix.Services.Quality.IEvents")
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EventsMaxSensorsResets.EventsReset));

            return registerValue;
        }

        private ushort[] GetSource1EnergyRegisterValue(String serviceTypeFullName)
        {
            // The six tests below are separate ifs rather than else-ifs. Because the six names
            // differ, one call sets at most one bit.
            ushort[] registerValue = new ushort[1];


            // The names are compared exactly, case included, against the full type name.
            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IEaPPartialInstS1).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource1ResetsMappings.Source1ActiveEnergyPP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IErPPartialInstS1).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource1ResetsMappings.Source1ReactiveEnergyPP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IEsPartialInstS1).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource1ResetsMappings.Source1ApparentEnergyPP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IEaNPartialInstS1).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource1ResetsMappings.Source1ActiveEnergyNP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IErNPartialInstS1).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource1ResetsMappings.Source1ReactiveEnergyNP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Metrology.ITimeCounterS1).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource1ResetsMappings.Source1WorkTimeCounter));

            return registerValue;
        }

        private ushort[] GetSource2EnergyRegisterValue(String serviceTypeFullName)
        {
            // This follows the same pattern as the source 1 helper, using the S2 type names and
            // the EnergySource2ResetsMappings bits.
            ushort[] registerValue = new ushort[1];

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IEaPPartialInstS2).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource2ResetsMappings.Source2ActiveEnergyPP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IErPPartialInstS2).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource2ResetsMappings.Source2ReactiveEnergyPP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IEsPartialInstS2).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource2ResetsMappings.Source2ApparentEnergyPP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IEaNPartialInstS2).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource2ResetsMappings.Source2ActiveEnergyNP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Energy.IErNPartialInstS2).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource2ResetsMappings.Source2ReactiveEnergyNP));

            if (serviceTypeFullName == typeof(Rennetix.Services.Metrology.ITimeCounterS2).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)EnergySource2ResetsMappings.Source2WorkTimeCounter));

            return registerValue;
        }

        private ushort[] GetGensetCounterRegisterValue(String serviceTypeFullName)
        {
            // The three genset names map to three bits of one mask, so selecting all three entries
            // ORs all three bits into a single write.
            ushort[] registerValue = new ushort[1];

            if (serviceTypeFullName == typeof(Rennetix.Services.Counters.IEngineStartSignals).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)GensetCountersResets.ManualResetEngineStarts));

            if (serviceTypeFullName == typeof(Rennetix.Services.Counters.IEngineRunTime).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)GensetCountersResets.EngineRunTimer));

            if (serviceTypeFullName == typeof(Rennetix.Services.Counters.IEngineRunTimeOnLoad).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)GensetCountersResets.EngineRunTimerOnLoad));

            return registerValue;
        }

        private ushort[] GetCyclesCounterRegisterValue(String serviceTypeFullName)
        {
            // Only one of the eleven names in the cycle counter entry is tested here, so every
            // other name returns zero.
            ushort[] registerValue = new ushort[1];

            if (serviceTypeFullName == typeof(Rennetix.Services.Counters.ITotalCyclesCounter).FullName)
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)CyclesCounterResets.TotalCyclesCounter));

            return registerValue;
        }

        private ushort[] GetFactoryResetRegisterValue(String serviceTypeFullName)
        {
            // This must stay equal to the literal added in UpdateServiceValue; changing only one
            // of the two silently disables the factory reset.
            ushort[] registerValue = new ushort[1];

            if (serviceTypeFullName == "Rennetix.Services.Setup.IFactoryReset")
                registerValue[0] = Convert.ToUInt16(registerValue[0] | ((int)FactoryReset.FactoryResetValue));

            return registerValue;
        }

        /// <summary>
        /// value is not used; the unlock sequence is the same for every service.
        /// </summary>
        protected ICmdResult UnlockRegister(String s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            // The unlock result is returned unchanged, so a null from Write reaches
            // WriteServiceForced, which treats it as a failure.
            ICmdResult res = null;
            ProtocolModBus.ProtocolModBus protModBus = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModBus = service as ProtocolModBus.ServiceModBusCfg;

            // Both unlock words go out in one Write call starting at UNLOCK_REGISTER_ADDRESS, not
            // as two separate writes.
            ushort[] dataToWrite = new ushort[2];
            dataToWrite[0] = UNLOCK_VALUE;
            dataToWrite[1] = 1;

            res = protModBus.Write(s_dev_name, serviceModBus, UNLOCK_REGISTER_ADDRESS, dataToWrite);

            return res;
        }

        /// <summary>
        /// value is not used; the save command is the same for every service.
        /// </summary>
        protected ICmdResult SaveRegister(String s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            // The save runs as the last step of WriteServiceForced, and its result becomes the
            // result of the whole reset.
            ICmdResult res = null;
            ProtocolModBus.ProtocolModBus protModBus = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModBus = service as ProtocolModBus.ServiceModBusCfg;

            ushort[] dataToWrite = new ushort[1];
            dataToWrite[0] = SAVE_VALUE;

            // One word is written, and the same Modbus service configuration is used as for the
            // reset writes.
            res = protModBus.Write(s_dev_name, serviceModBus, SAVE_REGISTER_ADDRESS, dataToWrite);

            return res;
        }
    }
}
