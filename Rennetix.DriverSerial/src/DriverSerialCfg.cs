/*
 * Holds the serial line settings for one driver, defaulting to COM1 at 9600 baud with 8 data bits,
 * no parity and one stop bit. DriverSerial copies these settings onto its port. Each property is a
 * DataMember so the settings survive data-contract serialization.
 */
using System;
using System.Linq;
using System.IO.Ports;

using Rennetix.Driver;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Rennetix.DriverSerial
{
	[Serializable] 
	[DataContract]
	public class DriverSerialCfg : DriverCfg
	{
        private string m_sPort = "COM1";
        private int m_iBaudRate = 9600;
        private Parity m_eParity = System.IO.Ports.Parity.None;
        private StopBits m_eStopBits = System.IO.Ports.StopBits.One;
        private UInt32 m_wDataBits = 8;

        public DriverSerialCfg()
	    {
        }
		
		[DataMember]
		    public UInt32 DataBits
		    { 
			    get { return m_wDataBits; } 
			    set { m_wDataBits = value; }
		    }

		[DataMember]
		public int BaudRate
		{ 
			get { return m_iBaudRate; } 
			set { m_iBaudRate = value; }
		}

		[DataMember]
		public Parity Parity
        { 
			get { return m_eParity; } 
			set { m_eParity = value; }
		}

		[DataMember]
		public StopBits StopBits
        { 
			get { return m_eStopBits; } 
			set { m_eStopBits = value; }
		}

		[DataMember]
		public String Port
        { 
			get { return m_sPort; } 
			set { m_sPort = value; }
		}
        #region methode
        /// <summary>
        /// Compares all five settings, with the port name compared case-sensitively. Because it
        /// starts from true, the result is simply their conjunction.
        /// </summary>
        public bool HaveSameConfigurationThan(DriverSerialCfg driverCfg)
        {
            bool result = true;

            result &= (Port == driverCfg.Port)
                    && (StopBits == driverCfg.StopBits)
                    && (Parity == driverCfg.Parity)
                    && (BaudRate == driverCfg.BaudRate)
                    && (DataBits == driverCfg.DataBits);

            return result;
        }
        /// <summary>
        /// The port name serves as the driver identity, the same key DriverSerialMgr uses, so two
        /// configs on one port map to one driver.
        /// </summary>
        public override string GetDriverId()
        {
            return Port;
        }
        #endregion
        #region private method and variable
        #region override methode from object

        public override string ToString()
        {
            return string.Format("Port={0}", m_sPort);
        }

        #endregion
        #endregion

	}//end of DriverSerialCfg
}//end of namespace Rennetix.DriverSerial
