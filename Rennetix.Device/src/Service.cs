/*
 * A single device service whose data lives in a DeviceValue subclass, created by reflection from
 * the class and assembly named in the configuration. The constructor builds a read instance and,
 * when access bit 2 is set, a separate write instance, then wires each with protocol, device and
 * configuration. Any failure clears the activated flag instead of throwing. Reads go to the
 * protocol through the read instance when it is ready or forced. Writes store the value in the
 * write instance and send it. Cache updates, timestamps and the current value all come from the
 * read instance.
 */
using System;
using System.Globalization;
using System.Reflection;
using log4net;

using Rennetix.Modules;
using Rennetix.Services;

namespace Rennetix.Device
{
    public class Service : BaseService
    {
        private static ILog _log = LogManager.GetLogger(typeof(Service));

        /// <summary>
        /// internall only ne pas exposer
        /// </summary>
        private DeviceValue m_oValue = null;
        /// <summary>
        /// Separate write instance, created only for writable configurations, so a value being
        /// written is kept apart from the last value read; it is null otherwise.
        /// </summary>
        private DeviceValue m_oValueToWrite = null;
        /// <summary>
        /// flag initialiser à la création de l'objet en fonction la confguration du service
        /// </summary>
        private bool m_activated = true;

        public Service(string finalServiceName, Protocol.ServiceCfg cfg, Protocol.Protocol protocol, BaseDevice baseDev) 
            : base(finalServiceName, cfg, protocol, baseDev)
        {
            // An empty Class leaves both instances null and the service activated.
            if (this.Cfg.Class.Length > 0)
            {
                Assembly ass = null;
                // With no assembly named, the class is taken from the calling assembly; otherwise
                // AssemblyManager supplies it, and a null result deactivates the service.
                if (this.Cfg.Assembly.Length == 0)
                    ass = Assembly.GetCallingAssembly();
                else
                {
                    ass = Protocol.AssemblyManager.Instance.GetAssembly(this.Cfg.Assembly);
                    m_activated = (ass != null);
                }
                if (ass != null)
                {
                    try
                    {
                        // Bit 2 of Access marks write access: Access 3 gives 3 & 2 = 2 and a write
                        // instance, while Access 1 gives 0 and none.
                        var bCanWrite = (this.Cfg.Access & 2) > 0;
                        m_oValue = this.CreateDeviceValueInstance(ass);
                        if (m_oValue == null)
                        {
                            // A class that cannot be created as a DeviceValue deactivates the
                            // service, but construction continues.
                            m_activated = false;
                        }
                        if (bCanWrite)
                        {
                            m_oValueToWrite = this.CreateDeviceValueInstance(ass);
                        }
                        // Both calls tolerate a null instance, so a missing write instance is
                        // skipped.
                        this.InitializeDeviceValue(m_oValue, this.Proto);
                        this.InitializeDeviceValue(m_oValueToWrite, this.Proto);
                    }
                    catch (Exception e)
                    {
                        // Any reflection or initialisation exception is logged and turns the
                        // service off rather than failing construction.
                        _log.WarnFormat("Unable to load service {0} from assembly {1}. Exception: {2}", Cfg.Class, Cfg.Assembly, e.ToString());
                        m_activated = false;
                    }
                }
                else
                {
                    _log.WarnFormat("Unable to load assembly {0} used to load service {1}", Cfg.Assembly, Cfg.Class);
                    m_activated = false;
                }
            }
        }

        public override DateTime LastUpdateDate(object param = null)
        {
            // Returned unchanged when there is no read instance or it reports no read date.
            DateTime lastUpdateDate = DateTime.MinValue; // set to the smallest value
            // return last updated date of the service value
            if (this.m_oValue != null)
            {
                DateTime? tmpLastDateUpdate = this.m_oValue.LastReadDate(param);
                lastUpdateDate = tmpLastDateUpdate.HasValue ? tmpLastDateUpdate.Value : lastUpdateDate;
            }
            return lastUpdateDate;
        }

        public override bool IsUpToDateWithParam(object param)
        {
            bool bUpToDate = false;
            var lastServiceUpToDate = this.m_oValue.LastReadDate(param);

            _log.Debug($"ServiceName={Cfg.ServiceName}::lastServiceUpToDate={lastServiceUpToDate}::Frequency={Frequency}::Now={DateTime.Now}");
            // Without a read date for this param, freshness falls back to the LastUpdateDate of
            // the current value; if that value is null, the result stays false.
            if (!lastServiceUpToDate.HasValue)
            {
                IValue serviceValue = GetServiceValue(param);
                if (serviceValue != null)
                {
                    bUpToDate = IsUpToDate(GetServiceValue(param).LastUpdateDate);
                }
            }
            else
            {
                bUpToDate = IsUpToDate(lastServiceUpToDate.Value);
            }
            return bUpToDate;
        }

        public override bool UpdateServiceWith(object new_info, object cacheParam)
        {
            bool bHasChanged = false;
            if (m_oValue != null)
            {
                // DeviceValue.UpdateServiceWith updates the proto value under a lock and stamps
                // the read date even when nothing changed.
                bHasChanged = this.m_oValue.UpdateServiceWith(new_info, cacheParam);
            }
            return bHasChanged;
        }

