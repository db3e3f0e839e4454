using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Framework.Network;

namespace Rennetix.Config
{
    /// <summary>
    /// Single Entity Dbcontext instance
    /// </summary>
    public class DbContext : IDisposable
    {
        #region constructors
        /// <summary>
        /// Singleton instance variable
        /// </summary>
        private static DbContext m_instance;
        /// <summary>
        /// One object context is shared by every caller for the whole process, so its tracked
        /// entities and cached values persist between requests.
        /// </summary>
        private ConfigSqliteEntities m_db;

        /// <summary>
        /// Return the only instance of this class
        /// </summary>
        public static DbContext Instance
        {
            // Lazy creation without locking; it relies on callers not reaching it from two threads
            // at the same time.
            get
            {
                if (m_instance == null)
                {
                    m_instance = new DbContext();
                }
                return m_instance;
            }
        }

        private DbContext()
        {
            m_db = new ConfigSqliteEntities();
            m_db.Connection.Open();

            // Waits in 500 ms steps until the connection reports Open; if it never opens this loop
            // does not end.
            while (m_db.Connection.State != System.Data.ConnectionState.Open)
            {
                System.Threading.Thread.Sleep(500);
            }
        }
        #endregion constructors

        public ConfigSqliteEntities Db
        {
            get { return m_db; }
        }

        #region methods
        public IEnumerable<Site> GetSites()
        {
            // Returns the set itself, so each enumeration queries the database.
            return Db.Site;        
        }
        
        /// <summary>
        /// Get one site by its id
        /// </summary>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public Site GetSiteById(long siteId)
        {
            return Db.Site.FirstOrDefault(s => s.SiteId == siteId);
        }
        /// <summary>
        /// Search site associated to ip address
        /// site.IPAddress can be an ip address at the following format A.B.C.D or
        /// " hostname"
        /// siteIPAddress is a site ip address at the following format A.B.C.D
        /// The check is true is AreIPOrHostsIdentical return true
        /// </summary>
        /// <param name="siteIPAddress"></param>
        /// <returns></returns>
        public Site GetSiteByIPAddress(string siteIPAddress)
        {
            // Every site is loaded and compared in turn because the stored value may be a host
            // name that cannot be matched with a query; the first match wins.
            foreach (Site site in Db.Site)
            {
                if (Toolbox.AreIPOrHostsIdentical(site.IpAddress, siteIPAddress))
                {
                    return site;
                }
            }
        
            return null;
        }

        #endregion methods

        #region disposal
        /// <summary>
        /// Disposes the shared context and clears the singleton field, so later use of Instance
        /// creates a new context.
        /// </summary>
        public void Dispose()
        {
            if (Db != null)
            {
                Db.Dispose();
            }
            if (m_instance == this)
            {
                m_instance = null;
            }
        }
        #endregion disposal

    }
}
