/*
 * Encodes a chosen set of resettable measurements for one device model as a single Modbus register
 * bitmask. UpdateServiceValue publishes twelve reset groups, each a list of interface full names.
 * A caller selects some of them, and SetServiceValue passes the selection to
 * GetCombinationRegisterValue, which resolves each name back to a type and ORs that type's flag
 * into word 0. The one-word result is stored in the shared protocol value before the base class is
 * called. ReadServiceForced refreshes the cached service and reports the current service value.
 */
using System;
using System.Collections.Generic;

using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Statistic;
using Rennetix.Services.Metrology;
using ITimeCounter = Rennetix.Services.Metrology.ITimeCounter;
using Rennetix.Services.Energy;
using Rennetix.ProtocolModBus;
using Rennetix.Manager;

namespace Rennetix.DirisDevice
{
    public class DirisValueResetServicesAP : DirisValueReset
    {
        /// <summary>
        /// UpdateServiceValue and SetServiceValue use these fields through as-casts to
        /// CResetServices and ModBusValue, so the fields must hold exactly those types.
        /// </summary>
        public DirisValueResetServicesAP() : base() 
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
       
        /// <summary>
        /// Replaces the whole list on each call, so repeated updates don't pile up groups. The
        /// stored strings are turned back into types by CreateDeviceServiceType when encoding, so
        /// each one must be the exact full name that GetCombinationFirstRegister compares against.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();

            // The three per-phase entries form one group, so selecting it sends all three names to
            // the encoder.
            IResetService reset1 = new CResetService();
            reset1.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            reset1.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            reset1.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset1);

            IResetService reset2 = new CResetService();
            reset2.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset2);

            IResetService reset3 = new CResetService();
            reset3.ResetParameters.Add(typeof(IPAvgMaxNegativInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset3);

            IResetService reset4 = new CResetService();
            reset4.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset4);

            IResetService reset5 = new CResetService();
            reset5.ResetParameters.Add(typeof(IQAvgMaxNegativ).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset5);

            IResetService reset6 = new CResetService();
            reset6.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset6);

            IResetService reset7 = new CResetService();
            // ITimeCounter is the Metrology alias from the using directive, so the stored full
            // name carries that namespace.
            reset7.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset7);

            IResetService reset8 = new CResetService();
            reset8.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset8);

            IResetService reset9 = new CResetService();
            reset9.ResetParameters.Add(typeof(IErPInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset9);

            IResetService reset10 = new CResetService();
            reset10.ResetParameters.Add(typeof(IEsInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset10);

            IResetService reset11 = new CResetService();
            reset11.ResetParameters.Add(typeof(IEaNInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset11);

            IResetService reset12 = new CResetService();
            reset12.ResetParameters.Add(typeof(IErNInst).FullName.ToString());
            (m_serviceValue as CResetServices).AvailableValues.Add(reset12);
            
        }

        /// <summary>
        /// Hands a one-element register buffer, the device name and the final service name to the
        /// cache manager, then wraps this.ServiceValue in a success result; the method returns
        /// success whatever that update did.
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
        /// Walks the selected groups in order and decodes and merges every name, so a name that
        /// appears in two groups just sets its bit again. Example: selecting the
        /// IPAvgMaxPositivInst group (0x0002) and the IEaPInst group (0x0080) gives {0x0082, 0}.
        /// SetServiceValue keeps only word 0.
        /// </summary>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            ushort[] combination = new ushort[2];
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
        /// Flags are only ever added with OR and never cleared, so the caller must pass a zeroed
        /// array.
        /// </summary>
        void GetCombination(ushort[] regs, System.Type t)
        {
            GetCombinationFirstRegister(regs, t);
            GetCombinationSecondRegister(regs, t);
        }

        void GetCombinationSecondRegister(ushort[] regs, System.Type t)
        {           
        }

        /// <summary>
        /// Each type maps to one bit from 0x0001 to 0x0800, and a type that matches no test leaves
        /// the word unchanged. The OR result stays within 0xFFFF, so Convert.ToUInt16 cannot
        /// overflow.
        /// </summary>
        void GetCombinationFirstRegister(ushort[] regs, System.Type t)
        {
            if (t == typeof(II1AvgMaxInst) || t == typeof(II2AvgMaxInst) || t == typeof(II2AvgMaxInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0001);
            if (t == typeof(IPAvgMaxPositivInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0002);
            if (t == typeof(IPAvgMaxNegativInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0004);
            if (t == typeof(IQAvgMaxPositiv)) regs[0] = Convert.ToUInt16(regs[0] | 0x0008);
            if (t == typeof(IQAvgMaxNegativ)) regs[0] = Convert.ToUInt16(regs[0] | 0x0010);
            if (t == typeof(ISSumAvgMaxInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0020);
            if (t == typeof(ITimeCounter)) regs[0] = Convert.ToUInt16(regs[0] | 0x0040);
            if (t == typeof(IEaPInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0080);
            if (t == typeof(IErPInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0100);
            if (t == typeof(IEsInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0200);
            if (t == typeof(IEaNInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0400);
            if (t == typeof(IErNInst)) regs[0] = Convert.ToUInt16(regs[0] | 0x0800);

        }

        /// <summary>
        /// A value that is not CResetServices skips encoding and leaves the previous registers in
        /// place, but still reaches the base call. For a selection, the register buffer is replaced
        /// by a fresh one-element array, so the protocol value carries exactly one register.
        /// </summary>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            CResetServices typedValue = newValue as CResetServices;
            if (typedValue != null)
            {
                ModBusValue mbvalue = m_protoValue as ModBusValue;
                mbvalue.ValueAsRegisters = new ushort[1];
                mbvalue.ValueAsRegisters[0] = GetCombinationRegisterValue(typedValue)[0];
            }
            //Appel de la méthode classe hérité
            base.SetServiceValue(newValue, param);
            
        }
    }
}
