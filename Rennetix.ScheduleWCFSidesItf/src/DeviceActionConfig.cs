using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// Parent of driver action : Digital Output, External Read, External Radio Copy, External Write
	/// </summary>
	[DataContract]
	public abstract class DeviceActionConfig : ActionConfig
	{
		/// <summary>
		/// SiteId and DeviceId are part of ToString. ServiceAssembly is excluded from XML
		/// serialization and, having no DataMember attribute, from the data contract as well.
		/// </summary>
		[DataMember] public long SiteId { get; set; }
		[DataMember] public string DeviceId { get; set; }
		[DataMember] public string DriverId { get; set; }
		[XmlIgnore]
		public Assembly ServiceAssembly { get; set; }

		public override string ToString()
		{
			return string.Format("{0}::SiteId={1}::DeviceId={2}",
				base.ToString(), SiteId, DeviceId);
		}
	}
}
