/*
 * A CParam carrying a plug number, 1 by default, whose equality depends only on that number.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CPlugNumberParam : CParam
    {
        public CPlugNumberParam()
        {
            m_PlugNumber = 1;
        }

        int m_PlugNumber;
        [DataMember]
        public int PlugNumber
        {
            get { return m_PlugNumber; }
            set { m_PlugNumber = value; }
        }
        /// <summary>
        /// Null, or any object that is not a CPlugNumberParam, gives false; otherwise plugs 2 and
        /// 2, for example, give true.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            if(obj is CPlugNumberParam)
            {
                result = (obj as CPlugNumberParam).PlugNumber == PlugNumber;
            }
            return result;
        }
    }
}
