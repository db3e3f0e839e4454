using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// This class is designed to be inherited by any of the services needed to be addressed 
    /// providing the  LadModuleNumber.
    /// A service need to be addressed providing ModuleNumber if it is a a value associated with a Module (ex. WattMounthMetering)
    /// </summary>
    [DataContract]
    public class CModuleNumberParam : CParam
    {
        /// <summary>
        /// Zero until set; it picks out which module a parameter addresses.
        /// </summary>
        int m_ModuleNumber;

        public CModuleNumberParam()
            : base()
        {
            m_ModuleNumber = 0;
        }

        [DataMember]
        public int ModuleNumber
        {
            get { return m_ModuleNumber; }
            set { m_ModuleNumber = value; }
        }

        /// <summary>
        /// Equality compares only ModuleNumber and needs both objects to be CModuleNumberParam or
        /// derived; GetHashCode is not overridden here.
        /// </summary>
        public override bool Equals(object obj)
        {
            var equal = false;

            if (obj is CModuleNumberParam)
            {
                equal = ((obj as CModuleNumberParam).ModuleNumber == ModuleNumber);
            }
            return equal;
        }
    }
}
