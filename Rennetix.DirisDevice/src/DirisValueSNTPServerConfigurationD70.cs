/*
 * Maps the D70 SNTP server section to and from Modbus words by overriding the G50 base's field
 * steps. Word 0 holds activation, 1–25 the server name, 26–27 an IPv4 address, 28 the port, 29 the
 * slave time update flag and 30–31 a two-word gateway cycle time. The read side decodes every one
 * of these. The write side fills them all except words 26 and 27.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSNTPServerConfigurationD70 : DirisValueSNTPServerConfigurationG50
    {
        #region Constructor
        /// <summary>
        /// Installs the D70 section type so that the casts in both overrides find SNTPServerName.
        /// </summary>
        public DirisValueSNTPServerConfigurationD70(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentSNTPServerD70();
        }
        #endregion Constructor

        #region Protected Methods
        protected override void AssignDerivedFields(ushort[] regs, CSectionContentSNTPServerG50 sectioncontent)
        {
            sectioncontent.Activation = GetEnableOrDisbaleValue( regs[0]);
            ushort[] dataRegs = new ushort[25];
            Array.Copy(regs, 1, dataRegs, 0, 25);
            (sectioncontent as CSectionContentSNTPServerD70).SNTPServerName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(dataRegs);
            sectioncontent.SNTPServerIPAddress = (regs[26]>>8) + "." + ((byte)regs[26]) + "." + (regs[27]>>8) + "." + ((byte)regs[27]);
            sectioncontent.SNTPServerPort = regs[28];
            sectioncontent.SlaveTimeUpdate =  GetEnableOrDisbaleValue(regs[29]);
            // The two words are combined by TwoWordsModBusValue, and the int cast truncates any
            // fraction of DoubleValue.
            TwoWordsModBusValue twoWordsValue = new TwoWordsModBusValue(regs[30], regs[31]);
            sectioncontent.GatewayCyclicTime =(int)twoWordsValue.DoubleValue;
        }

        protected override void AssignDerivedFieldsRegs(CSectionContentSNTPServerG50 value, ref ushort[] writeValuesRegs)
        {
            ushort[] dataRegs = null;
            writeValuesRegs[0] = GetSuitableEnableOrDisbaleValueforEnum( value.Activation);
            dataRegs = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString((value as CSectionContentSNTPServerD70).SNTPServerName, 25);
            Array.Copy(dataRegs, 0, writeValuesRegs, 1, 25);
            writeValuesRegs[28] = (ushort)value.SNTPServerPort;

            writeValuesRegs[29] = GetSuitableEnableOrDisbaleValueforEnum( value.SlaveTimeUpdate) ;
            // Splits the cycle time into the two words that the read side recombines at 30 and 31.
            dataRegs = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(value.GatewayCyclicTime);
            writeValuesRegs[30] = dataRegs[0];
            writeValuesRegs[31] = dataRegs[1];
        }
        #endregion Protected Methods
    }
}
