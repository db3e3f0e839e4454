/*
 * Abstract Modbus device that builds its service list from XML frame definitions, a per-device
 * configuration file and services generated at load time. The constructor wraps the given driver
 * in a ModBus protocol and shares one FrameManager between the Frames property and the custom
 * service configuration. ParseAnythingSpecific feeds frames to that manager and LoadServiceCfg
 * links each loaded frame service configuration to them. LoadServices runs in a fixed order: base
 * load, configuration file, generated services, then frame lengths. Frame lengths are computed
 * again whenever the device version changes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using Rennetix.Services.Common;
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Modules;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Alarm;
using Rennetix.Services.Input;
using Rennetix.Services.Setup;
using Rennetix.Services.States;
using System.Resources;
using Ixvetia.Framework.Extension;

namespace Rennetix.ProtocolModBus
{
    public abstract class ModBusDevice : BaseDevice
    {
        private ModbusCustomServiceCfg _customServices;
        /// <summary>
        /// Shared by the Frames property and _customServices, so both see the same frames and
        /// service links.
        /// </summary>
        FrameManager m_frameManager = new FrameManager();

        /// <summary>
        /// Number of IProductAlarm services generated, named IProductAlarm1 to IProductAlarm10.
        /// </summary>
        int MAX_ALARM_SERVICES = 10;

        protected ModBusDevice( Driver.Driver driver , ProtoCfg protocfg ) : base(new ProtocolModBus( driver, protocfg ))
        {
            this.Frames = m_frameManager;
            _customServices = new ModbusCustomServiceCfg( m_frameManager );
        }

        public override void AddService( ServiceConfigurationDto serviceConfiguration )
        {
            // The index is incremented before the name is built, so both the stored ServiceIndex
            // and the name use the 1-based value; index 0 becomes 1.
            serviceConfiguration.ServiceName = Services.CreateIndexedServiceName( serviceConfiguration.ServiceName , ++serviceConfiguration.ServiceIndex );

            _customServices.AddService( this , serviceConfiguration );
        }

        public override bool RemoveService( string serviceName , int serviceIndex )
        {
            // Uses the same pre-increment as AddService so the name matches the one added; here
            // only the local copy changes.
            serviceName = Services.CreateIndexedServiceName( serviceName , ++serviceIndex );

            return _customServices.RemoveService( this , serviceName );
        }

        public override void UnloadServices( bool permanently )
        {
            base.UnloadServices( permanently );

            // Clear configuration files
            if( permanently )
            {
                // Only a permanent unload deletes this device's configuration file; an ordinary
                // unload keeps it for the next load.
                _customServices?.RemoveConfigurationFile( this.Name );
            }
        }

        private void ComputeFrameLength()
        {
            // Without a firmware version, the smallest positive Compatibility among this device's
            // services is used, or the MinOrDefault fallback if none is positive; services with
            // Compatibility 0 are skipped. With a version, the string must parse as an integer or
            // Int32.Parse throws.
            int maxCompatibility = string.IsNullOrEmpty( DeviceFirmVersion ) ? 
                    Services.Where( item => item.DeviceName == DisplayName ).ToList().Where( item => item.Cfg.Compatibility > 0 ).MinOrDefault( item => item.Cfg.Compatibility ) : 
                    Int32.Parse( DeviceFirmVersion );

            // Each group of this device's services sharing a frame name is updated against the
            // same version.
            var groupByFrame = Services.Where( item => item.DeviceName == DisplayName ).GroupBy( item => item.Cfg.FrameName );

            foreach( var frame in groupByFrame )
            {
                UpdateFrameServicesLen( frame.ToList() , maxCompatibility );
            }
        }

        private void UpdateFrameServicesLen( List<IService> services , int deviceVersion )
        {
            // Update service length
            foreach( IService item in services )
            {
                ServiceModBusFrameCfgAG svcModbusCfg = item.Cfg as ServiceModBusFrameCfgAG;
                if( svcModbusCfg != null )
                {
                    string frameName = svcModbusCfg.Frame;
                    // Candidates come from the shared map, so they include every service bound to
                    // this frame; only those compatible with the version count, and the one with
                    // the highest relative start address is taken.
                    ServiceModBusFrameCfgAG lastSvcWithSameFrame = svcModbusCfg.DicFrameToServices[ frameName ].Where( innerItem => innerItem.Compatibility <= deviceVersion ).OrderByDescending( innerItem => innerItem.RelativeStartAddress ).FirstOrDefault() as ServiceModBusFrameCfgAG;

                    // If not null we set the length of the frame for the services
                    if( lastSvcWithSameFrame != null )
                    {
                        // The frame length reaches the end of the last compatible service: a last
                        // service at relative address 20 with length 4 gives Len 24 for each
                        // service on the frame.
                        svcModbusCfg.Len = (ushort)(lastSvcWithSameFrame.RelativeStartAddress + lastSvcWithSameFrame.RelativeLength);
                    }
                }
            }
        }

        /// <summary>
        /// Each generator copies configuration from a template service that must already be loaded,
        /// so this runs after both service loads.
        /// </summary>
        protected void CreateSpecificServices()
        {
            CreateAlarmServices();
            CreateInputStateServices();
            CreateAnalogicInputMeterServices();
            CreateTemperatureServices();
            CreateMeasuringPointsService();
            CreateFrameServices();
        }

        protected override void OnVersionChanged( int version , List<BaseDevice> deviceList )
        {
            base.OnVersionChanged( version , deviceList );

            // Which services are compatible depends on the version, so lengths are recomputed
            // after the base has handled the change.
            ComputeFrameLength();
        }
            
        public override void LoadServices( List<BaseDevice> deviceList = null )
        {
            // 1st step to load xml node <Frame>
            base.LoadServices( null );

            // 2nd step to load configuration file
            _customServices.LoadConfigurationFile( this.Name );

            // Loads services from the file name that the custom configuration derives from the
            // device Name.
            LoadServices( _customServices.GetFileName( Name ) , Protocol );

            CreateSpecificServices();

            // Compute frame length with services loaded
            ComputeFrameLength();
        }

        public override IServiceCfg LoadServiceCfg(XElement elt)
        {
            IServiceCfg result = base.LoadServiceCfg( elt );

            // A configuration that is not a ServiceModBusFrameCfg becomes null through the as cast
            // and is ignored by InitializeServiceFrame.
            m_frameManager.InitializeServiceFrame( result as ServiceModBusFrameCfg );

            return result;
        }

        protected override void ParseAnythingSpecific( XElement root )
        {
            m_frameManager.Parse( root );
        }

        private void CreateInputStateServices()
        {
            // A null StatesAvailable or DeviceStates makes the chain null, which the == true test
            // treats as false.
            if( StatesAvailable?.DeviceStates?.Any() == true )
            {
                IService unitarySVC = Services.FindService( typeof( IInputStates ).Name , null , true );

                if( unitarySVC != null )
                {
                    foreach( DeviceStateAvailable item in StatesAvailable.DeviceStates )
                    {
                        // State IDs are 0-based but names 1-based: state ID 0 gives IInputState1.
                        string serviceName = string.Format( "{0}{1}" , "IInputState" , item.DeviceStateID + 1 );

                        IService svc = ServiceFactory.Instance.CreateService( serviceName , unitarySVC.Cfg , Protocol , this );

                        Services.AddService( svc );
                    }
                }
            }
        }

        private void CreateAnalogicInputMeterServices()
        {
            string serviceName = typeof( IAnalogicInputMeters ).Name;
            IService unitarySVC = Services.FindService( serviceName  , null , true );

            if( unitarySVC != null )
            {
                // MaxMeters sets the count: 3 gives IAnalogicInputMeters1 to
                // IAnalogicInputMeters3, each sharing the template configuration.
                IAnalogicMeters meters = unitarySVC.GetServiceValue( null ) as IAnalogicMeters;
                if( meters != null )
                {  
                    for(int i = 0; i<meters.MaxMeters; i++)
                    {
                        string newServiceName = string.Format( "{0}{1}" , serviceName , i+1 );
                        IService svc = ServiceFactory.Instance.CreateService( newServiceName , unitarySVC.Cfg , Protocol , this );

                        Services.AddService( svc );
                    }
                }
            }
        }

        const string SVC_ALARM_PRODUCT_NAME = "IProductAlarm";

        private void CreateAlarmServices()
        {
            // Find "IBasicAlarm" service to get the Mapping frame number
            IService unitarySVC = Services.FindService( typeof( IBasicAlarms ).Name , null , true );

            if( unitarySVC != null )
            {
                for( int i = 0; i<MAX_ALARM_SERVICES; i++)
                {
                    // Create services "IProductAlarm" from 1 to MAX_ALARMS (10)
                    string serviceName = string.Format( "{0}{1}" , SVC_ALARM_PRODUCT_NAME , i+1 );
            
                    // Each alarm service reuses the IBasicAlarms configuration and differs only by
                    // its name.
                    IService svc = ServiceFactory.Instance.CreateService( serviceName , unitarySVC.Cfg , Protocol , this );

                    Services.AddService( svc );
                }
            }
        }

        private void CreateTemperatureServices()
        {
            // Dynamically add this service since the number of sensors can change
            string serviceName = "IInstExternalTemperature";
            IService unitarySVC = Services.FindService( serviceName , null , false );

            if( unitarySVC != null )
            {
                // One fewer service than Occurency.Count is created, numbered from 1: Count 4
                // gives IInstExternalTemperature1 to IInstExternalTemperature3. The cast assumes
                // the template configuration is a ServiceModBusFrameCfgAG.
                int count = (unitarySVC.Cfg as ServiceModBusFrameCfgAG).Occurency.Count - 1;

                for( int i = 1; i <= count; i++ )
                {
                    string occurServiceName = string.Format( "{0}{1}" , serviceName , i );
            
                    IService svc = ServiceFactory.Instance.CreateService( occurServiceName , unitarySVC.Cfg , Protocol , this );

                    Services.AddService( svc );
                }
            }
        }

        private void CreateMeasuringPointsService()
        {
            string serviceName = typeof( ICfgMeasuringPoints ).Name;

            IService measurePointSvc = Services.FindService( serviceName , null , true );

            // A default read-only configuration is built only when no measuring points service was
            // loaded; Class and Assembly name the type that implements it.
            if( measurePointSvc == null )
            {
                ServiceCfg svcGlobalCfg = new ServiceCfg( serviceName );
                svcGlobalCfg.Access = (int)AccessMode.READONLY;
                svcGlobalCfg.Class = "Rennetix.DirisDevice.DirisValueMeasuringPointsConfigurationDefault";
                svcGlobalCfg.Assembly = "Rennetix.DirisDevice.dll";

                IService svc = ServiceFactory.Instance.CreateService( serviceName , svcGlobalCfg , Protocol , this );

                Services.AddService( svc );
            }
        }

        private void CreateFrameServices()
        {
            List<Frame> frames = m_frameManager.CurrentFrames;

            // Frames without a ServiceName get no service.
            foreach( Frame frame in frames.Where(item => !string.IsNullOrEmpty( item.ServiceName )) )
            {
                var frameCfg = new ComplexServiceCfg( frame.Name , frame.ServiceName );
    
                // Uses the device's first protocol, or null when it has none.
                ComplexService frameSvc = new ComplexService( frameCfg.FinalServiceName , frameCfg , m_Protocols.FirstOrDefault() , this );
                if( !frameSvc.IsEmpty )
                {
                    Services.AddService( frameSvc );
                }
            }
        }
    }
}
