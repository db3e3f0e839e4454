/*
 * Encodes the reset selection for a device model whose reset command spans five Modbus registers.
 * UpdateServiceValue publishes twenty reset groups, each a list of interface full names.
 * GetCombinationRegisterValue decodes every name in every selected group back into a type. Through
 * GetCombination it then lets five per-register passes OR their flags into a zeroed five-word
 * array; flags land in words 0 and 2. SetServiceValue copies all five words into the shared
 * protocol value before deferring to the base class, and ReadServiceForced refreshes the cache and
 * reports the current value.
 */
using System;
using System.Collections.Generic;

using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Statistic;
using Rennetix.Services.Metrology;
using ITimeCounter = Rennetix.Services.Metrology.ITimeCounter;
using Rennetix.Services.Energy;
using Rennetix.Services.Quality;
using Rennetix.ProtocolModBus;
using Rennetix.Manager;

namespace Rennetix.DirisDevice
{
    public class DirisValueResetServicesD18 : DirisValueReset
    {
        /// <summary>
        /// UpdateServiceValue and SetServiceValue cast these fields to CResetServices and
        /// ModBusValue, so the fields must hold those types.
        /// </summary>
        public DirisValueResetServicesD18() : base() 
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
       
        /// <summary>
        /// Rebuilds the list from scratch on each call. Groups up to reset8 are flagged in word 0,
        /// and groups from reset11 on are flagged in word 2. Each stored string must be the exact
        /// full name the register passes compare against once it is turned back into a type.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();

            // Names in one group are reset together: V1, V2 and V3 all set the same 0x0001 flag in
            // GetCombinationFirstRegister.
            IResetService reset = new CResetService();
            reset.ResetParameters.Add(typeof(IV1AvgMaxInst).FullName.ToString());
            reset.ResetParameters.Add(typeof(IV2AvgMaxInst).FullName.ToString());
            reset.ResetParameters.Add(typeof(IV3AvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset);

            IResetService reset1 = new CResetService();
            reset1.ResetParameters.Add(typeof(IU12AvgMaxInst).FullName.ToString());
            reset1.ResetParameters.Add(typeof(IU23AvgMaxInst).FullName.ToString());
            reset1.ResetParameters.Add(typeof(IU31AvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset1);

            // The neutral current sits in the same group as the phase currents and maps to the
            // same 0x0004 flag.
            IResetService reset2 = new CResetService();
            reset2.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            reset2.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            reset2.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            reset2.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset2);


            IResetService reset3 = new CResetService();
            reset3.ResetParameters.Add(typeof(IFreqAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset3);

            
            IResetService reset4 = new CResetService();
            reset4.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset4);

            IResetService reset5 = new CResetService();
            reset5.ResetParameters.Add(typeof(IPAvgMaxNegativInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset5);

            IResetService reset6 = new CResetService();
            reset6.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset6);

            IResetService reset7 = new CResetService();
            reset7.ResetParameters.Add(typeof(IQAvgMaxNegativ).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset7);

            IResetService reset8 = new CResetService();
            reset8.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset8);

