using System.Collections.Generic;
using System.Linq;

namespace Rennetix.Driver
{
	/// <summary>
	/// Singleton pour la liste des drivers.
	/// </summary>
    public class DriverListSing
	{
        /// <summary>
        /// Seule instance de DriverListSing
        /// </summary>
        private static DriverListSing m_Instance = null;

		/// <summary>
		/// Liste des drivers.
		/// </summary>
        private Dictionary<Driver, int> m_DriverList = new Dictionary<Driver, int>();

		/// <summary>
        /// Accès global à l'instance.
		/// </summary>
		public static DriverListSing Instance
		{
            // The instance is created lazily without a lock, so two threads calling this at the
            // same time could each create one.
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new DriverListSing();
                }
                return m_Instance;
            }
        }
        
        /// <summary>
        /// Returns the live dictionary without copying it. Anyone iterating it must lock on it, as
        /// the methods here do.
        /// </summary>
        public Dictionary<Driver, int> DriverList
        {
            get
            {
                return this.m_DriverList;
            }
        }

        public void AddDriver(Driver driver)
        {
            lock (this.m_DriverList)
            {
                // Maps each driver to the number of devices that use it. The first registration
                // stores 1.
                if (this.m_DriverList.ContainsKey(driver))
                {
                    var pair = this.m_DriverList.First(d => d.Key == driver);
                    this.m_DriverList[pair.Key]++;
                }
                else
                {
                    this.m_DriverList.Add(driver, 1);
                }
            }
        }

		/// <summary>
		/// Diminue de 1 le nb de périph pour le driver en paramètre
		/// </summary>
		public int DecreaseDeviceCount(Driver driver)
		{
			int nbDevice = 0;
            lock (this.m_DriverList)
            {
                try
                {
                    // On vérifie qu'il y a des périf pour ce driver
                    if (this.m_DriverList.Any(d => d.Key.ToString() == driver.ToString()))
                    {
                        var pair = this.m_DriverList.First(d => d.Key == driver);
						nbDevice = --this.m_DriverList[pair.Key];

                        // Déconnexion du driver si plus de périf
						if (nbDevice == 0)
						{
							// Disconnect Driver
							driver.Disconnect();

							this.m_DriverList.Remove(driver);
						}
                    }
                    else
                    {
                        // -1 means the driver is unknown or the lookup failed. 0 means the driver
                        // has just been disconnected and removed.
                        nbDevice = -1;
                    }
                }
                catch
                {
                    nbDevice = -1;
                }
            }
            return nbDevice;
		}

        /// <summary>
        /// Removes the driver whatever its device count, and does not disconnect it.
        /// </summary>
        public void RemoveDriver(Driver driver)
        {
            lock (this.m_DriverList)
            {
                this.m_DriverList.Remove(driver);
            }
        }
	}
}
