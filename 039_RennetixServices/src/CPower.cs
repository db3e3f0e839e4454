/*
 * An abstract CValue base that only subclasses can construct.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	[DataContract]
	public abstract class CPower : CValue
	{
		protected CPower()
		{
		}
	}
}
