// Generic value

using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	
	
	
	/// <summary>
	/// Wraps a byte. Value prints it in the invariant culture, so 200 gives "200", and
	/// ToFormattedString passes the caller's format on, so "X2" gives "C8".
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CByte : CGenericObject<byte>
	{
		#region Implementation of IValue
		
		public override string Value { get { return this.TypedValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.TypedValue.ToString(format, provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Byte array whose text is a run of hex bytes.
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CByteArray : CArray<byte>
	{
		#region Implementation of IValue
		
		public override string Value
		{ 
			get 
			{ 
				var strResult = string.Empty;
				// Each byte becomes "0x" plus two uppercase hex digits with no separator, so {1,
				// 255} gives "0x010xFF". An empty array gives an empty string, and a null array
				// throws.
				this.TypedValue.ToList().ForEach(x => strResult += string.Format("0x{0}", x.ToString("X2")));
				return strResult;
			}
		}
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// Returns the string as is. The format is not used, and ToString(provider) on a string
			// returns it unchanged.
			return this.Value.ToString(provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Wraps an int; it formats the same way as CByte.
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CInt : CGenericObject<int>
	{
		#region Implementation of IValue
		
		public override string Value { get { return this.TypedValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// The caller's format applies, so 1234 with "D6" gives "001234".
			return this.TypedValue.ToString(format, provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Int array formatted as space-separated invariant numbers.
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CIntArray : CArray<int>
	{
		#region Implementation of IValue
		
		/// <summary>
		/// Numbers are joined by single spaces, so {1, 23} gives "1 23" and {12, 3} gives "12 3".
		/// </summary>
		public override string Value
		{ 
			get 
			{ 
				// The array is sized from the input first, so an empty input yields an empty
				// string and a null input throws at Length.
				var strings = new string[this.TypedValue.Length];
				for (var i = 0; i < this.TypedValue.Length; i++)
				{
					strings[i] = this.TypedValue[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
				}

				return string.Join(" ", strings);
			}
		}
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// The format is ignored; the joined numbers are returned unchanged.
			return this.Value.ToString(provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Wraps a long; Value and ToFormattedString behave as they do for CInt.
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CLong : CGenericObject<long>
	{
		#region Implementation of IValue
		
		public override string Value { get { return this.TypedValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.TypedValue.ToString(format, provider);
		}
		#endregion
	}
	
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CLongArray : CArray<long>
	{
		#region Implementation of IValue
		
		/// <summary>
		/// Numbers are joined by single spaces, e.g. {10, 5} gives "10 5".
		/// </summary>
		public override string Value
		{ 
			get 
			{ 
				var strings = new string[this.TypedValue.Length];
				for (var i = 0; i < this.TypedValue.Length; i++)
				{
					strings[i] = this.TypedValue[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
				
				return string.Join(" ", strings);
			}
		}
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// Ignores the format, as CIntArray does, and returns the space-joined text unchanged.
			return this.Value.ToString(provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Wraps an sbyte. Negative values print with a minus sign, so -5 gives "-5".
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CSByte : CGenericObject<sbyte>
	{
		#region Implementation of IValue
		
		public override string Value { get { return this.TypedValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// A hex format shows the two's-complement bits, so -1 with "X2" gives "FF".
			return this.TypedValue.ToString(format, provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Holds byte elements like CByteArray, so values range from 0 to 255 and print through the
	/// same hex layout.
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CSByteArray : CArray<byte>
	{
		#region Implementation of IValue
		
		public override string Value
		{ 
			get 
			{ 
				var strResult = string.Empty;
				// Produces the same hex output as CByteArray, so {16} gives "0x10".
				this.TypedValue.ToList().ForEach(x => strResult += string.Format("0x{0}", x.ToString("X2")));
				return strResult;
			}
		}
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value.ToString(provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Wraps a short, so -300 prints "-300".
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CShort : CGenericObject<short>
	{
		#region Implementation of IValue
		
		public override string Value { get { return this.TypedValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.TypedValue.ToString(format, provider);
		}
		#endregion
	}
	
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CShortArray : CArray<short>
	{
		#region Implementation of IValue
		
		/// <summary>
		/// Joined by single spaces; negative values keep their minus sign, e.g. {-1, 2} gives
		/// "-1 2".
		/// </summary>
		public override string Value
		{ 
			get 
			{ 
				var strings = new string[this.TypedValue.Length];
				for (var i = 0; i < this.TypedValue.Length; i++)
				{
					strings[i] = this.TypedValue[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
				
				return string.Join(" ", strings);
			}
		}
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// Ignores the format and returns the space-joined text unchanged.
			return this.Value.ToString(provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Wraps a string. Both Value and ToFormattedString return the stored string itself.
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CString : CGenericObject<string>
	{
		#region Implementation of IValue
		
		/// <summary>
		/// string.ToString with a provider returns the same instance. A null TypedValue throws
		/// here.
		/// </summary>
		public override string Value { get { return this.TypedValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			// Ignores the format argument and returns the text as stored.
			return this.TypedValue.ToString(provider);
		}
		#endregion
	}
	
	/// <summary>
	/// Wraps a uint. ToFormattedString passes the format on, so 4294967295 with "X" gives
	/// "FFFFFFFF".
	/// </summary>
	[DataContract]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
	public class CUInt : CGenericObject<uint>
	{
		#region Implementation of IValue
		
		public override string Value { get { return this.TypedValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
		public override string DefaultUnit { get { return String.Empty; } }
		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.TypedValue.ToString(format, provider);
		}
		#endregion
	}
}
