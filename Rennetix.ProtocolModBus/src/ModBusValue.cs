using System;
using System.Runtime.Serialization;
using System.Linq;
using Rennetix.Services;
using Rennetix.Protocol;
using System.Globalization;

namespace Rennetix.ProtocolModBus
{
	/// <summary>
	/// Holds one cached read: register words and coil bits. Both arrays start empty, so the
	/// parameterless path never leaves them null.
	/// </summary>
	[DataContract]
	public class ModBusValue : IProtoValue
	{
		public ModBusValue()
		{
			m_aiTabValues = new ushort[0];
			m_coilTabValues = new bool[0];
		}

		// Donnees a conserver dans le cache
		ushort[] m_aiTabValues;

		public ModBusValue(ushort[] tab_registers_values)
			: this()
		{
			m_aiTabValues = tab_registers_values;
		}

		public ModBusValue(ushort[] tab_registers_values, bool[] tab_coil_values)
			: this(tab_registers_values)
		{
			m_coilTabValues = tab_coil_values;
		}

		bool[] m_coilTabValues;


		/// <summary>
		/// Access to the cache value
		/// </summary>
		[DataMember]
		public ushort[] ValueAsRegisters
		{
			get { return m_aiTabValues; }
			set { m_aiTabValues = value; }
		}

		[DataMember]
		public bool[] ValueAsCoils
		{
			get { return m_coilTabValues; }
			set { m_coilTabValues = value; }
		}

		#region IProtoValue Members

		/// <summary>
		/// Implement UpdateWith for ModbusValue
		/// Update current ModbusValue with new_info
		/// return 
		///		true if value has been updated
		///		false else
		/// </summary>
		/// <param name="new_info">data to read or write from or to device</param>
		/// <returns>tells if new_info were added to the current IProtoValue</returns>
		public virtual bool UpdateWith(object new_info)
		{
			bool updated = false;


			ushort[] registers = new_info as ushort[];
			if (registers != null)
			{
				// Array Equals compares references. Any new array counts as an update, even one
				// with the same contents.
				if (!ValueAsRegisters.Equals(registers))
				{
					ValueAsRegisters = registers;
					updated = true;
				}
			}
			else
			{
				// Only a ushort[] or bool[] changes the value. Null or any other type leaves it
				// untouched and returns false.
				bool[] coils = new_info as bool[];
				if (coils != null)
				{
					if (!ValueAsCoils.Equals(coils))
					{
						ValueAsCoils = coils;
						updated = true;
					}

				}
			}

			return updated;
		}

		/// <summary>
		/// Returns concatenation of the m_iTabValues array 
		/// </summary>
		public virtual string Value 
		{
			get 
			{
				string s_result = "";

				// Each register is followed by one space, so {1, 20} gives "1 20 " with a trailing
				// space. No registers gives an empty string.
				foreach (int i_val in m_aiTabValues)
				{
					s_result += i_val.ToString(CultureInfo.InvariantCulture)+ " ";
				}

				return s_result;
			}
		}

		/// <summary>
		/// returns the default unit of the value.  Here we returns a void string
		/// </summary>
		public virtual string DefaultUnit
		{
			get { return string.Empty; }
		}

		#endregion
	}
}
