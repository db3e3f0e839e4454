using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <remarks>
    /// It the same device value behavior
    /// </remarks>
    public class DirisValueAvailableNumberOfInputNewJBus: DirisValueAvailableNumberOfInput
    {
        /// <summary>
        /// Same behaviour as the base class, registered under its own type.
        /// </summary>
        public DirisValueAvailableNumberOfInputNewJBus(XElement xml_node_param)
            : base(xml_node_param)
        {

        }
    }
}
