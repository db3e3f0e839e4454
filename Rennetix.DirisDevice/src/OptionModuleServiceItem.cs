/*
 * Pairs a base service name with the zero-based instance index written to the third register of a
 * recording entry.
 */
using System;

namespace Rennetix.DirisDevice
{
	public class OptionModuleServiceItem
	{
		public OptionModuleServiceItem(string serviceName, UInt16 instanceIndex)
		{
			ServiceName = serviceName;
			InstanceIndex = instanceIndex;
		}
		public string ServiceName { get; set; }
		public UInt16 InstanceIndex { get; set; }
	}
}
