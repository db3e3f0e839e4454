using Rennetix.Services;

namespace Rennetix.Protocol
{
    /// <summary>
    /// Contains the description of the services.
    /// </summary>
    public class ParameterCfg
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ParameterCfg() 
        {
            // A multiplier of 1 leaves raw values unscaled until configured otherwise.
            UnitMultiplier = 1;
            // Text fields start empty instead of null so callers can use them without null checks.
            Unit = string.Empty;
            ServiceLabel = string.Empty;
            // Values are treated as doubles unless a type is set.
            DataType = DataType.Double;
            ServiceType = string.Empty;
        }

        /// <summary>
        /// Gets or sets the service unit multiplier.
        /// </summary>
        public double UnitMultiplier { get; set; }
        /// <summary>
        /// Gets or sets the service unit.
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the label of the service.
        /// </summary>
        /// <remarks>
        /// Ex: Power[service type] -> L1.kW [label]
        /// </remarks>
        public string ServiceLabel { get; set; }

        /// <summary>
        /// Gets or sets the data type of the service.
        /// </summary>
        public DataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the service type.
        /// </summary>
        /// <remarks>
        /// Ex: Power[ServiceType] -> Active power record 
        /// </remarks>
        public string ServiceType { get; set; }
    }
}
