/*
 * Builds the list of value groups an A40v3 device can reset, and turns the groups a caller selects
 * into three 16-bit Modbus registers of flags. UpdateServiceValue fills AvailableValues with reset
 * entries, and each entry holds the full type names of one or more services. SetServiceValue
 * passes the selected entries to GetCombinationRegisterValue, which resolves each name to a Type
 * with CreateDeviceServiceType and has GetCombination OR one flag per matching type into a
 * register array. SetServiceValue then copies that array into the Modbus value and calls the base
 * method. ReadServiceForced sends no request to the device; it only refreshes the cache and
 * reports success.
 */
using System;
using System.Collections.Generic;
using Rennetix.Manager;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Statistic;
using Rennetix.Services.Metrology;
using ITimeCounter = Rennetix.Services.Metrology.ITimeCounter;
using Rennetix.Services.Energy;
using Rennetix.Services.Quality;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Services remises à zéro
    /// </summary>
    public class DirisValueResetServicesA40v3 : DirisValueReset
    {
        #region Constructors

        /// <summary>
        /// Constructeur
        /// </summary>
        public DirisValueResetServicesA40v3()
        {
            // The Modbus value receives the register flags in SetServiceValue, and the service
            // value holds the reset entries that are offered and selected.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        #endregion

        #region protected method

        /// <summary>
        /// Each call builds AvailableValues as a new list, so repeated calls replace the entries
        /// instead of adding to them; cacheParam is not read. GetCombination later maps every name
        /// to a flag, so names grouped in one entry share one flag: the four current types of the
        /// first entry all set the value 1 in register 0.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();
            IResetService resetService1 = new CResetService();
            resetService1.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            resetService1.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            resetService1.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            resetService1.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService1);

            // The single-name entries from here down to the time counter each get their own bit of
            // register 0: 2, 4, 8, 16, 32 and 64, in this order.
            IResetService resetService2 = new CResetService();
            resetService2.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService2);

            IResetService resetService3 = new CResetService();
            resetService3.ResetParameters.Add(typeof(IPAvgMaxNegativInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService3);
            IResetService resetService4 = new CResetService();
            resetService4.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService4);

            IResetService resetService5 = new CResetService();
            resetService5.ResetParameters.Add(typeof(IQAvgMaxNegativ).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService5);

            IResetService resetService6 = new CResetService();
            resetService6.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService6);

            IResetService resetService7 = new CResetService();
            resetService7.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService7);
                        
            // The five energy entries map to these register 0 values: 128 for IEaPInst, 256 for
            // IErPInst, 512 for IEsInst, 1024 for IEaNInst and 2048 for IErNInst. Flags are
            // matched by type, not by position in this list, so the list order does not have to
            // follow bit order.
            IResetService resetService8 = new CResetService();
            resetService8.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService8);

            IResetService resetService9 = new CResetService();
            resetService9.ResetParameters.Add(typeof(IErPInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService9);

            IResetService resetService10 = new CResetService();
            resetService10.ResetParameters.Add(typeof(IEsInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService10);

            IResetService resetService11 = new CResetService();
            resetService11.ResetParameters.Add(typeof(IEaNInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService11);

            IResetService resetService12 = new CResetService();
            resetService12.ResetParameters.Add(typeof(IErNInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService12);

            // The three phase-to-phase types set 8192 in register 0, the three phase-to-neutral
            // types set 16384, and frequency sets 32768, the highest bit of a 16-bit register.
            IResetService resetService13 = new CResetService();
            resetService13.ResetParameters.Add(typeof(IU12AvgMaxInst).FullName.ToString());
            resetService13.ResetParameters.Add(typeof(IU23AvgMaxInst).FullName.ToString());
            resetService13.ResetParameters.Add(typeof(IU31AvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService13);

            IResetService resetService14 = new CResetService();
            resetService14.ResetParameters.Add(typeof(IV1AvgMaxInst).FullName.ToString());
            resetService14.ResetParameters.Add(typeof(IV2AvgMaxInst).FullName.ToString());
            resetService14.ResetParameters.Add(typeof(IV3AvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService14);

            IResetService resetService15 = new CResetService();
            resetService15.ResetParameters.Add(typeof(IFreqAvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService15);

            // From here on, the entries map to register 2 instead: alarm history sets 8, sag 16,
            // swell 32 and cut-off 64.
            IResetService resetService16 = new CResetService();
            resetService16.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService16);

            IResetService resetService17 = new CResetService();
            resetService17.ResetParameters.Add(typeof(IVoltageSagHistory).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService17);

            IResetService resetService18 = new CResetService();
            resetService18.ResetParameters.Add(typeof(IVoltageSwellHistory).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService18);

            IResetService resetService19 = new CResetService();
            resetService19.ResetParameters.Add(typeof(IVoltageCutOffHistory).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService19);

            // Every name in this entry sets the same value, 512, in register 2. OR-ing a flag that
            // is already set leaves the register unchanged, so repeating a name has no further
            // effect.
            IResetService resetService20 = new CResetService();
            resetService20.ResetParameters.Add(typeof(IPPositiveHistory).FullName.ToString());
            resetService20.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            resetService20.ResetParameters.Add(typeof(IQPositiveHistory).FullName.ToString());
            resetService20.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            resetService20.ResetParameters.Add(typeof(ISHistory).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService20);
        }

        /// <summary>
        /// Permet de positionner la valeur du service.
        /// </summary>
        /// <param name="newValue"></param>
        /// <param name="param">paramètres spécifiques peuvent être push dans la [AD]</param>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            // Only a CResetServices value is encoded. Any other value, or null, skips the block
            // and keeps the previous register array, but the base method is still called.
            CResetServices writeValue = newValue as CResetServices;
            if(writeValue != null)

            {
                // Update proto value
                ModBusValue protoValue = m_protoValue as ModBusValue;

                // Initialise la valeur
                protoValue.ValueAsRegisters = new UInt16[3];


                // Calcul de la combinaison des services à lire dans le device.
                UInt16[] combinedRegister = GetCombinationRegisterValue(writeValue);

                // Affecte la valeur.
                protoValue.ValueAsRegisters[0] = combinedRegister[0];
                // The registers are copied one by one into the new array. For example, selecting
                // the first entry and the phase-to-phase voltage entry gives register 0 = 1 | 8192
                // = 8193, with register 2 at 0.
                protoValue.ValueAsRegisters[1] = combinedRegister[1];
                protoValue.ValueAsRegisters[2] = combinedRegister[2];
            }

            // This runs for every input, after the registers are filled when the value was a
            // CResetServices.
            base.SetServiceValue(newValue, param);
        }

        /// <summary>
        /// Permet de mettre à jour la valeur de l'instance du service en lisant le device.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;

            // A new UInt16 array starts at zero, so the cache entry for Cfg.FinalServiceName is
            // set to a single zero register, with no Modbus read behind it.
            UInt16[] regValues = new UInt16[1];

            /* No read service, only update cache */
            Rennetix.ProtocolModBus.ProtocolModBus protocolMod = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, regValues);

            // Get cmd result
            cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            // The result is always a CmdResultOK that carries the current ServiceValue, so this
            // method never reports a device error.
            return cmdResult;
        }


        /// <summary>
        /// Retourne la combinaison de registre en fonction d'une valeur obtenue par instance de service.
        /// </summary>
        protected override UInt16[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            // The array starts as zeros, so an empty SelectedValues returns three zero registers,
            // and a null SelectedValues throws at the foreach. Every name of every selected entry
            // is OR-ed in, so the result does not depend on the order of selection, and repeated
            // names change nothing.
            UInt16[] combinedRegister = new UInt16[3];
            // Calcul de la combinaison des services à lire dans le device.
            foreach (var resetParam in writeValue.SelectedValues)
            {
                foreach (var instance in resetParam.ResetParameters)
                {

                    Type t = CreateDeviceServiceType(instance);

                    // Every test below is an exact Type equality, so a name that resolves to a
                    // type no test lists adds no flag.
                    GetCombination(combinedRegister, t);
                }
            }
            return combinedRegister;
        }


        //// <summary>
        /// Fonction liant les registres avec un type de service liste.
        /// </summary>
        protected void GetCombination(UInt16[] regs, Type t)
        {
            // Each helper tests the type against the flag table of one register, so a type sets
            // bits only in the register whose helper lists it.
            GetCombinationFirstRegister(regs, t);
            GetCombinationSecondRegister(regs, t);
            GetCombinationThirdRegister(regs, t);
        }

        #endregion

        #region Private method


        private void GetCombinationFirstRegister(UInt16[] regs, Type t)
        {

            // OR-ing a UInt16 with an int gives an int; Convert.ToUInt16 narrows it back and would
            // throw above 65535, which flags below 65536 cannot reach. The tests are separate ifs
            // rather than else-ifs, so a type listed in two tests would set both flags.
            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) || t == typeof(II3AvgMaxInst) || t == typeof(IInAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 1);

            if (t == typeof(IPAvgMaxPositivInst))
                regs[0] = Convert.ToUInt16(regs[0] | 2);

            if (t == typeof(IPAvgMaxNegativInst))
                regs[0] = Convert.ToUInt16(regs[0] | 4);

            if (t == typeof(IQAvgMaxPositiv ))
                regs[0] = Convert.ToUInt16(regs[0] | 8);

            if (t == typeof(IQAvgMaxNegativ))
                regs[0] = Convert.ToUInt16(regs[0] | 16);

            if (t == typeof(ISSumAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 32);

            if (t == typeof(ITimeCounter))
                regs[0] = Convert.ToUInt16(regs[0] | 64);

            if (t == typeof(IEaPInst))
                regs[0] = Convert.ToUInt16(regs[0] | 128);

            if (t == typeof(IErPInst))
                regs[0] = Convert.ToUInt16(regs[0] | 256);

            if (t == typeof(IEaNInst))
                regs[0] = Convert.ToUInt16(regs[0] | 1024);

            if (t == typeof(IErNInst))
                regs[0] = Convert.ToUInt16(regs[0] | 2048);

            if (t == typeof(IEsInst))
                regs[0] = Convert.ToUInt16(regs[0] | 512);

            if (t == typeof(IU12AvgMaxInst) || t == typeof(IU23AvgMaxInst) || t == typeof(IU31AvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 8192);

            if (t == typeof(IV1AvgMaxInst) || t == typeof(IV2AvgMaxInst) || t == typeof(IV3AvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 16384);

            if (t == typeof(IFreqAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 32768);



        }

        private void GetCombinationSecondRegister(UInt16[] regs, Type t)
        {

        }

        private void GetCombinationThirdRegister(UInt16[] regs, Type t)
        {

           
            // Register 2 uses its own table. For example, selecting alarm history and sag history
            // gives 8 | 16 = 24.
            if (t == typeof(IAlarmHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 8);

            if (t == typeof(IVoltageSagHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 16);

            if (t == typeof(IVoltageSwellHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 32);

            if (t == typeof(IVoltageCutOffHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 64);

            if (t == typeof(IPPositiveHistory) || t == typeof(IPNegativeHistory) || t == typeof(IQPositiveHistory) || t == typeof(IQNegativeHistory) || t == typeof(IQNegativeHistory) || t == typeof(ISHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 512);

        }

        #endregion
    }
}
