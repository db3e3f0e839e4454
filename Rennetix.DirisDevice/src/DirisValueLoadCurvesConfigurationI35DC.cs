/*
 * Reads and writes the load-curve settings of a Modbus device. These are a Standard/Specific word
 * at m_SpecificSettingsAddress, a block of m_MaxPoint two-word points at m_Address, and a two-word
 * log size. ReadServiceForced fills the shared CSectionContentLoadCurvesI35DC created by the
 * constructor and hands the point block to AssignLoadCurvePoints, which turns points into one
 * CLoadCurveDC per load. WriteServiceForced goes the other way: it unlocks, writes the settings
 * word, then packs the directions of the used loads into points and pads the rest. Load numbers
 * are one-based in the objects and zero-based on the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Load-curve settings: one Standard/Specific word, plus m_MaxPoint point pairs of (zero-based
    /// load, kW direction).
    /// </summary>
    public class DirisValueLoadCurvesConfigurationI35DC : DirisValueLoadCurvesConfigurationB30
    {
        protected const string XML_ATTR_SPECIFIC_SETTINGS_ADDRESS = "SpecificSettingsAddress";
        /// <summary>
        /// Stays 0 when the attribute is missing or is not a valid ushort, because TryParse writes
        /// 0 on failure.
        /// </summary>
        protected ushort m_SpecificSettingsAddress;

        public DirisValueLoadCurvesConfigurationI35DC(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute xatt = xml_node_param.Attribute(XML_ATTR_SPECIFIC_SETTINGS_ADDRESS);
                if (xatt != null)
                {
                    ushort.TryParse(xatt.Value, out m_SpecificSettingsAddress);
                }
            }
            // Replaces whatever value the base constructor set, so the casts to
            // CSectionContentLoadCurvesI35DC in the read and assign methods succeed.
            m_serviceValue = new CSectionContentLoadCurvesI35DC();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult ret;
            ushort[] regs;
            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;            
            CSectionContentLoadCurvesI35DC curves = (CSectionContentLoadCurvesI35DC)m_serviceValue;             
            // Only this first read decides the result. If it fails, the call returns READ_KO.
            // Failures of the two later reads still return OK and keep the earlier points and log
            // size.
            regs = protocolModBus.ReadOperation(m_SpecificSettingsAddress, 1, null);
            if (regs != null)
            {
                curves.SpecificSettings = GetSpecificSettingsFromWord(regs[0]);
                // The block must hold at least m_MaxPoint * 2 words, since AssignLoadCurvePoints
                // indexes that far.
                regs = protocolModBus.ReadOperation(m_Address, m_Length, null);
                if (regs != null)
                {
                    AssignLoadCurvePoints(regs);
                }
                regs = protocolModBus.ReadOperation(m_AddressLogSize, m_LengthLogSize, null);
                if (regs != null)
                {
                    // The log size combines two words into one number and truncates it to int.
                    curves.LogSize = (int)(new Rennetix.ProtocolModBus.TwoWordsModBusValue(regs[0], regs[1]).DoubleValue);
                }
                ret = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                ret = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdRetCode.READ_KO, string.Format("Unable to read the data"));
            }
            
            return ret;
        }
        
        /// <summary>
        /// 0 gives Standard and 1 gives Specific; any other word falls back to Standard.
        /// </summary>
        private SpecificSettingsTI GetSpecificSettingsFromWord(ushort value)
        {
            SpecificSettingsTI specificSettings = SpecificSettingsTI.Standard;
            switch (value)
            {
                case 0: specificSettings = SpecificSettingsTI.Standard;
                    break;
                case 1: specificSettings = SpecificSettingsTI.Specific;
                    break;
            }
            return specificSettings;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service,
                                         CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] regs;
            Rennetix.ProtocolModBus.ProtocolModBus protocolModBus = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            Rennetix.ProtocolModBus.ServiceModBusCfg serviceModbusCfg = service as Rennetix.ProtocolModBus.ServiceModBusCfg;
            CSectionContentLoadCurvesI35DC curves = value as CSectionContentLoadCurvesI35DC;

            if (curves != null)
            {
                // If unlocking fails, or writing the settings word fails, that result is returned
                // and the point block is not written.
                cmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success == true)
                {
                    regs = new ushort[1];
                    regs[0] = SetSpecificSettingsFromWord(curves.SpecificSettings);
                    cmdResult = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_SpecificSettingsAddress, regs);
                    if (cmdResult != null && cmdResult.Success == true)
                    {
                        // Fresh buffer with two words per point: the load word, then the direction
                        // word.
                        regs = new ushort[m_MaxPoint * 2];
                        IList<CLoadCurveDC> loadCurves = curves.LoadCurves;
                        int pointCounter = 0;
                        int i = 0;
                        IDictionary<int, List<ushort>> loadToLoadCurvePointsBDict = new Dictionary<int, List<ushort>>();
                        foreach (CLoadCurveDC loadCurve in loadCurves)
                        {
                            // Only used loads with at least one direction become entries. Positive
                            // gives direction 0 and negative gives 1, so a load with both
                            // directions takes two points.
                            if (loadCurve.IsLoadUsed == true)
                            {
                                List<ushort> loadCurvePoints = new List<ushort>();
                                if (loadCurve.IsKWPositive == true)
                                    loadCurvePoints.Add((ushort)0);
                                if (loadCurve.IsKWNegative == true) 
                                    loadCurvePoints.Add((ushort)1);
                                if (loadCurvePoints.Count > 0)
                                    loadToLoadCurvePointsBDict.Add(loadCurve.LoadNumber, loadCurvePoints);
                            }
                        }

                        foreach (KeyValuePair<int, List<ushort>> loadToLoadCurvePointsB in loadToLoadCurvePointsBDict)
                        {
                            // Points beyond m_MaxPoint are silently dropped. Example: with 4
                            // points and three loads that each want both directions, only loads 1
                            // and 2 are recorded.
                            if (pointCounter < m_MaxPoint)
                            {
                                foreach (ushort loadCurvePoints in loadToLoadCurvePointsB.Value)
                                {
                                    if (pointCounter >= m_MaxPoint)
                                        break;
                                    // Load numbers are written zero-based: load 3 is written as 2.
                                    regs[i] = (ushort)(loadToLoadCurvePointsB.Key - 1);             //Load Address
                                    regs[i + 1] = loadCurvePoints;       //KW
                                    i += 2;
                                    pointCounter++;
                                }
                            }
                        }

                        // Unused points are filled with the pair 255, 5. Example: with m_MaxPoint
                        // 4 and three points used, only words 6 and 7 are filled.
                        if (pointCounter < m_MaxPoint)
                        {
                            for (int j = pointCounter * 2; j < m_MaxPoint * 2; j += 2)
                            {
                                regs[j] = (ushort)255;             //Load Address
                                regs[j + 1] = (ushort)5;       //KW
                                pointCounter++;
                            }
                        }

                        cmdResult = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_Address, regs);
                    }
                }
            }
            else
            {
                // When the value is not a load-curve section, returns WRITE_OTHER_NOK without
                // device access.
                cmdResult = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, (int)eCmdRetCode.WRITE_OTHER_NOK);
            }
            return cmdResult;
        }

        /// <summary>
        /// Inverse of GetSpecificSettingsFromWord; any value other than Standard or Specific writes
        /// 0.
        /// </summary>
        private ushort SetSpecificSettingsFromWord(SpecificSettingsTI value)
        {
            ushort specificSettings = 0;
            switch (value)
            {
                case SpecificSettingsTI.Standard:
                    specificSettings = 0;
                    break;
                case SpecificSettingsTI.Specific:
                    specificSettings = 1;
                    break;
            }
            return specificSettings;
        }

        /// <summary>
        /// Rebuilds the load list from scratch on each read, with one entry per load from 1 to
        /// m_MaxNumberOfLoads, all flags false, each named "Load n".
        /// </summary>
        protected override void AssignLoadCurvePoints(ushort[] regs)
        {
            List<CLoadCurveDC> loadCurves = new List<CLoadCurveDC>();
            CSectionContentLoadCurvesI35DC curves = (CSectionContentLoadCurvesI35DC)m_serviceValue;
            curves.MaxPoints = m_MaxPoint;
            CLoadCurveDC loadCurve;
            for (int i = 1; i <= m_MaxNumberOfLoads; i++)
            {
                loadCurve = new CLoadCurveDC { LoadNumber = i, LoadName = string.Format("Load {0}", i.ToString()) };
                loadCurves.Add(loadCurve);
            }

            for (int i = 0; i < m_MaxPoint * 2; i += 2)
            {
                // Word i is the zero-based load, so 2 selects load 3. A word whose value plus one
                // matches no created load is skipped, such as the 255 padding when fewer than 256
                // loads exist.
                loadCurve = loadCurves.FirstOrDefault(p => p.LoadNumber == regs[i] + 1);
                if (loadCurve != null)
                {
                    loadCurve.IsLoadUsed = true;
                    // Flags are OR-ed, so a load listed in two points, one with 0 and one with 1,
                    // ends with both directions set. Any other direction word sets neither.
                    loadCurve.IsKWPositive = loadCurve.IsKWPositive || regs[i + 1] == 0;
                    loadCurve.IsKWNegative = loadCurve.IsKWNegative || regs[i + 1] == 1;
                    loadCurve.LoadNumber = loadCurve.LoadNumber;
                }
            }
            curves.LoadCurves = loadCurves;
        }
    }
}