        public override void UnloadService()
        {
            if (m_oValue != null)
            {
                m_oValue.UnloadDeviceValue();
            }

            if (m_oValueToWrite != null)
            {
                m_oValueToWrite.UnloadDeviceValue();
            }
        }

        public override bool Activated
        {
            get
            {
                // Requires both the construction-time flag and the DeviceValue's own availability
                // check against the configuration and protocol.
                return m_activated && this.m_oValue.CheckTheAvailablityOfThisService(this.Cfg as Protocol.ServiceCfg, this.Proto);
            }
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param, bool forceReadService)
        {
            ICmdResult resultRead = null;
            if (this.Proto != null)
            {

                _log.DebugFormat("ReadServiceForced::Device={0}::Service={1}::ForceReadService={2}::Param={3}", s_dev_name, Name, forceReadService, param);
                // The non-short-circuit | evaluates both operands; the read proceeds when the
                // protocol is ready or the caller forces it.
                if (this.Proto.IsReady | forceReadService)
                {
                    resultRead = this.m_oValue.ReadServiceForced(s_dev_name, param);
                }
                else
                {
                    if (this.Proto != null && this.Proto.Config != null)
                    {
                        _log.InfoFormat("Unable to read service, device is not connected::Driver={0}::Slave={1}::Device={2}::Service={3}", this.Proto.Driver, this.Proto.Config.GetProtocolId(), s_dev_name, Name);
                    }
                    else
                    {
                        _log.InfoFormat("Unable to read service, device is not connected::Device={0}::Service={1}", s_dev_name, Name);
                    }
                    // ComplexService.ReadServiceForced treats error code -4 as a connection
                    // failure and stops reading further sub services.
                    resultRead = new Protocol.CmdResult(s_dev_name, FinalServiceName, -4, "Device no connected");
                }
            }
            else
            {
                _log.ErrorFormat("Impossible to read data of device {0} o protocole is defined!", s_dev_name);
                resultRead = new Protocol.CmdResult(s_dev_name, Name, -1, "Error no protocol");
            }
            return resultRead;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, CValue value, object param)
        {
            ICmdResult resultWrite = null;
            if (this.Proto != null)
            {
                // The value is stored in the write instance before sending, and PendingWrite is
                // set before the protocol call; it is not cleared here.
                this.m_oValueToWrite.SetServiceValue(value, param);
                this.PendingWrite = true;
                // A null param uses the overload that passes null as the protocol's param.
                if (param == null)
                {
                    resultWrite = this.m_oValueToWrite.WriteServiceForced(s_dev_name, this.Cfg as Protocol.ServiceCfg, value, this.Proto);
                }
                else
                {
                    resultWrite = this.m_oValueToWrite.WriteServiceForced(s_dev_name, this.Cfg as Protocol.ServiceCfg, value, this.Proto, param);
                }
            }
            else
            {
                resultWrite = new Protocol.CmdResult(s_dev_name, Name, -1, "Error no protocol");
            }
            return resultWrite;
        }

        public override CValue GetServiceValue(object param = null)
        {
            return m_oValue.GetServiceValue(param);
        }

        /// <summary>
        /// Create an object instance of <see cref="DeviceValue"/>
        /// </summary>
        /// <param name="ass"></param>
        /// <returns></returns>
        private DeviceValue CreateDeviceValueInstance(Assembly ass)
        {
            DeviceValue dv;
            // With a Param in the configuration, the class is created through a constructor taking
            // it as its single argument, with the name matched ignoring case; otherwise the
            // parameterless constructor is used.
            if (Cfg.Param == null)
            {
                dv = ass.CreateInstance(Cfg.Class) as DeviceValue;
            }
            else
            {
                object[] args = { Cfg.Param };
                dv = ass.CreateInstance(Cfg.Class, true, BindingFlags.Default, null,
                                args, CultureInfo.InvariantCulture, null) as
                                DeviceValue;
            }
            if (dv == null)
            {
                _log.ErrorFormat("Unable to create an instance of {0}", Cfg.Class);
            }
            return dv;
        }

        /// <summary>
        /// Intitialize device values with all params
        /// </summary>
        /// <param name="deviceValue"><see cref="DeviceValue"/></param>
        /// <param name="protocol"><see cref="Protocol.Protocol"/></param>
        private void InitializeDeviceValue(DeviceValue deviceValue, Protocol.Protocol protocol)
        {
            if (deviceValue != null)
            {
                deviceValue.Protocol = protocol;
                deviceValue.BaseDevice = this.ParentDevice;
                deviceValue.Cfg = Cfg as Protocol.ServiceCfg;
                if (Cfg.FinalServiceName != null)
                {
                    // Relies on the new instance already holding a value, whose ServiceName
                    // becomes the configured final name.
                    deviceValue.GetServiceValue().ServiceName = Cfg.FinalServiceName;
                }
                else
                {
                    _log.WarnFormat("This C# interface doesn't exist for service {0}", this.Name);
                    // A missing FinalServiceName deactivates the service, but Init still runs.
                    this.m_activated = false;
                }
                deviceValue.Init();
            }
        }
    }
}
