/*
 * Translates the network configuration of an ATyS device between a block of ModBus registers and a
 * CSectionContentNetworkATySM section. ReadServiceForced reads the register block at m_Address and
 * turns each register into a section property through small code-to-enum helpers.
 * WriteServiceForced runs the reverse helpers to build a 17-register array, writes it at the same
 * address, and then calls SaveRegister. Each decode helper and its encode helper must stay in
 * step, so that a value that is read and then written back keeps the same code. A write can be
 * preceded by an unlock step, which m_IsUnlockRequired selects.
 */
using System;
using System.Xml.Linq;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationATySpM : DirisValueNetworkConfigurationATySp
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueNetworkConfigurationATySpM(XElement xml_node_param) : base(xml_node_param)
        {
            // Replaces the base class's protocol value list and service section with a ModBus list
            // and an ATyS network section. The read and write methods below cast m_serviceValue
            // back to that section type.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkATySM();          
        }

        /// <summary>
        /// Update ModBus values with service values
        /// </summary>
        /// <param name="cacheParam"></param>
        /// <returns></returns>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Read service
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;

            // The device protocol must be ModBus. The as-cast yields null for any other protocol,
            // and the next line calls ReadOperation on the result.
            var modBus = Protocol as ProtocolModBus.ProtocolModBus;
            var cSect = m_serviceValue as CSectionContentNetworkATySM;
            // Reads m_Length registers starting at m_Address, and null means the read failed. The
            // indices used below go up to 16, so the block must hold at least 17 registers.
            ushort[] regVal = modBus.ReadOperation(m_Address, m_Length,null);
            if (regVal != null)
            {
                // The current-transformer ratio is not taken from the registers. Every successful
                // read sets it to a 1 A secondary and a primary of 1.
                cSect.CTRatioSecondary = CTSecondary.OneAmpere;
                cSect.CTRatioPrimary = 1;
                cSect.NetworkType = GetNetworkType(regVal[0]);
                cSect.NeutralDetection = this.GetSwitchNeutral(regVal[1]);
                cSect.PhaseRotation = this.GetSwitchPhaseRotation(regVal[2]);
                // Nominal voltage is copied as the raw register number with no scaling. The write
                // side casts it back to ushort.
                cSect.NominalVolatge = regVal[3];
                cSect.NominalFrequency = this.GetSwitchFNom(regVal[4]);
                cSect.SourceApplication = this.GetSwitchSourceApplication(regVal[5]);
               
                // Register 6 is not read. Register 7 holds the genset relay state, where 1 means
                // On and any other code means Off.
                cSect.GensetState = GetGenSetRelayStatus(regVal[7]);
                cSect.SourcePriority = this.GetSwitchPriority(regVal[8]); 
                cSect.TestOnLoadPriority = this.GetSwitchTestOnLoadPriority(regVal[9]);
                cSect.ExternalOnLoadPriority = this.GetSwitchExternalOnLoadPriority(regVal[10]);
                cSect.ManualRetransfer = this.GetSwitchManualRetransfer(regVal[11]);


                // Registers 12 to 15 are yes/no flags decoded by GetStatus, where 0 means Yes and
                // 1 means No. For example, a value of 1 at index 13 gives LoadShedding = No.
                cSect.ReturnToZero = GetStatus(regVal[12]);
                cSect.LoadShedding = GetStatus(regVal[13]);
                cSect.SecondTrip = GetStatus(regVal[14]);
                cSect.AutoForced = GetStatus(regVal[15]);
                cSect.LCDControllerBacklight = GetSwitchBacklight(regVal[16]);
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // A failed read leaves the section's earlier values untouched and reports code -4.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
            }

            return result;
        }

        /// <summary>
        /// Write service
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ushort[] regVal;

            var i = protocol as ProtocolModBus.ProtocolModBus;
            var modBusService = service as ServiceModBusCfg;

            // A value of any other section type gives null here and leads to the -2 result at the
            // end, without any access to the device.
            CSectionContentNetworkATySM csect = value as CSectionContentNetworkATySM;

            if (csect != null)
            {
                // When unlocking is required, the unlock result becomes res and decides whether
                // the write goes ahead.
                if (m_IsUnlockRequired == 1)
                {
                    res = UnlockRegister(s_dev_name, modBusService, csect, protocol);
                }

                // The write runs only when no unlock is configured or the unlock succeeded. If
                // m_IsUnlockRequired is neither 0 nor 1, res stays null, nothing is written and
                // the method returns -2.
                if ((m_IsUnlockRequired == 0) || (res != null && res.Success))
                {
                    // The array is sized 17 to match the read layout. Index 6 is never assigned,
                    // so it is sent as 0, because a new ushort array starts zeroed.
                    regVal = new ushort[17];

                    regVal[0] = this.GetNetworkTypeValue(csect.NetworkType);
                    regVal[1] = this.GetSwitchNeutralValue(csect.NeutralDetection);
                    regVal[2] = this.GetSwitchPhaseRotationValue(csect.PhaseRotation);
                    regVal[3] = (ushort)csect.NominalVolatge;
                    regVal[4] = this.GetNominalFrequencyValue(csect.NominalFrequency);
                    regVal[5] = this.GetSwitchSourceApplicationValue(csect.SourceApplication);
                    
                    regVal[7] = SetGenSetRelayStatus(csect.GensetState);
                    regVal[8] = this.GetSwitchPriorityValue(csect.SourcePriority);
                    regVal[9] = this.GetSwitchTestOnLoadPriorityValue(csect.TestOnLoadPriority);
                    regVal[10] = this.GetSwitchExternalOnLoadPriorityValue(csect.ExternalOnLoadPriority);
                    regVal[11] = this.GetManualRetransferValue(csect.ManualRetransfer);
                    regVal[12] = SetStatus(csect.ReturnToZero);
                    regVal[13] = SetStatus(csect.LoadShedding);
                    regVal[14] = SetStatus(csect.SecondTrip);
                    regVal[15] = SetStatus(csect.AutoForced);
                    regVal[16] = this.GetBacklightValue(csect.LCDControllerBacklight);
                    // All 17 registers go out in one write that starts at m_Address, the same
                    // address the read uses.
                    res = i.Write(s_dev_name, modBusService, m_Address, regVal);
                }
                


                // SaveRegister runs only after a successful device write, and its result becomes
                // the method's result. A failed unlock or a failed write is reported as -2, and
                // the lower-level result is dropped.
                if (res != null && res.Success)
                {
                    res = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    res = new CmdResult(s_dev_name, service.ServiceName, -2);
                }

            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return res;
        }

        /// <summary>
        /// to get the network type
        /// </summary>
        /// <param name="regVal"></param>
        /// <returns></returns>
        protected override NetworkType GetNetworkType(ushort regVal)
        {
            // Maps a register code to a network type, and unknown codes fall back to
            // Autodetection. Because GetNetworkTypeValue encodes Autodetection as 1, an unknown
            // code such as 7 that is read and then written back becomes 1.
            switch (regVal)
            {
                case 0:
                    return NetworkType.T3FourWires;
                case 1:
                    return NetworkType.Autodetection;
                case 2:
                    return NetworkType.T3ThreeWires;
                case 3:
                    return NetworkType.T3UnBalanced;
                case 4:
                    return NetworkType.Monophase;
                default:
                    return NetworkType.Autodetection;
            }
        }

        /// <summary>
        /// to get the switch neutral
        /// </summary>
        /// <param name="regVal"></param>
        /// <returns></returns>
        protected override SwitchNeutral GetSwitchNeutral(ushort regVal)
        {
            // Codes 0, 1 and 2 give standard, nonStandard and outOfMeasure. Any other code reads
            // as standard and is later written back as 0.
            switch (regVal)
            {
                case 0:
                    return SwitchNeutral.standard;
                case 1:
                    return SwitchNeutral.nonStandard;
                case 2:
                    return SwitchNeutral.outOfMeasure;
                default:
                    return SwitchNeutral.standard;
            }
        }

        /// <summary>
        /// to get the switch backlight
        /// </summary>
        /// <param name="regVal"></param>
        /// <returns></returns>
        protected override SwitchBacklight GetSwitchBacklight(ushort regVal)
        {
            // Codes 0, 1 and 2 select backlight off, red or green. Any other code reads as off.
            switch (regVal)
            {
                case 0:
                    return SwitchBacklight.ExtinctionBacklight;
                case 1:
                    return SwitchBacklight.FluoRed;
                case 2:
                    return SwitchBacklight.FluoGreen;
                default:
                    return SwitchBacklight.ExtinctionBacklight;
            }
        }

        /// <summary>
        /// to get the network type value
        /// </summary>
        /// <param name="nwtype"></param>
        /// <returns></returns>
        protected override ushort GetNetworkTypeValue(NetworkType nwtype)
        {
            // Inverse of GetNetworkType for the five known types. An unlisted enum value is
            // written as 0, which is T3FourWires.
            switch (nwtype)
            {
                case NetworkType.T3FourWires:
                    return 0;
                case NetworkType.Autodetection:
                    return 1;
                case NetworkType.T3ThreeWires:
                    return 2;
                case NetworkType.T3UnBalanced:
                    return 3;
                case NetworkType.Monophase:
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// to get the neutral detection value
        /// </summary>
        /// <param name="neutral"></param>
        /// <returns></returns>
        protected override ushort GetSwitchNeutralValue(SwitchNeutral neutral)
        {
            // Inverse of GetSwitchNeutral. An unlisted value is written as 0, which is standard.
            switch (neutral)
            {
                case SwitchNeutral.standard:
                    return 0;
                case SwitchNeutral.nonStandard:
                    return 1;
                case SwitchNeutral.outOfMeasure:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// to get the backlight value
        /// </summary>
        /// <param name="backlight"></param>
        /// <returns></returns>
        protected override ushort GetBacklightValue(SwitchBacklight backlight)
        {
            // Inverse of GetSwitchBacklight. An unlisted value is written as 0, which turns the
            // backlight off.
            switch (backlight)
            {
                case SwitchBacklight.ExtinctionBacklight:
                    return 0;
                case SwitchBacklight.FluoRed:
                    return 1;
                case SwitchBacklight.FluoGreen:
                    return 2;
                default:
                    return 0;
            }
        }

       

        /// <summary>
        /// to get the fnom value
        /// </summary>
        /// <param name="fnom"></param>
        /// <returns></returns>
        protected override ushort GetNominalFrequencyValue(SwitchFNom fnom)
        {
            // Encodes 50 Hz as 0 and 60 Hz as 1. Any other value is written as 0, that is 50 Hz.
            switch (fnom)
            {
                case SwitchFNom.F50_Hz:
                    return 0;
                case SwitchFNom.F60_Hz:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Decodes a yes/no register in which 0 means Yes and 1 means No. Any other code is treated
        /// as Yes.
        /// </summary>
        private YesNoStatus GetStatus(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return YesNoStatus.Yes;
                case 1:
                    return YesNoStatus.No;
                default:
                    return YesNoStatus.Yes;
            }
        }

        /// <summary>
        /// Inverse of GetStatus: Yes is 0 and No is 1. An unlisted value is written as 0.
        /// </summary>
        private ushort SetStatus(YesNoStatus yesNoStatus)
        {
            switch (yesNoStatus)
            {
                case YesNoStatus.Yes:
                    return 0;
                case YesNoStatus.No:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Encodes the genset relay state as 1 for On and 0 for Off or any other value.
        /// </summary>
        private ushort SetGenSetRelayStatus(RelayState relayState)
        {
            switch (relayState)
            {
                case RelayState.Off:
                    return 0;
                case RelayState.On:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Decodes the genset relay register, where only 1 means On and any other code reads as
        /// Off.
        /// </summary>
        private RelayState GetGenSetRelayStatus(ushort regVal)
        {
            switch (regVal)
            {
                case 0:
                    return RelayState.Off;
                case 1:
                    return RelayState.On;
                default:
                    return RelayState.Off;
            }
        }

    }
}
