namespace Rennetix.DirisDevice
{
    using Rennetix.Device;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    /// <summary>
    /// Implementation DeviceValue to read tariff number.
    /// </summary>
    public class DirisValueTariffCounter : DirisValueCounter
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Construct a DirisValueTariffCounter.
        /// </summary>
        public DirisValueTariffCounter()
        {
            // The register holds the tariff number counted from zero. UpdateServiceValue shows it
            // counted from one, so a raw 0 becomes "1".
            this.m_protoValue = new OneWordModBusValue();
            this.m_serviceValue = new CString();
        }
        #endregion

        #region REDEFINED METHODS
        /// <summary>
        /// Update the Service Value
        /// </summary>
        /// <param name="cacheParam">Service Cache Parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (this.m_serviceValue as CString).TypedValue = ((this.m_protoValue as OneWordModBusValue).UIntValue + 1).ToString();
        }
        #endregion
    }
}
