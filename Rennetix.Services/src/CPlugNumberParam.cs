/*
 * A CParam that selects a plug by number, starting at 1. Two instances count as equal when their
 * plug numbers match.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CPlugNumberParam : CParam
    {
        #region Variable
        private Int32 m_PlugNumber;
        #endregion

        #region Constructor
        public CPlugNumberParam()
        {
            m_PlugNumber = 1;
        }
        #endregion

        #region Data member

        [DataMember]
        public int PlugNumber
        {
            get { return m_PlugNumber; }
            set  { m_PlugNumber = value; }
        }
        #endregion

        #region Override
        /// <summary>
        /// Example: plug 2 equals plug 2 but not plug 3. Null, or any object that is not a
        /// CPlugNumberParam, compares unequal, while a subclass instance with the same number
        /// compares equal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            Boolean isEqual = false;

            if (obj is CPlugNumberParam)
            {
                isEqual = (((CPlugNumberParam)obj).PlugNumber == this.PlugNumber);
            }

            return isEqual;
        }
        #endregion
    }
}
