using System;

namespace Rennetix.Driver
{
	/// <summary>
	/// Classe de gestion des drivers
	/// </summary>
	public abstract class DriverMgr : IDriverMgr
	{
        /// <summary>
		/// Renvoi une instance d'un driver
		/// </summary>
		/// <param name="driverCfg">Configuration du driver</param>
        /// <param name="driver_type">type du driver à créer</param>
		public abstract Driver GetDriver(DriverCfg driverCfg, Type driver_type);

		/// <summary>
		/// Returns whether the device count was decreased. Implementations decide whether the
		/// driver is disconnected once it has no devices left.
		/// </summary>
		public abstract bool OneLessDeviceForThisDriver(DriverCfg driverCfg);
	}

    /// <summary>
    /// The contract drivers depend on, so that managers can be substituted without deriving from
    /// DriverMgr.
    /// </summary>
    public interface IDriverMgr
    {
        Driver GetDriver(DriverCfg driverCfg, Type driver_type);
        bool OneLessDeviceForThisDriver(DriverCfg driverCfg);
    }
}
