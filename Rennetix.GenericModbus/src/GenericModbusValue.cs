using Rennetix.ProtocolModBus;

namespace Rennetix.GenericModbus
{
    //-----------------------------------------------------------------------------------------------------
    /// <summary>
    /// represent a value linked to a ModBus service
    /// </summary>
    public class GenericModbusValue : ModBusValue
    {
        /// <summary>
        /// Adds no behaviour beyond the base ModBusValue update.
        /// </summary>
        public override bool UpdateWith(object new_info)
        {
            return base.UpdateWith(new_info);
        }
    }
}
