/*
 * Reads and writes the I35 load-curve configuration, which adds a one-word specific-settings
 * register to the B30 load-curve block. ReadServiceForced reads the specific-settings word, the
 * load-curve point table and the log size into a CSectionContentLoadCurvesI35. WriteServiceForced
 * unlocks, writes the settings word, rebuilds and writes the full point table, then saves. The two
 * private helpers convert the settings word to and from SpecificSettingsTI.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueLoadCurvesConfigurationI35 : DirisValueLoadCurvesConfigurationB30
    {
        #region Private   
        #endregion

        #region Settings   


        #region Xml settings      
        protected const String XML_ATTR_SPECIFIC_SETTINGS_ADDRESS = "SpecificSettingsAddress";


        #endregion


        #region Class attributes               
        /// <summary>
        /// Register of the specific-settings word; 0 when the SpecificSettingsAddress attribute is
        /// missing or is not a valid ushort.
        /// </summary>
        protected ushort m_SpecificSettingsAddress;
        #endregion

        #endregion


        #region Constructors       

        public DirisValueLoadCurvesConfigurationI35(XElement xml_node_param)
            : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                var attr = xml_node_param.Attribute(XML_ATTR_SPECIFIC_SETTINGS_ADDRESS);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SpecificSettingsAddress))
                    {
                    }
                }
                else
                {
                }

            }
            else
            {
            }

            // Set after the base constructor, so the service object is always the I35 type that
            // the read path casts to.
            m_serviceValue = new CSectionContentLoadCurvesI35();


        }
       

        #endregion       

       

        #region Protocol

        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult res = null;

            ushort[] data = null;

            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentLoadCurvesI35 val = m_serviceValue as CSectionContentLoadCurvesI35;

            // Only this first read decides failure: if it returns null, the method answers
            // DATA_CANNOT_BE_READ and nothing is changed.
            data = proto.ReadOperation(m_SpecificSettingsAddress, 1);
            if (data != null)
            {
                val.SpecificSettings = GetSpecificSettingsFromWord(data[0]);

                // A failed point-table or log-size read is skipped without notice, leaving those
                // fields as they were while the result is still OK.
                data = proto.ReadOperation(m_Address, m_Length);
                if (data != null)
                {
                    AssignLoadCurvePoints(data);


                }

                data = proto.ReadOperation(m_AddressLogSize, m_LengthLogSize);
                if(data!=null)
                {
                    // The log size spans two words combined by TwoWordsModBusValue, and the double
                    // is truncated to int.
                    val.LogSize = (int)(new TwoWordsModBusValue(data[0], data[1]).DoubleValue);
                }

                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)DataHandlingError.DATA_CANNOT_BE_READ,
                    String.Format("Unable to read the data"));
            }



            return res;
        }


        /// <summary>
        /// Word 0 gives NONE and word 1 gives TI_TP_COEF; any other word also gives NONE.
        /// </summary>
        private SpecificSettingsTI GetSpecificSettingsFromWord(ushort value)
        {
            SpecificSettingsTI val = SpecificSettingsTI.NONE;

            switch (value)
            {
                case 0:
                    {
                        val = SpecificSettingsTI.NONE;
                        break;
                    }
                case 1:
                    {
                        val = SpecificSettingsTI.TI_TP_COEF;
                        break;
                    }



            }

            return val;
        }

        /// <summary>
        /// Each step runs only after the previous one succeeded. A failing unlock, settings write
        /// or table write returns that step's result unchanged, and a value of another type gives
        /// CONCRETE_DATA_TYPE_ERROR.
        /// </summary>
        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ushort[] data;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;
            CSectionContentLoadCurvesI35 val = value as CSectionContentLoadCurvesI35;

            if (val != null)
            {

                res = UnlockRegister(s_dev_name, service, value, protocol);

                if (res != null && res.Success)
                {
                    data = new ushort[1] { SetSpecificSettingsFromWord(val.SpecificSettings)}; 
                    res = prot.Write(s_dev_name, serv, m_SpecificSettingsAddress, data);
                    if (res != null && res.Success)
                    {

                        // The table holds m_MaxPoint (load, parameter) pairs, two
                        // words each.
                        data = new ushort[m_MaxPoint*2];

                        // dataIterator is the next free word in data, and countParam is the number
                        // of pairs placed so far.
                        int dataIterator = 0, countParam=0;
                        IDictionary<int, List<ushort>> dic = new Dictionary<int, List<ushort>>();
                        // Each used load contributes its enabled parameters in a fixed order:
                        // KWPositive, KWNegative, KvarPositive, KvarNegative, KVA. Loads with none
                        // enabled are left out, and two used loads with the same LoadNumber make
                        // Dictionary.Add throw.
                        foreach (var enableParams in   val.LoadCurves)
                        {                             
                            if(enableParams.IsLoadUsed)
                            {
                                List<UInt16> loadCurveParamList = new List<ushort>();
                                if (enableParams.IsKWPositive)
                                    loadCurveParamList.Add((ushort)LoadCurveParams.KWPositive);
                                if (enableParams.IsKWNegative )
                                    loadCurveParamList.Add((ushort)LoadCurveParams.KWNegative);
                                if (enableParams.IsKVarPositive )
                                    loadCurveParamList.Add((ushort)LoadCurveParams.KvarPositive);
                                if (enableParams.IsKVarNegative)
                                    loadCurveParamList.Add((ushort)LoadCurveParams.KvarNegative);
                                if (enableParams.IsKVA )
                                    loadCurveParamList.Add((ushort)LoadCurveParams.KVA);

                                if(loadCurveParamList.Count>0)
                                dic.Add(enableParams.LoadNumber, loadCurveParamList);                                
                            }
                        }

                        //assigning to the jBus packet to be send to the device
                        foreach (var keyPair in dic)
                        {
                            // Pairs are written until m_MaxPoint is reached, and extra parameters
                            // are dropped. Load numbers are stored minus one, so with m_MaxPoint 3
                            // and load 2 enabling KWPositive and KVA, data becomes [1, KWPositive,
                            // 1, KVA] followed by one NULL pair.
                            if (countParam < m_MaxPoint)
                            {
                                foreach (var paramType in keyPair.Value)
                                {
                                    if (countParam >= m_MaxPoint)
                                        break;
                                    data[dataIterator] = (ushort) (keyPair.Key-1);
                                    data[dataIterator + 1] = paramType;
                                    dataIterator += 2;
                                    countParam++;
                                }
                            }
                        }

                        //Set the rest as NULL
                        if(countParam< m_MaxPoint)
                        {
                            // Fills every slot from the first unused pair to the end with the NULL
                            // load and NULL parameter, so the whole table is rewritten each time.
                            for(int i = (countParam * 2); i < (m_MaxPoint*2); i = i +2)
                            {
                                data[i] = (ushort)LoadCurveCommon.NULL;
                                data[i+1] = (ushort)LoadCurveParams.NULL;
                                countParam++;
                            }
                        }
                        

                        // The table always goes out as m_MaxPoint*2 words to m_Address, and the
                        // save runs only if that write succeeded.
                        res = prot.Write(s_dev_name, serv, m_Address, data);
                        if (res != null && res.Success)
                            res = SaveRegister(s_dev_name, serv, value, protocol);
                    }
                }
            }
            else
                res = new CmdResult(s_dev_name, serv.ServiceName, (int)CmdResultGenericError.CONCRETE_DATA_TYPE_ERROR);



            return res;
        }

        /// <summary>
        /// Inverse of GetSpecificSettingsFromWord: NONE gives 0, TI_TP_COEF gives 1, and any other
        /// enum value also gives 0.
        /// </summary>
        private ushort SetSpecificSettingsFromWord(SpecificSettingsTI value)
        {
            ushort val = 0;
            switch (value)
            {
                case SpecificSettingsTI.NONE:
                    {
                        val = 0;
                        break;
                    }
                case SpecificSettingsTI.TI_TP_COEF:
                    {
                        val = 1;
                        break;
                    }

            }

            return val;
        }


        #endregion

    }



}
