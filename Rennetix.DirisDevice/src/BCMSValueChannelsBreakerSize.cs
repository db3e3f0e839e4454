/*
 * Same channel decoding as channel currents, but each register is scaled by 1000.
 */
namespace Rennetix.DirisDevice
{
    public class BCMSValueChannelsBreakerSize : BCMSValueChannelCurrents
    {
        public BCMSValueChannelsBreakerSize()
        {            
        }

        protected override int GetMultiplier()
        {
            return 1000;
        }
    }
}
