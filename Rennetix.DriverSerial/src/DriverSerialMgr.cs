/*
 * Keeps at most one DriverSerial per port name so devices on the same port share a single driver.
 * GetDriver returns the existing driver or creates one, and each call also registers it with the
 * global DriverListSing. OneLessDeviceForThisDriver lowers the global device count and forgets the
 * driver once that count reaches zero.
 */
using System;
using System.Collections.Generic;

using Rennetix.Driver;

using log4net;

namespace Rennetix.DriverSerial
{
	public class DriverSerialMgr : DriverMgr
	{
        #region Attribute

	    /// <summary>
	    /// Created lazily by Instance on first access; DriverSerial passes it to its base
	    /// constructor.
	    /// </summary>
	    private static DriverSerialMgr m_instance=null;
	    /// <summary>
	    /// Maps each port name to its driver.
	    /// </summary>
	    private Dictionary<string, DriverSerial> m_ServerList;

        #endregion
        #region Constructor Destructor
        #region Constructor
	        public DriverSerialMgr()
		    {
                m_ServerList = new Dictionary<string, DriverSerial>();
		    }
        #endregion	
        #region public methode																  
		    public static DriverSerialMgr Instance
		    {
		        get 
		        {
		            if (m_instance == null)
		            {
                        m_instance = new DriverSerialMgr();
		            }
		            return m_instance;
		        }
		    }		    
        #endregion	

        #endregion
        #region methode
	        /// <summary>
	        /// Looks up the driver by Port. When none is found, it constructs driver_type with
	        /// driverCfg as the constructor argument; if that is not a DriverSerial, null is
	        /// returned and nothing is stored. An existing driver gets the new config instead: a
	        /// second device on COM3, for example, reuses the COM3 driver and replaces its Config.
	        /// </summary>
	        public override Driver.Driver GetDriver(DriverCfg driverCfg, Type driver_type)
            {
                DriverSerial result = null;
                DriverSerialCfg serialDriverCfg = driverCfg as DriverSerialCfg;

                if (m_ServerList.ContainsKey(serialDriverCfg.Port))
                {
                    result = m_ServerList[serialDriverCfg.Port];
                }

                //if the driver is not referenced
                if (result == null)
                {
                    // create a new driver
                    result = Activator.CreateInstance(driver_type, driverCfg) as DriverSerial;
                    if (result != null)
                    {
                        // add the new created driver in a list
                        m_ServerList.Add(serialDriverCfg.Port, result);

                        // add the new created driver in a global list
                        DriverListSing.Instance.AddDriver(result);
                    }
                }
                else
                {
                    result.Config = serialDriverCfg;

                    // add the driver in a global list
                    DriverListSing.Instance.AddDriver(result);
                }
                return result;
            }

            public override bool OneLessDeviceForThisDriver(DriverCfg driverCfg)
            {
                bool result = false;
                DriverSerial driver = null;
                DriverSerialCfg serialDriverCfg = driverCfg as DriverSerialCfg;

                if (m_ServerList.ContainsKey(serialDriverCfg.Port))
                {
                    driver= m_ServerList[serialDriverCfg.Port];
                }

                if (driver != null)
                {
                   int numberOfRegisteredDevices= DriverListSing.Instance.DecreaseDeviceCount(driver);
                   // At zero the entry is dropped, so the next GetDriver call for this port builds
                   // a fresh driver.
                   if (numberOfRegisteredDevices == 0)
                   {
                       m_ServerList.Remove(serialDriverCfg.Port);
                   }
                }
                return result;
            }
        #endregion
	}//end of DriverSerialMgr
}//end of namespace
