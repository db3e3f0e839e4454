/*
 * Holds a site's name, numeric identifier and IP address as data-contract members, raising
 * SiteChanged when a setter stores a different value. GetValidationError filters a property name
 * against ValidatedProperties and dispatches to a private check that returns a localized message,
 * or null when the value is valid.
 */
using System;
using System.Runtime.Serialization;
using System.Net;
using System.Diagnostics;

namespace Rennetix.Model.Base
{
	[DataContract()]
	public class SiteModelBase : Rennetix.Base.Model.ModelBase
	{        
		private string m_Name;
		[DataMember()]
		public String Name
		{
		  get { return this.m_Name; }
		  // String != compares contents, so assigning an equal name raises no event.
		  set { if ( this.m_Name != value ) { this.m_Name = value; this.NotifySiteChangedEvent(); }}
		}

		private long m_siteId;
		[DataMember()]
		public Int64 SiteId
		{
		  get { return this.m_siteId; }
          set
          {
            if (!(this.m_siteId == value))
            {
              this.m_siteId = value;
              this.NotifySiteChangedEvent();
            }
          }
		}

        private string m_ipAddress;
        [DataMember()]
        public string IpAddress
        {
          get { return this.m_ipAddress; }
          set { if (this.m_ipAddress != value) { this.m_ipAddress = value; this.NotifySiteChangedEvent(); } }
        }

    public event EventHandler SiteChanged;
        private void NotifySiteChangedEvent()
        {
            if (this.SiteChanged != null)
            {
                // No event data is passed, so handlers must re-read the properties they need.
                SiteChanged(this, null);
            }
        }

#region ValidateProperties

    protected override string[] ValidatedProperties
    {
        get
        {
            return new string[] { "SiteName", "IpAddress" };
        }
    }

    protected override string GetValidationError(string propertyName)
    {
        // Names outside the list yield null, meaning no error, so the default branch is reached
        // only if this list and the switch cases diverge.
        if (Array.IndexOf(this.ValidatedProperties, propertyName) < 0)
            return null;

        string strError = null;
        switch (propertyName)
        {
            case "SiteName":
                strError = this.ValidateSiteName();
                break;
            case "IpAddress":
                strError = this.ValidateIpAddress();
                break;
            default:
                Debug.Fail("Unexpected property being validated on Site: " + propertyName);
                break;
        }
        return strError;
    }

    private string ValidateIpAddress()
    {
        string strError = null;

        IPAddress addr;
        // Null is rejected before parsing; any text that IPAddress.TryParse accepts, IPv4 or IPv6,
        // passes, and the parsed value is discarded.
        if (this.IpAddress == null || !IPAddress.TryParse(this.IpAddress, out addr))
        {
            return Rennetix.Model.Base.Properties.Strings.SiteModelBase_InvalidIpAddress;
        }

        return strError;
    }

    private string ValidateSiteName()
    {
        string strError = null;
        // Null and empty names fail; a name made only of spaces passes.
        if (this.Name == null || this.Name.Length == 0)
        {
            strError = Rennetix.Model.Base.Properties.Strings.SiteModelBase_NAME_LENGTH;
        }
        return strError;
    }

#endregion

        public override string ToString()
        {
            return string.Format("[SiteId={0}::IpAddress={1}]", this.SiteId, this.IpAddress);     
        }
	}
}
