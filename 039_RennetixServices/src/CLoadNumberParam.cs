using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// This class is designed to be inherited by any of the services needed to be addressed 
    /// providing the LoadNumber.
    /// A service need to be addressed providing LoadNumber if it is a a value associated with a GenericLoad
    /// like  TripThreshold, TripDelayThreshold or similar. 
    /// </summary>
    [DataContract]
    public class CLoadNumberParam : CParam
    {
        /// <summary>
        /// Zero until set; it picks out which load a parameter addresses.
        /// </summary>
        int m_LoadNumber;

        public CLoadNumberParam()
            : base()
        {
            m_LoadNumber = 0;
        }

        [DataMember]
        public int LoadNumber
        {
            get { return m_LoadNumber; }
            set { m_LoadNumber = value; }
        }

        /// <summary>
        /// Two instances are equal only when both are CLoadNumberParam (or derived) with the same
        /// LoadNumber; base fields are not compared and GetHashCode is not overridden here.
        /// </summary>
        public override bool Equals(object obj)
        {
            var equal = false;

            if (obj is CLoadNumberParam)
            {
                equal = ((obj as CLoadNumberParam).LoadNumber == LoadNumber);
            }
            return equal;
        }
    }
}
