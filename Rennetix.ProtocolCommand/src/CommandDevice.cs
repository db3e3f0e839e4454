using Rennetix.Device;
using Rennetix.Driver;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.Modules;

using log4net;

namespace Rennetix.ProtocolCommand
{
    /// <summary>
    /// base class for a device with a command protocol
    /// </summary>
    public abstract class CommandDevice : BaseDevice
    {

        /// <summary>
        /// Every command device builds a ProtocolCommand from its driver and config. The driver is
        /// expected to implement ICommandDriver, because ProtocolCommand reaches the port through
        /// its Master.
        /// </summary>
        protected CommandDevice(Driver.Driver driver, ProtoCfg protocfg): base(new ProtocolCommand(driver, protocfg))
        {        
        }

        /// <summary>
        /// Adds nothing to the base configuration loading; the base result is returned as is.
        /// </summary>
        public override IServiceCfg LoadServiceCfg(XElement elt)
        {
            return base.LoadServiceCfg(elt);
        }

        /// <summary>
        /// This function is used by base.Parse to get more specific informations between
        /// </summary>
        /// <param name="root">The root xml element of the device</param>
        protected override void ParseAnythingSpecific(XElement root)
        {
            // nothing here, SlaveAdress is not mandatory
            base.ParseAnythingSpecific(root);     
        }
    }
}
