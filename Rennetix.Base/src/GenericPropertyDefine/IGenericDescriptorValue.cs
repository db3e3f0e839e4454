/*
 * Gets a property's value on a component from that property's descriptor.
 */
namespace Rennetix.Base.GenericPropertyDefine
{
	using System.ComponentModel;

	public interface IGenericDescriptorValue
	{
		object GetValue(PropertyDescriptor pd, object component);

	}
}
