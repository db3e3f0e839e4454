using System;
using System.Linq;
using System.Collections.Generic;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using log4net;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
   /// <summary>
   /// The class reads the existing load definitions
   /// </summary>
   public class DirisValueLoadsConfigurationISOM : DirisValueDirisMeterB30Configuration
    {
        #region Declarations
      
        /// <summary>
        /// The XML attribute network type address
        /// </summary>
        protected const string XML_ATTR_NETWORKTYPE_ADDRESS = "NetworkTypeAddress";

        /// <summary>
        /// The XML attribute address feeder definition
        /// </summary>
        protected const string XML_ATTR_FEEDERDEF_ADDRESS = "AddressFeederDef";

        /// <summary>
        /// The XML attribute length feeder definition
        /// </summary>
        protected const string XML_ATTR_FEEDERDEF_LENGTH = "LengthFeederDef";

        /// <summary>
        /// The XML attribute feeder offset
        /// </summary>
        protected const string XML_ATTR_FEEDER_OFFSET = "FeederOffset";
        
        /// <summary>
        /// The XML attribute number of feeders
        /// </summary>
        protected const string XML_ATTR_NUMBEROFFEEDERS = "NumberOfFeeders";

        /// <summary>
        /// The XML attribute extended name jbus version
        /// </summary>
        protected const string XML_ATTR_EXTENDEDNAME_JBUSVERSION = "ExtendedNameJBusVersion";

        /// <summary>
        /// The XML attribute name32 byte jbus version
        /// </summary>
        protected const string XML_ATTR_NAME_32BYTE_JBUS_VERSION = "Name32ByteJBusVersion";

        /// <summary>
        /// The XML attribute length32 byte name
        /// </summary>
        protected const string XML_ATTR_32BYTE_NAME_LENGTH = "LengthName32Byte";

        /// <summary>
        /// The XML attribute address32 byte name
        /// </summary>
        protected const string XML_ATTR_32BYTE_NAME_ADDRESS = "AddressName32Byte";

        /// <summary>
        /// The feeder address
        /// </summary>
        protected ushort _feederAddress;

        /// <summary>
        /// The feeder definition length
        /// </summary>
        protected ushort _feederDefLength;

        /// <summary>
        /// The number of feeders
        /// </summary>
        protected ushort _numberOfFeeders;

        /// <summary>
        /// The feeder offset
        /// </summary>
        protected ushort _feederOffset;

        /// <summary>
        /// The extended name jbus version
        /// </summary>
        protected ushort _extendedNameJBusVersion;

        /// <summary>
        /// The name32 byte jbus version
        /// </summary>
        protected ushort _name32ByteJBusVersion;

        /// <summary>
        /// The length32 byte
        /// </summary>
        protected ushort _length32Byte;

        /// <summary>
        /// The address32 byte
        /// </summary>
        protected ushort _address32Byte;

        /// <summary>
        /// Jbus versionn in address
        /// </summary>
        protected const int JBUS_VERSION_ADDRESS = 50006;
        #endregion

        /// <summary>
        /// The network type address
        /// </summary>
        private ushort _networkTypeAddress;  

        /// <summary>
        /// The logger
        /// </summary>
        private ILog _logger = LogManager.GetLogger(typeof(DirisValueLoadsConfigurationISOM));

        /// <summary>
        /// Initializes a new instance of the <see cref="DirisValueLoadsConfigurationISOM" /> class.
        /// </summary>
        /// <param name="xml_node_param">The XML node parameter.</param>
        public DirisValueLoadsConfigurationISOM(XElement xml_node_param) : base(xml_node_param)
        {
            // Settings for the feeder registers come from XML attributes. A missing or invalid
            // attribute leaves its field at 0 because TryParse fails.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentLoadDefinitionB30();

            if (xml_node_param != null)
            {
                XAttribute tXAttrNetype = xml_node_param.Attribute(XML_ATTR_NETWORKTYPE_ADDRESS);                
                UInt16.TryParse(tXAttrNetype?.Value, out _networkTypeAddress);

                XAttribute tXAttr = xml_node_param.Attribute(XML_ATTR_FEEDERDEF_ADDRESS);
                
                UInt16.TryParse(tXAttr?.Value, out _feederAddress);
                tXAttr = xml_node_param.Attribute(XML_ATTR_FEEDERDEF_LENGTH);
                UInt16.TryParse(tXAttr?.Value, out _feederDefLength);
                tXAttr = xml_node_param.Attribute(XML_ATTR_NUMBEROFFEEDERS);
                UInt16.TryParse(tXAttr?.Value, out _numberOfFeeders);
                tXAttr = xml_node_param.Attribute(XML_ATTR_FEEDER_OFFSET);
                UInt16.TryParse(tXAttr?.Value, out _feederOffset);

                    tXAttr = xml_node_param.Attribute(XML_ATTR_EXTENDEDNAME_JBUSVERSION);
                    UInt16.TryParse(tXAttr?.Value, out _extendedNameJBusVersion);
                tXAttr = xml_node_param.Attribute(XML_ATTR_NAME_32BYTE_JBUS_VERSION);
                UInt16.TryParse(tXAttr?.Value, out _name32ByteJBusVersion);
                tXAttr = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_LENGTH);
                UInt16.TryParse(tXAttr?.Value, out _length32Byte);
                tXAttr = xml_node_param.Attribute(XML_ATTR_32BYTE_NAME_ADDRESS);
                UInt16.TryParse(tXAttr?.Value, out _address32Byte);
            }
            else
            {
                _logger.Error("No parameter found!");
            }
        }
      
        /// <summary>
        /// Updates the service value.
        /// </summary>
        /// <param name="cacheParam">The cache parameter</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// Read the Feeders load configuration
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult mResultOut = null;
            ushort[] mRegValues = null;
            ProtocolModBus.ProtocolModBus mProtocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentLoadDefinitionB30 mSectionContent = m_serviceValue as CSectionContentLoadDefinitionB30;

            // Reads one word for the network type and keeps its low byte. That type is then
            // applied to every feeder.
            mRegValues = mProtocolModBus.ReadOperation(_networkTypeAddress, (ushort)0x01, null);
            
            if (mRegValues != null)
            {
                NetworkB30Type type = (NetworkB30Type)(byte)mRegValues[0];
                CCTDefinition ctValues = new CCTDefinition();
                List<CCTDefinition> cts = new List<CCTDefinition>();

                ctValues.NetworkType = type;

                cts.Add(ctValues);
                mSectionContent.CTValues = cts;

                List<CLoadDefinition> copyTo = new List<CLoadDefinition>();                

                // This read only checks that the feeder block can be reached. Its data is
                // discarded, and each feeder is read again in the loop below.
                mRegValues = mProtocolModBus.ReadOperation(_feederAddress, _feederDefLength, null);
                if (mRegValues != null)
                {
                    // Calculate start address of feeders config
                    ushort address = _feederAddress;

                    for (int i = 1; i <= _numberOfFeeders; i++)

                    {
                        // Feeder i starts at _feederAddress + (i-1)*_feederOffset. If a per-feeder
                        // read returns null, GetFeederValue returns an empty feeder and no error
                        // is raised.
                        mRegValues =  mProtocolModBus.ReadOperation(address, _feederDefLength, null);
                        CFeederIsomDefinition feeder = GetFeederValue(mRegValues, type);

                        copyTo.Add(feeder);
                        address += _feederOffset;
                    }
                    mSectionContent.LoadValues = copyTo;
                    
                    mResultOut = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    mResultOut = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
                }

            }
            else
            {
                mResultOut = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }

            return mResultOut;
        }


        /// <summary>
        /// Interprets data from the device and sets values for one feeder.
        /// </summary>
        /// <param name="regsFeeders">The regs feeders.</param>
        /// <returns></returns>
        private CFeederIsomDefinition GetFeederValue(ushort[] regsFeeders, NetworkB30Type network)
        {
            CFeederIsomDefinition feeder = new CFeederIsomDefinition();
            // A feeder's registers are word 0 for enabled (1 means on), word 1 for usage, and
            // words 2 to 17 for a 16-word name. regsFeeders must have at least 18 words.
            ushort[] name = new ushort[16];

            if (regsFeeders != null)
            {                
                feeder.FLMode = FeederLoadMode.ModeISOM;
                feeder.IsEnabled = regsFeeders[0] == 1;
                
                feeder.Usage = regsFeeders[1];
                Array.Copy(regsFeeders, 2, name, 0, 16);
                feeder.LoadName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(name);

                feeder.NetworkType = network;
            }
            return feeder;
        }

        /// <summary>
        /// Writes the feeders load configuration.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="param">The parameter.</param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult mCmdResult = null;
            // tData is shared by every feeder in the loop. Its length comes from LengthFeederDef
            // and must be at least 18 for SetFeederValue.
            ushort[] tData = new ushort[_feederDefLength];

            ProtocolModBus.ProtocolModBus mProtocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg m_service_cfg = service as ServiceModBusCfg;

            CSectionContentLoadDefinitionB30 feederSectionValue = value as CSectionContentLoadDefinitionB30;
            if (feederSectionValue != null)
            {
                // The registers must be unlocked before any feeder is written. If the unlock
                // fails, the method returns -2 without writing anything.
                mCmdResult = UnlockRegister(s_dev_name, service, value, protocol);
                if (mCmdResult != null && mCmdResult.Success == true)
                {
                    if (!feederSectionValue.IsApplyComputed)
                    {
                        // Only ISOM-mode feeders are written, in list order. The feeder at index k
                        // goes to slot k.
                        List<CFeederIsomDefinition> feeders = feederSectionValue.LoadValues.Cast<CFeederIsomDefinition>().ToList();

                        for (int feederCount = 0; feederCount < _numberOfFeeders; feederCount++)
                        {
                            if (feederCount < feeders.Count && feeders[feederCount].FLMode == FeederLoadMode.ModeISOM)
                            {
                                // Slots without an ISOM feeder in the value are skipped.
                                CFeederIsomDefinition feeder = feeders.ElementAt(feederCount);
                                SetFeederValue(tData, feeder);
                                ushort address = (ushort)(_feederAddress + _feederOffset * feederCount);
                                mCmdResult = mProtocolModBus.Write(s_dev_name, m_service_cfg, address, tData);
                            }

                            // A save is issued after each successful feeder write. A write failure
                            // does not stop the loop; the later slots are still attempted.
                            if (mCmdResult != null && mCmdResult.Success == true)
                            {
                                mCmdResult = SaveRegister(s_dev_name, m_service_cfg, value, protocol);
                            }
                        }
                    }
                }
                else
                    mCmdResult = new CmdResult(s_dev_name, m_service_cfg.ServiceName, -2);
            }
            else
                mCmdResult = new CmdResult(s_dev_name, m_service_cfg.ServiceName, -2);


            return mCmdResult;
        }

        #region DataConversions

        /// <summary>
        /// Sets the feeder value.
        /// </summary>
        /// <param name="writeRegsFeeder">The write regs feeder.</param>
        /// <param name="feederLoad">The feeder to be written to device.</param>
        protected void SetFeederValue(ushort[] writeRegsFeeder, CFeederIsomDefinition feederLoad)
        {
            // Builds the 18-word layout that GetFeederValue reads. The name is capped at 16 words
            // (32 UTF-8 bytes) and padded with zeros.
            writeRegsFeeder[0] = (ushort)(feederLoad.IsEnabled ? 1 : 0);
            writeRegsFeeder[1] = (ushort)feederLoad.Usage;
            
            ushort[] tNameArray = DirisValueCommonUtilityFunctions.GetWordsReverseValueFromString(feederLoad.LoadName, 16);
            writeRegsFeeder[2] = tNameArray[0];
            writeRegsFeeder[3] = tNameArray[1];
            writeRegsFeeder[4] = tNameArray[2];
            writeRegsFeeder[5] = tNameArray[3];
            writeRegsFeeder[6] = tNameArray[4];
            writeRegsFeeder[7] = tNameArray[5];
            writeRegsFeeder[8] = tNameArray[6];
            writeRegsFeeder[9] = tNameArray[7];
            writeRegsFeeder[10] = tNameArray[8];
            writeRegsFeeder[11] = tNameArray[9];
            writeRegsFeeder[12] = tNameArray[10];
            writeRegsFeeder[13] = tNameArray[11];
            writeRegsFeeder[14] = tNameArray[12];
            writeRegsFeeder[15] = tNameArray[13];
            writeRegsFeeder[16] = tNameArray[14];
            writeRegsFeeder[17] = tNameArray[15];
        }

        #endregion
    }

}
