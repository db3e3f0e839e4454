using System.Runtime.Serialization;

namespace Rennetix.Driver
{	
	/// <summary>
	/// Classe abstraite mère des Drivers
	/// </summary>
    [DataContract]
	public abstract class Driver
	{
        /// <summary>
        /// Attente maximale de la libération d'un Mutex avant de considérer le driver/périphérique comme bloqué
        /// </summary>
        protected const int MAX_WAIT_MUTEX = 10000;
        private DriverMgr m_DriverMgr;

		public abstract bool Connect();

		/// <summary>
		/// Déconnexion
		/// </summary>
		public abstract void Disconnect();

		public abstract bool Open();
		public abstract void Close();

		/// <summary>
		/// Envoi de données
		/// </summary>
		public abstract void Send(string s_to_send);

		/// <summary>
		/// Réception de données
		/// </summary>
		public abstract string Receive(string s_until);

		/// <summary>
		/// Vide le buffer d'entrée
		/// </summary>
		public abstract void ClearInputBuffer();


		public DriverMgr DriverMgr
		{
			get { return m_DriverMgr; }
			set { m_DriverMgr = value; }
		}

		/// <summary>
		/// Indique si le driver est connecté
		/// </summary>
		public abstract bool IsConnected
		{
			get; 
		}

		private DriverCfg m_Cfg = null;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="cfg">Configuration du driver</param>
        protected Driver(DriverCfg cfg, DriverMgr driverMgr)
        {
            // The constructor stores the configuration without calling InitWithConfig. Only the
            // Config setter triggers it.
            m_Cfg = cfg;
            m_DriverMgr = driverMgr;
            Diagnostic = new DriverDiagnostic();
        }

        /// <summary>
        /// The new driver shares the other driver's configuration object but gets its own fresh
        /// diagnostics.
        /// </summary>
        protected Driver(Driver driver, DriverMgr driverMgr) : this(driver.Config, driverMgr)
        {
        }

        /// <summary>
        /// Renvoie la configuration du driver
        /// </summary>
        [DataMember]
        public DriverCfg Config
        {
            get
            {
                return m_Cfg;
            }
            set
            {
                // A null value is ignored, so the current configuration and the derived driver
                // state stay unchanged.
                if (value != null)
                {
                    // Copie de la configuration sur le driver courant
                    m_Cfg = value;

                    // Sauvegarde des paramètres de la configuration sur les propriétés du driver
                    this.InitWithConfig();
                }
            }
        }

        /// <summary>
        /// Keeps track of diagnostic information for a driver
        /// </summary>
        [DataMember]
        public DriverDiagnostic Diagnostic
        {
            get;
            set;
        }

        /// <summary>
        /// Demande au DriverMgr d'enlever une occurence à ce driver
        /// </summary>
        public virtual bool OneLessDeviceForThisDriver()
        {
            // Hands the decision back to the manager by configuration, not by instance, so the
            // manager must map the configuration back to this driver.
            return m_DriverMgr.OneLessDeviceForThisDriver(this.Config);
        }

        /// <summary>
        /// Clears the output buffer of this driver
        /// </summary>
        public virtual void ClearOutputBuffer()
        {
        }

        /// <summary>
        /// Returns false when WaitMutex fails, and that failure is counted in Diagnostic. A caller
        /// should call ReleaseProtection only after a true result, because every release lowers
        /// LockCountCurrent.
        /// </summary>
        public bool GetProtection()
        {
            return Diagnostic.WatchWaitMutex(() => WaitMutex());
        }

        public void ReleaseProtection()
        {
            Diagnostic.WatchReleaseMutex(() => ReleaseMutex());
        }

        /// <summary>
        /// This method is called after Config properties (ports, ip, ...) have been set.
        /// The overridden method do here all processing needed when properties are set.
        /// </summary>
        protected virtual void InitWithConfig()
        { }

        /// <summary>
        /// Attente limitée du mutex
        /// </summary>
        protected virtual bool WaitMutex()
        {
            // The base driver has no mutex, so the wait always succeeds. Subclasses override this
            // with a bounded wait.
            return true;
        }

        /// <summary>
        /// Libération du mutex
        /// </summary>
        protected virtual void ReleaseMutex()
        {
        }
	}
}
