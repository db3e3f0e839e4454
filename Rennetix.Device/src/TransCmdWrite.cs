/*
 * Write command carrying the service plus the value to write; Value can be replaced after
 * construction.
 */
using Rennetix.Modules;
using Rennetix.Services;

namespace Rennetix.Device
{
    public class TransCmdWrite : TransCmd
    {
        private IValue m_oValue = null;

        public IValue Value
        {
            get { return m_oValue; }
            set { m_oValue = value; }
        }

        public TransCmdWrite(IService service, IValue value)
            : base(service)
        {
            m_oValue = value;
        }
    }
}
