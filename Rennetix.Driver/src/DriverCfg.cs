using System;
using System.Runtime.Serialization;

namespace Rennetix.Driver
{
	/// <summary>
	/// Classe abstraite de configuration des drivers, conçue pour être clonée facilement
	/// et pouvoir être utilisée pour initialiser un Driver
	/// </summary>
	[Serializable, DataContract]
    public abstract class DriverCfg
    {
        /// <summary>
        /// For vendor drivers, this method should be defined to return the device id associated to this driver using the driver's API
        /// </summary>
        /// <returns>Device id if the driver API allows to get it, otherwise string.Empty</returns>
        public virtual string GetDriverId()
        {
            // Returns an empty string when the driver's API cannot provide an id. Callers should
            // treat that as having no id, not as a valid one.
            return string.Empty;
        }
    }
}
