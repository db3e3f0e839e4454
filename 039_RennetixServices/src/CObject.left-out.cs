/*
 * Abstract bases for values that wrap one object of type T, or an array of T, in a serialized
 * TypedValue property.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	[DataContract]
	public abstract class CObject : CValue
	{
		
	}
	[DataContract]
	public abstract class CGenericObject<T> : CObject
	{
		#region Declaration des attributs
		
		[DataMember]
		public T TypedValue { get; set; }
		#endregion
	}
	[DataContract]
	public abstract class CArray<T> : CObject
	{
		#region Declaration des attributs
		
		[DataMember]
		public T[] TypedValue { get; set; }
		#endregion
	}
}
