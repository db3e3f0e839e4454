/*
 * Holds a list of register arrays and replaces it through UpdateWith, which reports whether the
 * stored list changed. Nothing here converts or reads the arrays themselves.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services;

namespace Rennetix.ProtocolModBus
{
    [DataContract]
    public class ModBusValueList : ProtocolModBusValue
    {
        private List<ushort[]> m_aiTabValues;

        public ModBusValueList()
        {
            m_aiTabValues = new List<ushort[]>();
        }

        /// <summary>
        /// Stores the caller's list itself, so later changes the caller makes to that list show
        /// through ValueAsRegisters.
        /// </summary>
        public ModBusValueList(List<ushort[]> tab_values)
        {
            m_aiTabValues = tab_values;
        }

        [DataMember]
        public List<ushort[]> ValueAsRegisters
        {
			get
			{
				return m_aiTabValues;
			}
			set 
			{
				m_aiTabValues = value;
			}
        }
        /// <summary>
        /// Anything that is not a List&lt;ushort[]&gt;, including null, returns false and leaves
        /// the stored list alone.
        /// </summary>
        public bool UpdateWith(Object new_info) // return true if data has changed
        {
            bool hasChanged = false;
			List<ushort[]>  newValues = new_info as List<ushort[]>;
			if (newValues == null)
				return false;
			//Compare old and new value
            if (ValueAsRegisters.Equals(newValues) == false)
            {
				// List.Equals compares references, so a different list with identical contents
				// still counts as a change and replaces the stored one. Passing the same instance
				// again reports no change.
				ValueAsRegisters = newValues;
                hasChanged = true;
            }
            return hasChanged;
        }
    }
}