            IResetService reset9 = new CResetService();
            reset9.ResetParameters.Add(typeof(IpFSumMaxInst).FullName.ToString());
            reset9.ResetParameters.Add(typeof(IpFSumMinInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset9);


            // Each energy counter is a separate reset. The third-register table matches these
            // Partial types.
            IResetService reset11 = new CResetService();
            reset11.ResetParameters.Add(typeof(IEaPPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset11);

            IResetService reset12 = new CResetService();
            reset12.ResetParameters.Add(typeof(IErPPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset12);

            IResetService reset13 = new CResetService();
            reset13.ResetParameters.Add(typeof(IEsPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset13);

            IResetService reset14 = new CResetService();
            reset14.ResetParameters.Add(typeof(IEaNPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset14);

            IResetService reset15 = new CResetService();
            reset15.ResetParameters.Add(typeof(IErNPartialInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset15);

            IResetService reset16 = new CResetService();
            reset16.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset16);


            // The five power histories form one group, and all of them map to flag 0x0040 in word
            // 2.
            IResetService reset17 = new CResetService();
            reset17.ResetParameters.Add(typeof(IPPositiveHistory).FullName.ToString());
            reset17.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            reset17.ResetParameters.Add(typeof(IQPositiveHistory).FullName.ToString());
            reset17.ResetParameters.Add(typeof(IQNegativeHistory).FullName.ToString());
            reset17.ResetParameters.Add(typeof(ISHistory).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset17);

            // Both event interfaces are listed, and each resolves to flag 0x0080 in word 2.
            IResetService reset18 = new CResetService();
            reset18.ResetParameters.Add(typeof(IEN50160Events).FullName.ToString());
            reset18.ResetParameters.Add(typeof(IEN50160_Events).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset18);

            // The curve interfaces matched in GetCombinationThirdRegister set 0x0080, the same bit
            // as the event group above, so in word 2 the two groups set one shared bit.
            IResetService reset19 = new CResetService();
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesI1).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesI2).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesI3).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesIn).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesV1).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesV2).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesV3).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesVn).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesU12).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesU23).FullName.ToString());
            reset19.ResetParameters.Add(typeof(IEN50160EventCurvesU31).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset19);

            IResetService reset20= new CResetService();
            reset20.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset20);
            
        }
        
        /// <summary>
        /// Replaces the protocol registers with a new five-element array and copies each
        /// combination word, so the written block is always five registers long, including words
        /// that no flag reaches. A value that is not CResetServices skips this, keeps the previous
        /// registers and still reaches the base call.
        /// </summary>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            CResetServices typedValue = newValue as CResetServices;
            if (typedValue != null)
            {
                ModBusValue mbvalue = m_protoValue as ModBusValue;
                mbvalue.ValueAsRegisters = new ushort[5];
                ushort[] combination = GetCombinationRegisterValue(typedValue);
                mbvalue.ValueAsRegisters[0] = combination[0];
                mbvalue.ValueAsRegisters[1] = combination[1];
                mbvalue.ValueAsRegisters[2] = combination[2];
                mbvalue.ValueAsRegisters[3] = combination[3];
                mbvalue.ValueAsRegisters[4] = combination[4];
            }
            //Appel de la méthode classe hérité
            base.SetServiceValue(newValue, param);
            
        }

        /// <summary>
        /// A one-element buffer goes to the cache manager under this device and final service name,
        /// and a success result wrapping the current ServiceValue is returned in every case.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;

           
            ushort[] regslong = new ushort[1];
            //Vérification de l'état du moteur de lecture
            ProtocolModBus.ProtocolModBus protocolModbus = (Protocol as ProtocolModBus.ProtocolModBus);

            //Lecture du service depuis le device            
            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, this.Cfg.FinalServiceName, regslong,null);

            //Retour de la requête        
            ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            

            return ret;
        }

        /// <summary>
        /// Allocates five zeroed words so the passes start clean, then merges the flags of each
        /// name in each selected group. Example: selecting the frequency group and the time-counter
        /// group gives 0x0008 in word 0 and 0x0020 in word 2, that is {0x0008, 0, 0x0020, 0, 0}.
        /// </summary>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            ushort[] combination = new ushort[5];
            foreach (IResetService resetService in writeValue.SelectedValues)
            {
                foreach (string resetparamTypestr in resetService.ResetParameters)
                {
                    System.Type deviceServiceType = DirisValueReset.CreateDeviceServiceType(resetparamTypestr);
                    GetCombination(combination, deviceServiceType);
                }
            }
            return combination;
        }
                
        /// <summary>
        /// Every type is offered to all five passes. Each pass only ORs bits into its own word, so
        /// the order of the passes doesn't change the result.
        /// </summary>
        void GetCombination(ushort[] regs, System.Type t)
        {
            GetCombinationFirstRegister(regs, t);
            GetCombinationSecondRegister(regs, t);
            GetCombinationThirdRegister(regs, t);
            GetCombinationFourthRegister(regs, t);
            GetCombinationFifthRegister(regs, t);
        }

        /// <summary>
        /// Word 0 holds one bit per maximum group, from 0x0001 to 0x0100. A multi-name group
        /// collapses to one bit; for example, any of V1, V2 or V3 sets 0x0001.
        /// </summary>
        void GetCombinationFirstRegister(ushort[] regs, System.Type t)
        {
            if (t == typeof(IV1AvgMaxInst) || t == typeof(IV2AvgMaxInst) || t == typeof(IV3AvgMaxInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0001);
            if (t == typeof(IU12AvgMaxInst) || t == typeof(IU23AvgMaxInst) || t == typeof(IU31AvgMaxInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0002);
            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) || t == typeof(II3AvgMaxInst) || t == typeof(IInAvgMaxInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0004);
            if (t == typeof(IFreqAvgMaxInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0008);
            if (t == typeof(IPAvgMaxPositivInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0010);
            if (t == typeof(IPAvgMaxNegativInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0020);
            if (t == typeof(IQAvgMaxPositiv)) regs[0] = Convert.ToUInt16(regs[0] | 0x0040);
            if (t == typeof(IQAvgMaxNegativ)) regs[0] = Convert.ToUInt16(regs[0] | 0x0080);
            if (t == typeof(ISSumAvgMaxInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0100);

        }
        void GetCombinationSecondRegister(ushort[] regs, System.Type t)
        {           
        }
        /// <summary>
        /// Word 2 holds the energy, counter, history, event and alarm bits, from 0x0001 to 0x0100.
        /// A type that matches no test here adds nothing.
        /// </summary>
        void GetCombinationThirdRegister(ushort[] regs, System.Type t)
        {
            if (t == typeof(IEaPPartialInst)) regs[2] = Convert.ToUInt16(regs[2] | 0x0001);
            if (t == typeof(IErPPartialInst)) regs[2] = Convert.ToUInt16(regs[2] | 0x0002);
            if (t == typeof(IEsPartialInst)) regs[2] = Convert.ToUInt16(regs[2] | 0x0004);           
            if (t == typeof(IEaNPartialInst)) regs[2] = Convert.ToUInt16(regs[2] | 0x0008);
            if (t == typeof(IErNPartialInst)) regs[2] = Convert.ToUInt16(regs[2] | 0x0010);

            // In this encoding the time counter sits in word 2 as 0x0020, while the
            // single-register AP encoding puts it in word 0 as 0x0040.
            if (t == typeof(ITimeCounter)) regs[2] = Convert.ToUInt16(regs[2] | 0x0020);

            if (t == typeof(IPPositiveHistory) || t == typeof(IPNegativeHistory) || t == typeof(IQPositiveHistory) || t == typeof(IQNegativeHistory) || t == typeof(IQNegativeHistory) || t == typeof(ISHistory)  ) regs[2] = Convert.ToUInt16(regs[2] | 0x0040);

            if (t == typeof(IEN50160Events) || t == typeof(IEN50160_Events)) regs[2] = Convert.ToUInt16(regs[2] | 0x0080);

            if (t == typeof(IEN50160EventCurvesI1) || t == typeof(IEN50160EventCurvesI2) || t == typeof(IEN50160EventCurvesI3) || t == typeof(IEN50160EventCurvesIn) || 
                t == typeof(IEN50160EventCurvesV1) || t == typeof(IEN50160EventCurvesV2) || t == typeof(IEN50160EventCurvesV3) || 
                t == typeof(IEN50160EventCurvesU12) || t == typeof(IEN50160EventCurvesU23) || t == typeof(IEN50160EventCurvesU31) ) regs[2] = Convert.ToUInt16(regs[2] | 0x0080);
            
            // Alarm history takes the highest bit used in word 2, 0x0100.
            if (t == typeof(IAlarmHistory)) regs[2] = Convert.ToUInt16(regs[2] | 0x0100);
        }

        void GetCombinationFourthRegister(ushort[] regs, System.Type t)
        {
        }
        void GetCombinationFifthRegister(ushort[] regs, System.Type t)
        {        
           
        }
    }
}
