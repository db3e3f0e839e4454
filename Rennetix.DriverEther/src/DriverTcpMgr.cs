/*
 * Shares one DriverTcp per IP endpoint among every device that uses it. GetDriver looks the
 * endpoint up, creates a driver of the requested type only when none exists, and registers the
 * driver with DriverListSing on every call. OneLessDeviceForThisDriver lowers that count and drops
 * the endpoint when it reaches zero, so the next GetDriver builds a new driver.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Rennetix.Driver;

namespace Rennetix.DriverEther
{
    public class DriverTcpMgr: DriverMgr
    {
        /// <summary>
        /// IPEndPoint equality compares address and port, so configs with the same pair map to the
        /// same driver.
        /// </summary>
        private Dictionary<IPEndPoint, DriverTcp> m_DriverList = new Dictionary<IPEndPoint, DriverTcp>();

        public DriverTcpMgr()
        {
        }

        private static DriverTcpMgr m_instance = null;

        public static DriverTcpMgr Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new DriverTcpMgr();
                }
                return m_instance;
            }
        }

        public override Driver.Driver GetDriver(DriverCfg driverCfg, Type driver_type)
        {
            DriverTcp driver = null;

            DriverEtherCfg tcpConfig = driverCfg as DriverEtherCfg;

            // Dictionary rejects a null key, so the config must have had Port or IpAddress set
            // before this call.
            if (m_DriverList.ContainsKey(tcpConfig.IpEndPoint))
            {
                driver = m_DriverList[tcpConfig.IpEndPoint];
            }

            if (driver == null)
            {
                // driver_type needs a public constructor taking the config and must derive from
                // DriverTcp.
                driver = Activator.CreateInstance(driver_type, new object[] { tcpConfig }) as DriverTcp;

                DriverListSing.Instance.AddDriver(driver);

                m_DriverList.Add(tcpConfig.IpEndPoint, driver);
            }
            else
            {
                DriverListSing.Instance.AddDriver(driver);
            }

            return driver;
        }

        public override bool OneLessDeviceForThisDriver(DriverCfg driverCfg)
        {
            bool RemoveReference = false;
            DriverTcp driver = null;

            DriverEtherCfg tcpConfig = driverCfg as DriverEtherCfg;

            if (m_DriverList.ContainsKey(tcpConfig.IpEndPoint))
            {
                driver = m_DriverList[tcpConfig.IpEndPoint];
            }

            if (driver != null)
            {
                int NbDevice = DriverListSing.Instance.DecreaseDeviceCount(driver);

                // Zero remaining devices means no user is left, so the endpoint is forgotten here.
                if (NbDevice == 0)
                {
                    m_DriverList.Remove(tcpConfig.IpEndPoint);
                }
            }

            return RemoveReference;
        }

    }
}
