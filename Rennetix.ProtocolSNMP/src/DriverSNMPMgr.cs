using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Rennetix.Driver;
using Rennetix.DriverEther;
using Dart.Snmp;
using log4net;
using IPEndPoint = System.Net.IPEndPoint;

namespace Rennetix.ProtocolSNMP
{
    /// <summary>
    /// Keeps one driver per agent IP endpoint, plus the Dart.Snmp Manager whose AgentEngines map
    /// holds the engine settings for each agent.
    /// </summary>
    public class DriverSNMPMgr : DriverMgr
    {
        #region fields
        private ILog m_log = LogManager.GetLogger(typeof(DriverSNMPMgr));
        
        /// <summary>
        /// Keyed by the configured endpoint, so a second config with the same endpoint gets the
        /// existing driver instead of a new one.
        /// </summary>
        private Dictionary<IPEndPoint, Driver.Driver> m_DriverList = new Dictionary<IPEndPoint, Driver.Driver>();
        private Dart.Snmp.Manager _manager = null;
        private SNMPTrapManager _trapManager = null;

        #endregion fields

        private object _lockThis = new object();

        #region Singleton
        private static DriverSNMPMgr m_instance = null;
        public DriverSNMPMgr()
        {
            _manager = new Dart.Snmp.Manager();
            // The trap manager is built on this same Manager instance.
            _trapManager = new SNMPTrapManager(_manager);
        }
        public static DriverSNMPMgr Instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new DriverSNMPMgr();

                return m_instance;
            }
        }
        #endregion 

        #region properties
        /// <summary>
        /// Setting Manager does not rebuild TrapManager, which keeps the Manager it was constructed
        /// with.
        /// </summary>
        public Dart.Snmp.Manager Manager { get { return _manager; } set { _manager = value; } }
        public SNMPTrapManager TrapManager { get { return _trapManager; } set { _trapManager = value; } }
        #endregion

        #region Publics methods
        public Driver.Driver GetDriver(DriverCfg DriverConfig)
        {
            return GetDriver(DriverConfig, typeof(DriverSNMP));
        }

        /// <summary>
        /// Check if there is actually a service with an ip in common as the one passed in parameter
        /// </summary>
        /// <param name="iP"></param>
        /// <returns></returns>
        public bool IsThisIPBelongsToADriver(string iP)
        {
            bool found = false;
            lock (_lockThis)
            {
                if (m_DriverList != null && m_DriverList.Count() > 0)
                {
                    IPEndPoint ipEndpoint = m_DriverList.FirstOrDefault(driver => string.Compare(driver.Key.Address.ToString(), iP) == 0).Key;
                    if (ipEndpoint != null)
                    {
                        // there is one
                        found = true;
                    }
                }
            }
            return found;
        }

        public void AddNewAgentToSNMPManager(IPEndPoint agentIp, AuthoritativeEngine authoritativeEngine)
        {
            // A null endpoint or engine is only logged, and nothing is added.
            if (agentIp != null && authoritativeEngine != null)
            {
                lock (_lockThis)
                {
                    // Remove then add, so the newest engine given for an endpoint replaces any
                    // earlier one.
                    if (Manager.AgentEngines.ContainsKey(agentIp))
                    {
                        Manager.AgentEngines.Remove(agentIp);
                        m_log.WarnFormat("This agent:{0} is already in the list of agents of SNMP Manager => we replace existing agent config by the new one", agentIp);
                    }
                    Manager.AgentEngines.Add(agentIp, authoritativeEngine);
                }
            }
            else
            {
                m_log.ErrorFormat("Impossible to add this SNMP agent to the Manager beacause his IPEndPOint or AuthoritativeEngine is null");
            }
        }
        #endregion Publics methods

        /// <summary>
        /// Returns the driver already mapped to the config's endpoint, or creates one by reflection
        /// and registers it in DriverListSing and locally. Exceptions are logged, not rethrown, and
        /// null is returned then.
        /// </summary>
        public override Driver.Driver GetDriver(DriverCfg DriverConfig, Type driver_type)
        {
            Driver.Driver driver = null;

            // type cast the driverConfig to an etherConfig
            DriverEtherCfg etherConfig = DriverConfig as DriverEtherCfg;

            try
            {
                if (m_DriverList.ContainsKey(etherConfig.IpEndPoint) == true)
                    driver = m_DriverList[etherConfig.IpEndPoint];

                // we didn't find the driver... Build it !!
                if (driver == null)
                {

                    // build a driver using reflection
                    driver = Activator.CreateInstance(driver_type, etherConfig) as DriverSNMP;

                    if (driver != null)
                    {
                        // we are going to modif the list, lock
                        lock (_lockThis)
                        {

                            // add the newly created driver to the driver list withing the singleton
                            DriverListSing.Instance.AddDriver(driver);

                            // if success insert the newly driver in local Driver List
                            m_DriverList.Add(etherConfig.IpEndPoint, driver);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.ErrorFormat("GetDriver error: {0}", e.ToString());
            }
            return driver;
        }


        /// <summary>
        /// Lowers the device count kept by DriverListSing for the endpoint's driver.
        /// </summary>
        public override bool OneLessDeviceForThisDriver(DriverCfg driverCfg)
        {
            bool success = false;
            Driver.Driver driver = null;

            // type cast the driverConfig to an etherConfig
            DriverEtherCfg etherConfig = driverCfg as DriverEtherCfg;

            try
            {
                // find a driver for the driver config
                if (m_DriverList.ContainsKey(etherConfig.IpEndPoint) == true)
                    driver = m_DriverList[etherConfig.IpEndPoint];

                if (driver != null)
                {
                    // we are going to modif the list, lock
                    int driverCount = DriverListSing.Instance.DecreaseDeviceCount(driver); //current count of device using this driver

                    // Only at zero is the driver dropped, closed and its agent engine removed,
                    // since other devices on the same endpoint still use it.
                    if (driverCount == 0)
                    {
                        lock (_lockThis)
                        {
                            // remove the driver from the list
                            m_DriverList.Remove(etherConfig.IpEndPoint);
                            // close the driver
                            driver.Close();

                            // Remove the local snmp fpointer to ip endpoint
                            if (Manager.AgentEngines.ContainsKey(etherConfig.IpEndPoint))
                            {
                                Manager.AgentEngines.Remove(etherConfig.IpEndPoint);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.ErrorFormat("OneLessDeviceForThisDriver error: {0}", e.ToString());
            }
            return success;
        }
    }

}
