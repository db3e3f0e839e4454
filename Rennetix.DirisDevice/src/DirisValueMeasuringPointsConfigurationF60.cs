/*
 * Writes the names, fluid and use of F60 measuring points by editing the feeder definitions held
 * by another device service, then reads the points back. The requested points are split by type.
 * LOAD points are applied first, and SOURCE points only after that succeeds, each through one
 * read-modify-write of the feeder definition service. The read-back is trimmed to the requested
 * points and is returned only when the writes succeeded.
 */
using log4net;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Service.Cfg;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasuringPointsConfigurationF60 : DirisValueMeasuringPointsConfigurationB30
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DirisValueMeasuringPointsConfigurationF60));

        /// <summary>
        /// Both constructors set the same empty ModBus value list and measuring point section.
        /// </summary>
        public DirisValueMeasuringPointsConfigurationF60(XElement xml_node_param)
        {
            // create proto value
            m_protoValue   = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();
        }
        public DirisValueMeasuringPointsConfigurationF60()
        {
            // create proto value
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CCfgMeasuringPoints();                      
        }
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //nothing to do
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {            
            return base.ReadServiceForced(s_dev_name, param);
        }
        public override ICmdResult WriteServiceForced(string  s_dev_name,  ServiceCfg serviceCfg, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            // Built from the requested value and passed to the read-back at the end.
            var readWriteParameters = CreateReadWriteParameters(value);
            // Load
            result = UpdateConfiguration(s_dev_name, value, readWriteParameters, MeasuringPointType.LOAD, CreateLoadConfigurationValueToWrite);
            // SOURCE points are written only if the LOAD write succeeded. A failed write result is
            // returned instead of the read-back result.
            if (result.Success) // SOURCE
                result = UpdateConfiguration(s_dev_name, value, readWriteParameters, MeasuringPointType.SOURCE, CreateLoadConfigurationValueToWrite);
            // Kept so that a failed write is returned even though the read-back below always runs.
            var writeResult = result;

            // Read to update
            result =  ReadServiceForced(s_dev_name, readWriteParameters);
            if (result.Success)
            {
                CCfgMeasuringPoints msurToUpdt = value as CCfgMeasuringPoints; 
                CCfgMeasuringPoints currentSMCfgMsurMts = result.Value as CCfgMeasuringPoints;
                // Keeps only the read points whose Index and Type match a requested point. For
                // example, a request for LOAD 0 and SOURCE 2 returns just those two points even if
                // the device reports more.
                currentSMCfgMsurMts.Points = currentSMCfgMsurMts.Points.Where( point => msurToUpdt.Points.Any(pointToUpdate => pointToUpdate.Index == point.Index && pointToUpdate.Type == point.Type)).ToList();
            }
            
            return writeResult.Success ? result : writeResult;
        }
        private ICmdResult UpdateConfiguration(string s_dev_name, CValue value, object param, MeasuringPointType pointType, Func<string, ICmdResult, CValue, CValue> createConfigurationValue)
        {
            ICmdResult result;
            // The feeder definition service is found by this name, read with all its definitions,
            // and written back whole.
            var loadServiceName = "ICfgSectionContentIsomFeederDefinition";
            var measuringPoints = value as CCfgMeasuringPoints;
            // Only points of the given type are applied here. If there are none, or the value is
            // not a CCfgMeasuringPoints, an OK result is returned without touching the device, so
            // a LOAD-only request still passes the SOURCE step.
            var loadDefinitionToUpdt = measuringPoints != null ? measuringPoints.Points.Where( item => item.Type == pointType.ToString() ).ToList() : null;
            if (loadDefinitionToUpdt != null && loadDefinitionToUpdt.Any())
            {
                Rennetix.Modules.IService loadService = this.BaseDevice.Services.FindService(loadServiceName, null, true);
                if (loadService != null)
                {
                    ICmdResult loadReadResult = loadService.ReadServiceForced(s_dev_name, null, true); // read all LoadDefinitionB30
                    if (loadReadResult.Success)
                    {
                        // The factory edits the definitions that were just read, so fields absent
                        // from the request keep their device values.
                        CValue loadValueToWrite = createConfigurationValue(s_dev_name, loadReadResult, new CCfgMeasuringPoints { Points = loadDefinitionToUpdt });
                        if (loadValueToWrite != null)
                        {
                            result = loadService.WriteServiceForced(s_dev_name, loadValueToWrite, null);
                        }
                        else
                        {
                            log.ErrorFormat("WriteServiceForced::Unable to create write value for the {0} service", loadServiceName);
                            result = new CmdResult(s_dev_name, this.Cfg.ServiceName, (int)ServiceReturnCode.Failed, "Unable to create the data");
                        }
                    }
                    else
                    {
                        log.ErrorFormat("WriteServiceForced::Unable to read the {0} service", loadServiceName);
                        result = new CmdResult(s_dev_name, this.Cfg.ServiceName, (int)ServiceReturnCode.ReadError, "Unable to read the data");
                    }
                }
                else
                {
                    log.ErrorFormat("WriteServiceForced::Unable to find the {0} service", loadServiceName);
                    result = new CmdResult(s_dev_name, this.Cfg.ServiceName, (int)ServiceReturnCode.Failed, "Unable to read the data");
                }
            }
            else
            {
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName);
            }
            return result;
        }

        private CValue CreateLoadConfigurationValueToWrite(string s_dev_name, ICmdResult readResult, CValue value)
        {
            var measuringPointsToUpdate = value as CCfgMeasuringPoints;            
            var measuringPoints = readResult.Value as CSectionContentLoadDefinitionB30;
            // UpdateConfiguration passes only points of one type, and never an empty list, so the
            // first point decides the mode for all of them.
            var loadMode = measuringPointsToUpdate.Points[0].Type == "LOAD" ? FeederLoadMode.Load : FeederLoadMode.Source;
            if (measuringPoints != null)
            {
                // Definitions of the other mode are left out of a working list, so the list indices
                // match the point indices for this mode.
                var modeDefinitions = measuringPoints.LoadValues.Cast<CFeederIsomDefinition>().Where(item => item.FLMode == loadMode).ToList();
                // Points whose index is beyond the definitions of that mode are skipped. Example:
                // with definitions [Load A, Source A, Load B], LOAD index 1 edits Load B (the
                // third entry), and LOAD index 2 is ignored.
                foreach (var loadToUpdt in measuringPointsToUpdate.Points.Where(item => item.Index < modeDefinitions.Count))
                {
                    // Only supplied fields overwrite: an empty name or a missing Fluid or Use
                    // leaves the device value in place. The working list holds the same definition
                    // objects as the read section, so these edits end up in the returned value.
                    if (!string.IsNullOrEmpty(loadToUpdt.Name))
                        modeDefinitions[loadToUpdt.Index].LoadName = loadToUpdt.Name;
                    if(loadToUpdt.Fluid.HasValue)
                        modeDefinitions[loadToUpdt.Index].Nature = loadToUpdt.Fluid.Value;
                    if(loadToUpdt.Use.HasValue)
                        modeDefinitions[loadToUpdt.Index].Usage = loadToUpdt.Use.Value;
                    

                }                


            }
            else
            {
                log.Error("CreateLoadConfigurationValueToWrite::The load content section is null");
            }
            
            // Null when the read did not return a CSectionContentLoadDefinitionB30, which
            // UpdateConfiguration reports as unable to create the data.
            return measuringPoints;

        }
    
    }
}
