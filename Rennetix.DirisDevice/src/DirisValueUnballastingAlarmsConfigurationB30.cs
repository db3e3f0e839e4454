/*
 * Reads and writes the per-load unballasting alarm settings of a device over Modbus. Each load has
 * its own block of registers, and each block starts 8 registers after the previous one, beginning
 * at m_Address. A read turns five words from each block into a CUnballastingAlarmB30 entry. A
 * write encodes each entry back into five words and, for each load, runs unlock, then write, then
 * save. The XML attribute NumberOfLoads sets how many blocks both paths handle.
 */
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueUnballastingAlarmsConfigurationB30 : DirisValueAlarmsConfigurationB30
    {
        //Xml attributes
        protected const string XML_ATTR_NUMBEROFLOADS = "NumberOfLoads";

        //Variables
        protected UInt16 m_NumberOfLoads;

        public DirisValueUnballastingAlarmsConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Replaces the containers set up by the base constructor with ones shaped for alarms,
            // so ReadServiceForced can cast m_serviceValue to CSectionContentAlarmsB30.
            m_protoValue = new ProtocolModBus.ModBusValueList();
            m_serviceValue = new Services.CSectionContentAlarmsB30();

            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_NUMBEROFLOADS);
                if (attr != null)
                {
                    // UInt16.TryParse sets the field to 0 when it fails, so a value that is not a
                    // number, or is negative or above 65535, means no loads are handled.
                    UInt16.TryParse(attr.Value, out m_NumberOfLoads);
                }
            }
        }


        /// <summary>
        /// Deliberately empty, because the service value is built only inside ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Decoding uses register indexes 0 to 4, so m_Length must cover at least five words: [0]
        /// is the status (1 gives YES, anything else NO), [1] the output code, [2] the power type
        /// code, and [3] and [4] the threshold as two words.
        /// </summary>
        public override Services.ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            Services.ICmdResult res;
            ushort[] regs;
            ProtocolModBus.ProtocolModBus jbus_device = Protocol as ProtocolModBus.ProtocolModBus;
            Services.CSectionContentAlarmsB30 cont_alarms = m_serviceValue as Services.CSectionContentAlarmsB30;
            bool anyErr = false;
            // A new list on each call stops entries from an earlier read from showing up again.
            cont_alarms.Alarms = new List<Services.CAlarmB30>();
            ushort nAddress = m_Address;
            for (int i = 0; i < m_NumberOfLoads; i++)
            {
                regs = jbus_device.ReadOperation(nAddress, m_Length);
                if (regs != null)
                {
                    Services.CUnballastingAlarmB30 alarm = new Services.CUnballastingAlarmB30
                    {
                        LoadNumber = i + 1,
                        Status = ((regs[0] == 1) ? Services.YesNoStatus.YES : Services.YesNoStatus.NO),
                        OutputReport = GetOutputForAlarm(regs[1]),
                        PowerType = GetPredictivePowerType(regs[2]),
                        ActivationThreshold = new ProtocolModBus.TwoWordsModBusValue(regs[3], regs[4]).IntValue,
                        AvailableOutputList = GetAvailableOutputForReport(Cfg, jbus_device),
                        NoOfDeviceOutput = m_NoOfDeviceOutput,
                    };
                    cont_alarms.Alarms.Add(alarm);
                }
                else
                {
                    // Stops at the first failed read. Loads decoded before it stay in the
                    // container, but the caller gets READ_FAIL.
                    anyErr = true;
                    break;
                }
                // The stride does not depend on m_Length. With m_Address 1000 and three loads, the
                // blocks are read at 1000, 1008 and 1016.
                nAddress += 8;
            }
            if (!anyErr)
            {
                res = new Rennetix.Protocol.CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                res = new Rennetix.Protocol.CmdResult(s_dev_name, Cfg.ServiceName, Services.Return.READ_FAIL, string.Format("Unable to read the data")) { };
            }
            return res;
        }

        /// <summary>
        /// Turns a raw output code into an enum: 0 to 7 give OUTPUT1 to OUTPUT8, so 0x0003 gives
        /// OUTPUT4. 0xFF and any value not listed give INTERNAL_OVERLOAD.
        /// </summary>
        private Services.Outputs GetOutputForAlarm(ushort value)
        {
            Services.Outputs ret = Services.Outputs.INTERNAL_OVERLOAD;
            switch (value)
            {
                case (0x0000):
                    ret = Services.Outputs.OUTPUT1;
                    break;
                case (0x0001):
                    ret = Services.Outputs.OUTPUT2;
                    break;
                case (0x0002):
                    ret = Services.Outputs.OUTPUT3;
                    break;
                case (0x0003):
                    ret = Services.Outputs.OUTPUT4;
                    break;
                case (0x0004):
                    ret = Services.Outputs.OUTPUT5;
                    break;
                case (0x0005):
                    ret = Services.Outputs.OUTPUT6;
                    break;
                case (0x0006):
                    ret = Services.Outputs.OUTPUT7;
                    break;
                case (0x0007):
                    ret = Services.Outputs.OUTPUT8;
                    break;
                case (0x00FF):
                    ret = Services.Outputs.INTERNAL_OVERLOAD;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Codes 0 to 4 give AP, REACTIVE, RC, AC and RM in that order. Any other code falls back
        /// to AP.
        /// </summary>
        private Services.B30EnergyLED GetPredictivePowerType(ushort value)
        {
            Services.B30EnergyLED ret = Services.B30EnergyLED.AP;
            switch(value)
            {
                case (0x0000):
                    ret = Services.B30EnergyLED.AP;
                    break;
                case (0x0001):
                    ret = Services.B30EnergyLED.REACTIVE;
                    break;
                case (0x0002):
                    ret = Services.B30EnergyLED.RC;
                    break;
                case (0x0003):
                    ret = Services.B30EnergyLED.AC;
                    break;
                case (0x0004):
                    ret = Services.B30EnergyLED.RM;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Each entry in Alarms is cast to CUnballastingAlarmB30 by the foreach, so the list must
        /// hold only that type. A failed unlock skips that load's write and save, but the loop
        /// still tries the loads after it.
        /// </summary>
        public override Services.ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, Services.CValue value, Protocol.Protocol protocol)
        {
            Services.ICmdResult res = null;
            ushort[] write_vals;
            ProtocolModBus.ProtocolModBus jbus_device = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg jbus_serv = service as ProtocolModBus.ServiceModBusCfg;
            Services.CSectionContentAlarmsB30 cont_alarms = value as Services.CSectionContentAlarmsB30;

            if (cont_alarms != null)
            {
                // The five-word buffer is reused across loads. Every slot is overwritten before
                // each write, so no value carries over from one load to the next.
                write_vals = new ushort[5];
                int i = 0;
                bool failed = false;
                Services.ICmdResult firstFailure = null;
                // The first failing load's outcome is returned, otherwise the last load's. If the
                // list is empty, nothing is written and OK is returned.
                foreach (Services.CUnballastingAlarmB30 alarm in cont_alarms.Alarms)
                {
                    // The unlock is repeated for every load, because the save that follows each
                    // load's write comes before the next load is handled.
                    res = UnlockRegister(s_dev_name, service, value, protocol);
                    if (res != null && res.Success)
                    {
                        write_vals[0] = (ushort)((alarm.Status == Services.YesNoStatus.YES) ? 1 : 0);
                        write_vals[1] = SetOutputForAlarm(alarm.OutputReport);
                        write_vals[2] = SetPredictivePowerType(alarm.PowerType);
                        // The two words are written in the order they are read back in
                        // ReadServiceForced (regs[3], regs[4]), so a value that is written and
                        // then read comes back the same.
                        ushort[] regs = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(alarm.ActivationThreshold);
                        write_vals[3] = regs[0];
                        write_vals[4] = regs[1];
                        // Uses the same 8-register stride as the read path. For the third alarm (i
                        // = 2) with m_Address 1000, the write goes to 1016.
                        res = jbus_device.Write(s_dev_name, jbus_serv, (ushort)(m_Address + i * 8), write_vals);
                        if (res != null && res.Success)
                            res = SaveRegister(s_dev_name, service, value, protocol);
                    }
                    // Keeps only the first failure. Results from later loads overwrite res but do
                    // not replace firstFailure.
                    if (!failed && (res == null || !res.Success))
                    {
                        failed = true;
                        firstFailure = res;
                    }
                    i++;
                    // Entries in the list beyond m_NumberOfLoads are ignored.
                    if (i == m_NumberOfLoads)
                        break;
                }
                if (failed)
                    res = firstFailure;
                else if (i == 0)
                    res = new Rennetix.Protocol.CmdResultOK(s_dev_name, jbus_serv.ServiceName, value);
            }
            else
            {
                // Returns this when the value is not an alarm container, and the device is never
                // contacted.
                res = new Rennetix.Protocol.CmdResult(s_dev_name, jbus_serv.ServiceName, Services.Return.WRITE_FAIL);
            }

            return res;
        }

        /// <summary>
        /// The reverse of GetOutputForAlarm. Any value not listed becomes 0xFF, the same code as
        /// INTERNAL_OVERLOAD.
        /// </summary>
        private ushort SetOutputForAlarm(Services.Outputs output)
        {
            ushort ret = 0xFF;
            switch (output)
            {
                case (Services.Outputs.OUTPUT1):
                    ret = 0x0000;
                    break;
                case (Services.Outputs.OUTPUT2):
                    ret = 0x0001;
                    break;
                case (Services.Outputs.OUTPUT3):
                    ret = 0x0002;
                    break;
                case (Services.Outputs.OUTPUT4):
                    ret = 0x0003;
                    break;
                case (Services.Outputs.OUTPUT5):
                    ret = 0x0004;
                    break;
                case (Services.Outputs.OUTPUT6):
                    ret = 0x0005;
                    break;
                case (Services.Outputs.OUTPUT7):
                    ret = 0x0006;
                    break;
                case (Services.Outputs.OUTPUT8):
                    ret = 0x0007;
                    break;
                case (Services.Outputs.INTERNAL_OVERLOAD):
                    ret = 0x00FF;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// The reverse of GetPredictivePowerType. Any value not listed becomes 0, the same code as
        /// AP.
        /// </summary>
        private ushort SetPredictivePowerType(Services.B30EnergyLED energy)
        {
            ushort ret = 0;
            switch (energy)
            {
                case (Services.B30EnergyLED.AP):
                    ret = 0x0000;
                    break;
                case (Services.B30EnergyLED.REACTIVE):
                    ret = 0x0001;
                    break;
                case (Services.B30EnergyLED.RC):
                    ret = 0x0002;
                    break;
                case (Services.B30EnergyLED.AC):
                    ret = 0x0003;
                    break;
                case (Services.B30EnergyLED.RM):
                    ret = 0x0004;
                    break;
            }
            return ret;
        }
    }
}
