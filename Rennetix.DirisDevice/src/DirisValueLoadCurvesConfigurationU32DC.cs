namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using Rennetix.Protocol;
    using System;

    /// <summary>
    /// >Iris 35 DC specific Load Curve configuration.
    /// </summary>
    public class DirisValueLoadCurvesConfigurationU32DC : DirisValueLoadCurvesConfigurationB30
    {
        /// <summary>
        /// XMl Name for maximum points attribute
        /// </summary>
        protected const string XML_ATTR_MAX_POINT = "MaxPoint";

        /// <summary>
        /// XMl Name for  number of loads as  per model attribute.
        /// </summary>
        protected const string XML_ATTR_MAX_NO_OF_LOADS = "NumberOfLoads";

        /// <summary>
        /// XML name for Size of the log attribute
        /// </summary>
        protected const string XML_ATTR_ADDRESS_LOGSIZE = "AddressLogSize";

        /// <summary>
        /// XML name for Size of the log length attribute
        /// </summary>
        protected const string XML_ATTR_LENGTH_LOGSIZE = "LengthLogSize";

        /// <summary>
        /// Attribute for Maximum number of cunts supported for the load curves i.e. Maximum number of count depends on the model, For IEM-3250-C its 2 and for IEM-3255-DC its 12.
        /// </summary>
        protected ushort m_MaxPoints;

        /// <summary>
        /// Attribute to hold the number of loads per model that count is supported that this service is mapped to.
        /// </summary>
        protected ushort m_MaxNoOfLoads;

        /// <summary>
        /// Attribute to hold the log size start address.
        /// </summary>
        protected ushort m_AddressLogSize;

        /// <summary>
        /// Attribute to hold the log size length.
        /// </summary>
        protected ushort m_LengthLogSize;

        /// <summary>
        /// Unused value for load number.
        /// </summary>
        protected const ushort UNUSED_VALUE_LOAD_NUMBER = 255;

        /// <summary>
        /// Unused value for the power type.
        /// </summary>
        protected const ushort UNUSED_VALUE_POWER_TYPE = 5;

        /// <summary>
        /// Constructor: Initializes specific DC Parameters.
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueLoadCurvesConfigurationU32DC(XElement xml_node_param)
            : base(xml_node_param)
        {
            //Read specific DC Model Parameters:

            if (xml_node_param != null)
            {
                //Get no. of maximum points param from xml node
                XAttribute attrMax = xml_node_param.Attribute(XML_ATTR_MAX_POINT);

                // A missing or unreadable attribute leaves the field at 0. A MaxPoints of 0 gives
                // no points to read and an empty write block.
                if (attrMax != null)
                {
                    //Convert maximum points from string to int
                    if (!ushort.TryParse(attrMax.Value, out m_MaxPoints))
                    {

                    }
                }
                else
                {

                }

                //Get no. of maximum loads param from xml node
                XAttribute attrMaxLoad = xml_node_param.Attribute(XML_ATTR_MAX_NO_OF_LOADS);

                // If this stays 0, no loads are built and every point read back is ignored.
                if (attrMaxLoad != null)
                {
                    //Convert no. of loads from string to int
                    if (!ushort.TryParse(attrMaxLoad.Value, out m_MaxNoOfLoads))
                    {

                    }
                }
                else
                {

                }

                //Get log size address param from xml node
                XAttribute attrLogSizeAddress = xml_node_param.Attribute(XML_ATTR_ADDRESS_LOGSIZE);

                // If address or length stays 0, ReadServiceForced still asks for that range to get
                // the log size.
                if (attrLogSizeAddress != null)
                {
                    //Convert log size address from string to int
                    if (!ushort.TryParse(attrLogSizeAddress.Value, out m_AddressLogSize))
                    {

                    }
                }
                else
                {

                }

                //Get log size length param from xml node
                XAttribute attrLogSizeLength = xml_node_param.Attribute(XML_ATTR_LENGTH_LOGSIZE);

                if (attrLogSizeLength != null)
                {
                    //Convert log size length from string to int
                    if (!ushort.TryParse(attrLogSizeLength.Value, out m_LengthLogSize))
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

            // Replaces the values set by the base constructor, so this service always holds the DC
            // load curve content.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentLoadCurvesI35DC();
        }

        /// <summary>
        /// >Overridden do nothing for this model.
        /// </summary>
        /// <param name="cacheParam"></param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        /// <summary>
        /// Reads the service from the device
        /// </summary>
        /// <param name="s_dev_name">>String containing the device name</param>
        /// <param name="param">>Parameter: Not Used here</param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult serviceCmdResult;
            ushort[] regs;
            var protocol = Protocol as ProtocolModBus;
            var contentLoadCurve = m_serviceValue as CSectionContentLoadCurvesI35DC;

            //Read Load Curve Values
            regs = protocol.ReadOperation(m_Address, m_Length);
            if (regs != null)
            {
                // Points are filled in before the log size is read; a failed log size read still
                // returns OK, with the points already read and LogSize unchanged.
                AssignLoadCurvePoints(regs);

                //Read Log size values.
                regs = protocol.ReadOperation(m_AddressLogSize, m_LengthLogSize);
                if (regs != null)
                    contentLoadCurve.LogSize = (int)(new TwoWordsModBusValue(regs[0], regs[1])).DoubleValue;

                serviceCmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                serviceCmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4,
                                                 string.Format("Unable to read the data"));
            }
            return serviceCmdResult;
        }

        /// <summary>
        /// Assigns load curves points depending on the model.
        /// </summary>
        /// <param name="regs"></param>
        protected override void AssignLoadCurvePoints(ushort[] regs)
        {
            List<CLoadCurveDC> lLoadCurve = new List<CLoadCurveDC>();
            var contentLoad = m_serviceValue as CSectionContentLoadCurvesI35DC;

            // Each point takes two registers, load and power, so m_Length must cover m_MaxPoints *
            // 2 registers.
            contentLoad.MaxPoints = m_MaxPoints;

            //Add load curves based on no of load as per the model
            for (int i = 1; i <= m_MaxNoOfLoads; i++)
            {
                CLoadCurveDC load = new CLoadCurveDC();
                //lines in load curve include unused line therefore index is +1
                load.LoadNumber = i;
                //fill line name
                load.LoadName = string.Format("Load {0}", i.ToString());

                lLoadCurve.Add(load);
            }

            //Loop for reading load curve points raw values.
            //For each load and point index retrieved load number and measurement , as per the indexes set the load and measurements
            for (int i = 0; i < m_MaxPoints * 2; i += 2)
            {
                // The device stores the load as number - 1; the unused marker 255 matches no load
                // and is skipped. For example, register 2 means Load 3.
                CLoadCurveDC load = lLoadCurve.FirstOrDefault(p => p.LoadNumber == regs[i] + 1);
                if (load != null)
                {
                    load.IsLoadUsed = true;
                    // OR-ing keeps both directions when two points name the same load; power 0
                    // means positive and 1 means negative.
                    load.IsKWPositive = load.IsKWPositive || regs[i + 1] == 0;
                    load.IsKWNegative = load.IsKWNegative || regs[i + 1] == 1;
                }
            }

            contentLoad.LoadCurves = lLoadCurve;
        }



        /// <summary>
        /// Writes the value to the device
        /// </summary>
        /// <param name="s_dev_name">>String containing the device name</param>
        /// <param name="service">>Configuration information for the service</param>
        /// <param name="value">>Value of the service to be written</param>
        /// <param name="protocol">>Protocol to be used to write</param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol protocol)
        {
            ICmdResult cmdResult = null;
            ushort[] newVals;
            var protocolModbus = protocol as ProtocolModBus;
            var serviceModbusConfig = service as ServiceModBusCfg;
            var contentLoadCurve = value as CSectionContentLoadCurvesI35DC;

            if (contentLoadCurve != null)
            {
                cmdResult =  UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdResult != null && cmdResult.Success)
                {
                    //We need to send all the data in one go
                    newVals = new ushort[m_MaxPoints * 2];

                    //Set the values in the block

                    //Counter for assigning the load and power to array registers
                    int index = 0;
                    //Counter to check number of curves set.
                    int counter = 0;

                    //get Curves with selected points set.
                    var selectedLoadCurvesDictionary = contentLoadCurve.LoadCurves;

                    foreach (CLoadCurveDC curve in selectedLoadCurvesDictionary)
                    {
                        if (curve.IsLoadUsed)
                        {
                            var listPower = new List<ushort>();

                            if (curve.IsKWPositive)
                                listPower.Add(0);

                            if (curve.IsKWNegative)
                                listPower.Add(1);

                            if (listPower.Count > 0)
                            {
                                //Only selected load curve should have LoadNumber - 1 value.
                                //Set new value for load selected by user
                                newVals[index] = (ushort)(curve.LoadNumber - 1);


                                //As both values were assigned to the same load we set the power register index accordingly
                                newVals[index + 1] = listPower[0];

                                //Incrementing the index for next load curve
                                index += 2;
                                counter++;

                                // A load with both directions takes two points, but the second is
                                // only added if a slot is left; once full, only positive is kept.
                                if (listPower.Count > 1 && counter < m_MaxPoints)
                                {
                                    //Only selected load curve should have LoadNumber - 1 value.
                                    //Set same load value for KWNeg power
                                    newVals[index] = (ushort)(curve.LoadNumber - 1);

                                    //As both values were assigned to the same load we set the power register index accordingly
                                    newVals[index + 1] = listPower[1];

                                    //Incrementing the index for next load curve
                                    index += 2;
                                    counter++;
                                }
                            }

                            // Loads after the last free slot are dropped without any error.
                            if (counter >= m_MaxPoints)
                                break;
                        }
                    }

                    if (counter < m_MaxPoints)
                    {
                        // Starts at counter * 2, which equals index here, so the free slots start
                        // right after the last used point.
                        for (int i = counter * 2; i < m_MaxPoints * 2; i += 2)
                        {
                            //Fill others unused
                            newVals[i] = UNUSED_VALUE_LOAD_NUMBER;

                            //Fill others unused
                            newVals[i + 1] = UNUSED_VALUE_POWER_TYPE;

                            //Incrementing the index for load nothing but counter 
                            counter++;
                        }
                    }

                    //Write the load curve points.
                    cmdResult = protocolModbus.Write(s_dev_name, serviceModbusConfig, m_Address, newVals);
                }
            }
            else
            {
                // Error -2 means the value was not DC load curve content; the unlock is never
                // tried.
                cmdResult = new CmdResult(s_dev_name, serviceModbusConfig.ServiceName, -2);
            }
            return cmdResult;
        }
    }
}
