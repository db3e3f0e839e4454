namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Device state codes read from the device.
    /// </summary>
    public class CAppState
    {
        /// <summary>
        /// Network type register value: 0 one phase, 1 one phase with neutral, 2 three phases,
        /// 3 three phases with neutral, 4 two phases, 5 two phases with neutral.
        /// </summary>
        public enum NETWORK_TYPE
        {
            NETWORK_TYPE_WYE = 0,
            NETWORK_TYPE_DELTA = 1,
            NETWORK_TYPE_RATIO_WYE = 2,
            NETWORK_TYPE_RATIO_DELTA = 3,
            NETWORK_TYPE_SINGLE_PHASE = 4,
            NETWORK_TYPE_TNC = 5
        }
    }
}
