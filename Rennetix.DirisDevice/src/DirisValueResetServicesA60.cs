/*
 * Builds the reset choices offered for an A60 device and encodes the chosen ones as five 16-bit
 * Modbus flag registers. UpdateServiceValue lists reset entries that hold full type names.
 * SetServiceValue sends the selected entries through GetCombinationRegisterValue, which resolves
 * each name with CreateDeviceServiceType and has GetCombination OR the matching flags into
 * registers 0 and 2. SetServiceValue then copies all five registers into the Modbus value before
 * the base method runs. ReadServiceForced only refreshes the cache with one zero register and
 * returns success without reading the device.
 */
using System.Collections.Generic;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using Rennetix.Services.Statistic;
using Rennetix.Services.Quality;
using Rennetix.Protocol;
using Rennetix.Manager;
using Rennetix.Services.Energy;
using Rennetix.Services.Metrology;
using ITimeCounter = Rennetix.Services.Metrology.ITimeCounter;
using System;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Services remises à zéro
    /// </summary>
    public class DirisValueResetServicesA60 : DirisValueReset
    {
        #region Constructors

        /// <summary>
        /// Constructeur
        /// </summary>
        public DirisValueResetServicesA60()
        {
            // m_protoValue carries the five flag registers written in SetServiceValue, and
            // m_serviceValue carries the available and selected reset entries.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        #endregion

        #region protected method

        /// <summary>
        /// A new AvailableValues list is built on every call, so entries never pile up across
        /// calls; cacheParam is not used. Names grouped in one entry resolve to a single flag: the
        /// three phase-to-neutral voltage names all set 1 in register 0, the phase-to-phase names
        /// set 2 and the four current names set 4.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();
            IResetService resetService1 = new CResetService();
            resetService1.ResetParameters.Add(typeof(IV1AvgMaxInst).FullName.ToString());
            resetService1.ResetParameters.Add(typeof(IV2AvgMaxInst).FullName.ToString());
            resetService1.ResetParameters.Add(typeof(IV3AvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService1);

            IResetService resetService2 = new CResetService();
            resetService2.ResetParameters.Add(typeof(IU12AvgMaxInst).FullName.ToString());
            resetService2.ResetParameters.Add(typeof(IU23AvgMaxInst).FullName.ToString());
            resetService2.ResetParameters.Add(typeof(IU31AvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService2);

            IResetService resetService3 = new CResetService();
            resetService3.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            resetService3.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            resetService3.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            resetService3.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService3);

            // Frequency and the power entries continue register 0 with these values: 8 for
            // frequency, 16 for IPAvgMaxPositivInst, 32 for IPAvgMaxNegativInst, 64 for
            // IQAvgMaxPositiv, 128 for IQAvgMaxNegativ and 256 for ISSumAvgMaxInst.
            IResetService resetService4 = new CResetService();
            resetService4.ResetParameters.Add(typeof(IFreqAvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService4);

            IResetService resetService5 = new CResetService();
            resetService5.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService5);
            IResetService resetService6 = new CResetService();
            resetService6.ResetParameters.Add(typeof(IPAvgMaxNegativInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService6);

            IResetService resetService7 = new CResetService();
            resetService7.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService7);
            IResetService resetService8 = new CResetService();
            resetService8.ResetParameters.Add(typeof(IQAvgMaxNegativ).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService8);

            IResetService resetService9 = new CResetService();
            resetService9.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService9);

            // The energy entries move to register 2: IEaPInst sets 1, IErPInst 2, IEsInst 4,
            // IEaNInst 8 and IErNInst 16, and the time counter after them sets 32. The list order
            // differs from the bit order, which is harmless because flags are matched by type.
            IResetService resetService10 = new CResetService();
            resetService10.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());
                                   
            (m_serviceValue as CResetServices).AvailableValues.Add(resetService10);

            IResetService resetService11 = new CResetService();
            resetService11.ResetParameters.Add(typeof(IErPInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService11);
            IResetService resetService12 = new CResetService();
            resetService12.ResetParameters.Add(typeof(IEsInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService12);

            IResetService resetService13 = new CResetService();
            resetService13.ResetParameters.Add(typeof(IEaNInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService13);
            IResetService resetService14 = new CResetService();
            resetService14.ResetParameters.Add(typeof(IErNInst).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService14);

            IResetService resetService15 = new CResetService();
            resetService15.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService15);

            // Every name in this entry sets the same value, 64, in register 2, so repeating a name
            // adds nothing to the result.
            IResetService resetService16 = new CResetService();
            resetService16.ResetParameters.Add(typeof(IPPositiveHistory).FullName.ToString());
            resetService16.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            resetService16.ResetParameters.Add(typeof(IQPositiveHistory).FullName.ToString());
            resetService16.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            resetService16.ResetParameters.Add(typeof(ISHistory).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService16);

            // Both event names set the value 128 in register 2.
            IResetService resetService17 = new CResetService();
            resetService17.ResetParameters.Add(typeof(IEN50160Events).FullName.ToString());
            resetService17.ResetParameters.Add(typeof(IEN50160_Events).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService17);

            // The curve names that GetCombinationThirdRegister tests set 128, the flag the event
            // entry above already uses. Choosing this entry, the previous one, or both therefore
            // gives register 2 the same value, 128.
            IResetService resetService18 = new CResetService();
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesI1).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesI2).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesI3).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesIn).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesV1).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesV2).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesV3).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesVn).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesU12).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesU23).FullName.ToString());
            resetService18.ResetParameters.Add(typeof(IEN50160EventCurvesU31).FullName.ToString());

            (m_serviceValue as CResetServices).AvailableValues.Add(resetService18);


            // Alarm history is the last entry here and maps to 256 in register 2.
            IResetService resetService19 = new CResetService();
            resetService19.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(resetService19);


        }

        /// <summary>
        /// Permet de positionner la valeur du service.
        /// </summary>
        /// <param name="newValue"></param>
        /// <param name="param">paramètres spécifiques peuvent être push dans la [AD]</param>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            // Input that is not a CResetServices, including null, skips encoding and keeps the
            // previous registers, but the base method still runs.
            CResetServices writeValue = newValue as CResetServices;
            if(writeValue != null)

            {
                // Update proto value
                ModBusValue protoValue = m_protoValue as ModBusValue;

                // Initialise la valeur
                protoValue.ValueAsRegisters = new UInt16[5];


                // Calcul de la combinaison des services à lire dans le device.
                UInt16[] combinedRegister = GetCombinationRegisterValue(writeValue);

                // Affecte la valeur.
                protoValue.ValueAsRegisters[0] = combinedRegister[0];
                // For example, selecting the current entry and the alarm entry gives register 0 =
                // 4 and register 2 = 256, and registers 1, 3 and 4 stay 0 in that case.
                protoValue.ValueAsRegisters[1] = combinedRegister[1];
                protoValue.ValueAsRegisters[2] = combinedRegister[2];
                protoValue.ValueAsRegisters[3] = combinedRegister[3];
                protoValue.ValueAsRegisters[4] = combinedRegister[4];
            }

            // This is called for every input, after the registers are prepared when encoding took
            // place.
            base.SetServiceValue(newValue, param);
        }

        /// <summary>
        /// Permet de mettre à jour la valeur de l'instance du service en lisant le device.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;

            // The array is zero-initialised, so the cache for Cfg.FinalServiceName receives one
            // zero register, and no Modbus read is made.
            UInt16[] regValues = new UInt16[1];

            /* No read service, only update cache */
            Rennetix.ProtocolModBus.ProtocolModBus protocolMod = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, regValues);

            // Get cmd result
            cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            // The method always returns a CmdResultOK built from the current ServiceValue,
            // whatever state the device is in.
            return cmdResult;
        }


        /// <summary>
        /// Retourne la combinaison de registre en fonction d'une valeur obtenue par instance de service.
        /// </summary>
        protected override UInt16[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            // The five registers start at zero, so an empty selection returns five zeros, and a
            // null SelectedValues throws in the foreach. The nested loops OR in the flag of each
            // resolved type, so neither the order of selection nor repeated names changes the
            // result.
            UInt16[] combinedRegister = new UInt16[5];
            // Calcul de la combinaison des services à lire dans le device.
            foreach (var resetParam in writeValue.SelectedValues)
            {
                foreach (var instance in resetParam.ResetParameters)
                {

                    // The tests below compare types by exact equality, so a name that resolves to
                    // a type no test lists contributes no flag.
                    Type t = CreateDeviceServiceType(instance);

                    GetCombination(combinedRegister, t);
                }
            }
            return combinedRegister;
        }


        #endregion

        #region Private method


        //// <summary>
        /// Fonction liant les registres avec un type de service liste.
        /// </summary>
        private void GetCombination(UInt16[] regs, Type t)
        {
            // Each helper owns one register index and tests the type against its own table.
            // Calling all five for every type lets a name set flags in whichever register lists
            // it.
            GetCombinationFirstRegister(regs, t);
            GetCombinationSecondRegister(regs, t);
            GetCombinationThirdRegister(regs, t);
            GetCombinationFourthRegister(regs, t);
            GetCombinationFifthRegister(regs, t);
        }
        

        private void GetCombinationFirstRegister(UInt16[] regs, Type t)
        {

            // OR-ing a UInt16 with an int gives an int, and Convert.ToUInt16 narrows it back;
            // every flag is below 65536, so it cannot overflow. The tests are separate ifs, so
            // their order in the code need not follow bit value: the phase-to-phase test comes
            // first but sets 2.
            if (t == typeof(IU12AvgMaxInst) || t == typeof(IU23AvgMaxInst) || t == typeof(IU31AvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 2);

            if (t == typeof(IV1AvgMaxInst) || t == typeof(IV2AvgMaxInst) || t == typeof(IV3AvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 1);

            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) || t == typeof(II3AvgMaxInst) || t == typeof(IInAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 4);

            if (t == typeof(IFreqAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 8);

            if (t == typeof(IPAvgMaxPositivInst))
                regs[0] = Convert.ToUInt16(regs[0] | 16);

            if (t == typeof(IPAvgMaxNegativInst))
                regs[0] = Convert.ToUInt16(regs[0] | 32);

            if (t == typeof(IQAvgMaxPositiv))
                regs[0] = Convert.ToUInt16(regs[0] | 64);

            if (t == typeof(IQAvgMaxNegativ))
                regs[0] = Convert.ToUInt16(regs[0] | 128);

            if (t == typeof(ISSumAvgMaxInst))
                regs[0] = Convert.ToUInt16(regs[0] | 256);

        }

        private void GetCombinationSecondRegister(UInt16[] regs, Type t)
        {

        }

        private void GetCombinationThirdRegister(UInt16[] regs, Type t)
        {

            // For example, selecting the IEaPInst entry and the ITimeCounter entry gives register
            // 2 = 1 | 32 = 33.
            if (t == typeof(IEaPInst))
                regs[2] = Convert.ToUInt16(regs[2] | 1);

            if (t == typeof(IErPInst))
                regs[2] = Convert.ToUInt16(regs[2] | 2);

            if (t == typeof(IEaNInst))
                regs[2] = Convert.ToUInt16(regs[2] | 8);

            if (t == typeof(IErNInst))
                regs[2] = Convert.ToUInt16(regs[2] | 16);

            if (t == typeof(IEsInst))
                regs[2] = Convert.ToUInt16(regs[2] | 4);

            if (t == typeof(ITimeCounter))
                regs[2] = Convert.ToUInt16(regs[2] | 32);

            if (t == typeof(IPPositiveHistory) || t == typeof(IPNegativeHistory) || t == typeof(IQPositiveHistory) || t == typeof(IQNegativeHistory) || t == typeof(ISHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 64);

            if (t == typeof(IEN50160Events) || t == typeof(IEN50160_Events))
                regs[2] = Convert.ToUInt16(regs[2] | 128);

            // This test shares 128 with the events test above, and OR-ing the same flag twice
            // leaves it set only once.
            if (t == typeof(IEN50160EventCurvesI1) || t == typeof(IEN50160EventCurvesI2) || t == typeof(IEN50160EventCurvesI3) || 
                t == typeof(IEN50160EventCurvesIn) || t == typeof(IEN50160EventCurvesV1) || t == typeof(IEN50160EventCurvesV2) || 
                t == typeof(IEN50160EventCurvesV3) || t == typeof(IEN50160EventCurvesU12) || t == typeof(IEN50160EventCurvesU23) || 
                t == typeof(IEN50160EventCurvesU31))
                regs[2] = Convert.ToUInt16(regs[2] | 128);

                        

            // Alarm history sets 256, so with every flag of this helper selected, register 2 holds
            // 511.
            if (t == typeof(IAlarmHistory))
                regs[2] = Convert.ToUInt16(regs[2] | 256);


        }

        private void GetCombinationFourthRegister(UInt16[] regs, Type t)
        {


        }

        private void GetCombinationFifthRegister(UInt16[] regs, Type t)
        {

            
        }
        #endregion
    }
}
