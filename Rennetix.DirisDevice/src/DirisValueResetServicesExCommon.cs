/*
 * Sends a reset request for a device model that takes one coded value in register 40512, not one
 * bit per group. Two groups are offered: the partial energies together with the positive power
 * demand maximum, and the positive power history. GetCombinationRegisterValue turns the selection
 * into that value and raises m_IsReset_Power_History when the history group is chosen. If the
 * write succeeds and the flag is set, WriteServiceForced writes a temporary integration period to
 * 57355 and 0x00A1 to 0xE200, then restores the original period and writes 0x00A1 again. The flag
 * links the two methods, so encoding must run in the same call, just before the write.
 */
using System;
using System.Collections.Generic;

using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Statistic;
using Rennetix.Services.Energy;
using Rennetix.ProtocolModBus;
using Rennetix.Manager;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public class DirisValueResetServicesExCommon : DirisValueReset
    {
        /// <summary>
        /// Kept as an int and cast to ushort at the write; 40512 fits in 16 bits, so the cast keeps
        /// the value.
        /// </summary>
        int REGISTER_40512 = 40512;
        private const ushort REGISTER_57355_INTEGRATION_PERIOD = 57355;

        /// <summary>
        /// Set while encoding and read by WriteServiceForced. It is cleared at the start of each
        /// encoding, so it reflects only the latest selection.
        /// </summary>
        bool m_IsReset_Power_History = false;

        public DirisValueResetServicesExCommon() : base() 
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
       
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>();

            // This group encodes as 33: each of the three partial energies assigns 32, then the
            // demand maximum adds 1. The maximum must stay after the energies in this list,
            // because a later assignment of 32 would erase the added 1.
            IResetService resetBis = new CResetService();
            resetBis.ResetParameters.Add(typeof(IEaPPartialInst).FullName.ToString());
            resetBis.ResetParameters.Add(typeof(IEaNPartialInst).FullName.ToString());
            resetBis.ResetParameters.Add(typeof(IErPPartialInst).FullName.ToString());
            resetBis.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            
            (m_serviceValue as CResetServices).AvailableValues.Add(resetBis);

            // Sets no register value and only raises the flag, so when selected alone it writes 0
            // to 40512 before the integration-period sequence.
            IResetService reset2 = new CResetService();
            reset2.ResetParameters.Add(typeof(IPPositiveHistory).FullName.ToString());            
            (m_serviceValue as CResetServices).AvailableValues.Add(reset2);

         }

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
        /// Returns a non-null one-word array in every case.
        /// </summary>
        protected override ushort[] GetCombinationRegisterValue(CResetServices writeValue)
        {
            ushort[] combination = new ushort[1];
            m_IsReset_Power_History = false;
            foreach (IResetService resetService in writeValue.SelectedValues)
            {
                foreach (string resetparamTypestr in resetService.ResetParameters)
                {
                    System.Type deviceServiceType = DirisValueReset.CreateDeviceServiceType(resetparamTypestr);
                    GetCombinations(combination, deviceServiceType);
                }
            }
            return combination;
        }

        /// <summary>
        /// Unlike the bitmask encoders, this assigns or adds instead of ORing, so the result
        /// depends on the order of the names. For resetBis the steps give 32, 32, 32, then 33.
        /// </summary>
        void GetCombinations(ushort[] regs, System.Type t)
        {
            if (t == typeof(IEaPPartialInst) || t == typeof(IEaNPartialInst) || t == typeof(IErPPartialInst)) regs[0] = Convert.ToUInt16(32);
            if (t == typeof(IPAvgMaxPositivInst)) regs[0] = (ushort)(regs[0] + 1);
            if (t == typeof(IPPositiveHistory)) m_IsReset_Power_History = true;

        }

        /// <summary>
        /// Returns a result with code -2 when the value is not a reset selection, or when the first
        /// write fails or returns null. After a successful write, the OK result is kept only if the
        /// history sequence doesn't run or its read returns null; otherwise the result comes from
        /// the sequence writes.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            //2.déclencher l'exécution de la commande           
            ICmdResult ret_code = null;

            //1.Preparer la valeur a écrire
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg cfg = service as ServiceModBusCfg;

            if (value is CResetServices)
            {
                ushort[] regs = this.GetCombinationRegisterValue(value as CResetServices);

                if(regs!=null)
                    ret_code = proto.Write(s_dev_name, cfg, (ushort)REGISTER_40512, regs);                

                if (ret_code != null && ret_code.Success)
                {
                    ret_code = new CmdResultOK(s_dev_name, service.ServiceName, value);

                    if (this.m_IsReset_Power_History)
                    {
                        //Lecture pas d'intégration 57355
                        ushort[] integrationPeriodBuffer = proto.ReadOperation(REGISTER_57355_INTEGRATION_PERIOD, 1);

                        // When the period cannot be read, nothing more is written and the OK
                        // result stands.
                        if (integrationPeriodBuffer != null)
                        {
                            // Picks a temporary period that differs from the current one: 300
                            // normally, or 60 if the device already uses 300. Example: current 900
                            // gives 300, then back to 900; current 300 gives 60, then back to 300.
                            ushort defaultIntegrationTime = 300;
                            ushort currentIntegrationPeriod = integrationPeriodBuffer[0];

                            if (currentIntegrationPeriod == 300)
                                defaultIntegrationTime = 60;

                            //ecriture d'une autre période d'intégration
                            integrationPeriodBuffer[0] = defaultIntegrationTime;                        
                            // Every write of this sequence runs, and the first failed one is
                            // returned; otherwise the outcome of the last write.
                            ICmdResult failure = null;
                            ret_code = proto.Write(s_dev_name, cfg, REGISTER_57355_INTEGRATION_PERIOD, integrationPeriodBuffer);
                            failure = FirstFailure(failure, ret_code);

                            ushort[] timeChange = new ushort[1];
                            timeChange[0] = 0x00A1;
                            // Command word 0x00A1 goes to 0xE200 after each period write, once for
                            // the temporary period and once for the restored one.
                            ret_code = proto.Write(s_dev_name, cfg, 0xE200, timeChange);
                            failure = FirstFailure(failure, ret_code);

                            //retour à la période d'origine
                            integrationPeriodBuffer[0] =currentIntegrationPeriod;
                            ret_code = proto.Write(s_dev_name, cfg, REGISTER_57355_INTEGRATION_PERIOD, integrationPeriodBuffer);
                            failure = FirstFailure(failure, ret_code);
                            ret_code = proto.Write(s_dev_name, cfg, 0xE200, timeChange);
                            // The last write's result is not passed to FirstFailure; it is
                            // returned only when no earlier write failed.
                            if (failure != null) ret_code = failure;
                        }
                    }
                }
                else
                {
                    ret_code = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
            }
            else
            {
                ret_code = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return ret_code;
        }
    }
}
