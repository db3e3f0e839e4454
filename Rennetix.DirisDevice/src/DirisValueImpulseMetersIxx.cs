namespace Rennetix.DirisDevice
{
    using Rennetix.Driver;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Implementation DeviceValue to read impulses meter.
    /// </summary>
    public class DirisValueImpulseMetersIxx : DirisValueImpulseMetersNM
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Construct a DirisValueImpulseMetersIxx from a XML node.
        /// </summary>
        /// <param name="xml_node_param">XML node that contains Device Value parameters.</param>
        public DirisValueImpulseMetersIxx(XElement xml_node_param) :
            base(xml_node_param)
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reads option module.
        /// </summary>
        /// <param name="protocolModBus">ProtocolModBus object.</param>
        /// <returns>An array of OptionModuleType</returns>
        protected override OptionModuleType[] ReadOptionModule(ProtocolModBus protocolModBus)
        {
            // The option modules are not read from the device here. All four slots are treated as
            // Com and Ixx modules, so inputs are listed for every slot.
            return new OptionModuleType[] 
            { OptionModuleType.OptionModuleComAndIxx, 
                OptionModuleType.OptionModuleComAndIxx, 
                OptionModuleType.OptionModuleComAndIxx,
                OptionModuleType.OptionModuleComAndIxx};
        }
        #endregion
    }
}
