/*
 * Plain data-contract record for one meter: name, unit, enable flag, a nullable total, a partial
 * count and a maximum total. It is not a CValue and has no formatting of its own; CMeters groups
 * instances of it in a list.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CMeter
    {
        #region member variables

        private UInt64? m_TotalValue;
        private UInt64 m_PartialValue;
        private String m_Name;
        private String m_Unit;
        private bool m_Enable;
        private UInt64 m_MaxTotalValue;

        #endregion

        public CMeter()
        {
            // Null here marks a total that has not been set yet, as distinct from a real total of
            // zero.
            m_TotalValue = null;
            m_PartialValue = 0;
            m_Name = "";
            m_Unit = "";
            m_Enable = false;
            m_MaxTotalValue = 0;
        }

        /// <summary>
        /// Copies every field from the given meter, sharing the same string references for name and
        /// unit. A null argument throws a NullReferenceException.
        /// </summary>
        public CMeter(CMeter meter)
        {
            m_TotalValue = meter.TotalValue;
            m_Name = meter.Name;
            m_Unit = meter.Unit;
            m_Enable = meter.Enable;
            m_MaxTotalValue = meter.MaxTotalValue;
            m_PartialValue = meter.PartialValue;
        }

        #region Properties

        [DataMember]
        public UInt64? TotalValue
        {
            get { return m_TotalValue; }
            set { m_TotalValue = value; }
        }

        [DataMember]
        public UInt64 MaxTotalValue
        {
            get { return m_MaxTotalValue; }
            set { m_MaxTotalValue = value; }
        }

        [DataMember]
        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [DataMember]
        public String Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        [DataMember]
        public UInt64 PartialValue
        {
            get { return m_PartialValue; ; }
            set { m_PartialValue = value; }
        }

        [DataMember]
        public bool Enable
        {
            get { return m_Enable; }
            set { m_Enable = value; }
        }

        #endregion
    }
}
