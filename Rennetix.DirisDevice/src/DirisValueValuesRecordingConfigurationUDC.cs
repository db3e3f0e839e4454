/*
 * Writes the values-recording configuration of a UDC device over Modbus. Each recorded value takes
 * three words: two words of its numeric service id and a load index. The page with LoadNumber 0
 * goes to a network block at m_AddressNetwork, and pages with a higher LoadNumber are packed
 * together into a block at m_Address. The write runs unlock, network block, load block, save, and
 * stops at the first failure.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary> Registers values for values recording configuration of UDC based on U30.
    /// </summary>
    public class DirisValueValuesRecordingConfigurationUDC : DirisValueValuesRecordingConfigurationU30
    {
        #region Ctor
        /// <summary>
        /// Reads the network block's address, length and point count, on top of what the base
        /// constructor parsed. A missing attribute keeps the field's current value; an unparsable
        /// one sets it to 0 through TryParse.
        /// </summary>
        public DirisValueValuesRecordingConfigurationUDC(XElement xml_node_param) : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_ADDRESSNETWORK);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_AddressNetwork))
                    {
                    }
                }
                else
                {
                }
                attr = xml_node_param.Attribute(XML_ATTR_LENGTHNETWORK);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_LengthNetwork))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_MAXPOINTNETWORK);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_MaxPointNetwork))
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
        }
        #endregion

        /// <summary>
        /// A value that is not a recording section returns code -2. Otherwise the method returns
        /// the result of the first step that failed, or the save result.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, Rennetix.Protocol.ServiceCfg service, Rennetix.Services.CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] data;
            ushort[] arr_val;

            ProtocolModBus.ProtocolModBus m_protocol = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg s_cfg = service as ServiceModBusCfg;
            Rennetix.Services.CSectionContentValuesRecording serviceValue = value as Rennetix.Services.CSectionContentValuesRecording;

            if (serviceValue != null)
            {
                IList<CValueRecording> currentPageRecordings;
                int nbWordPerLine;
                // Function 06 Preset_Single cannot be used for block where several registers are writed
                // So data are grouped and send with Function 16 Preset_Multiple
                result = UnlockRegister(s_dev_name, service, value, protocol);
                if (result != null && result.Success)
                {
                    nbWordPerLine = 3;

                    // Write the network values

                    data = new ushort[m_LengthNetwork];
                    // Every word starts as 0xFFFF, so slots with no value are written as 0xFFFF
                    // and replace whatever the device held there.
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = 0xFFFF;
                    }

                    currentPageRecordings = serviceValue.ValueRecordings;

                    int networkIndex = 0;

                    // Only the first page with LoadNumber 0 is used. Without such a page,
                    // networkedPage is null and the loop below throws.
                    CValueRecording networkedPage = currentPageRecordings.Where(x => x.LoadNumber == 0).FirstOrDefault();

                    for (int k = 0; k < networkedPage.MeasurementValues.Count; k++)
                    {
                        string stringUid = networkedPage.MeasurementValues[k];
                        // Empty entries are skipped without using a slot, so {"A", "", "B"} puts A
                        // in words 0 to 2 and B in words 3 to 5.
                        if (!string.IsNullOrEmpty(stringUid) && networkIndex + nbWordPerLine <= data.Length)
                        {

                            // The service name is turned into its numeric id through the shared
                            // dictionary.
                            int uid = ServiceIdDictionary.GetInstance().GetIdFromName(stringUid);

                            arr_val = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(uid);
                            // Non-empty values beyond m_LengthNetwork/3 are not written. For
                            // example, a length of 30 holds 10 values.
                            data[networkIndex] = arr_val[0];
                            data[networkIndex + 1] = arr_val[1];
                            // Network entries carry 0 as their third word.
                            data[networkIndex + 2] = 0;
                            networkIndex += nbWordPerLine;

                        }
                    }

                    // The whole network block, m_LengthNetwork words, is written in one call.
                    result = m_protocol.Write(s_dev_name, s_cfg, m_AddressNetwork, data);

                    if (result != null && result.Success)
                    {
                        networkIndex = 0;
                        // Write the schema values

                        data = new ushort[m_Length]; // To erase values that exceeds on current load

                        for (int i = 0; i < data.Length; i++)
                        {
                            data[i] = 0xFFFF;
                        }

                        // All load pages share one buffer, filled in page order. With an m_Length
                        // of 30, only the first ten non-empty values across all pages are written.
                        // Pages with a LoadNumber below 1 are left out.
                        foreach (var currentPage in currentPageRecordings.Where(x => x.LoadNumber > 0))
                        {
                            for (int k = 0; k < currentPage.MeasurementValues.Count; k++)
                            {
                                string stringUid = currentPage.MeasurementValues[k];
                                if (!string.IsNullOrEmpty(stringUid) && networkIndex + nbWordPerLine <= data.Length)
                                {
                                    int uid = ServiceIdDictionary.GetInstance().GetIdFromName(stringUid);

                                    arr_val = DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(uid);
                                    data[networkIndex] = arr_val[0];
                                    data[networkIndex + 1] = arr_val[1];
                                    // The third word is the zero-based load index, so LoadNumber 2
                                    // stores 1.
                                    data[networkIndex + 2] = (ushort)(currentPage.LoadNumber - 1);
                                    networkIndex += nbWordPerLine;

                                }
                            }
                        }

                        result = m_protocol.Write(s_dev_name, s_cfg, m_Address, data);

                        if (result != null && result.Success)
                        {
                            // Saving runs only after both blocks were written successfully.
                            result = SaveRegister(s_dev_name, s_cfg, value, protocol);

                        }
                    }



                }


            }
            else
            {
                result = new Rennetix.Protocol.CmdResult(s_dev_name, service.ServiceName, -2);
            }

            return result;
        }
    }
}
