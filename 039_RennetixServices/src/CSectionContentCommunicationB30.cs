/*
 * Holds serial communication settings as data-contract properties, each backed by a private field:
 * a slave address, baud rate, stop bits, parity, a communication mode, a selected channel and a
 * subnetwork number. The constructor fills the baud-rate, parity and stop-bit option lists. Each
 * entry pairs an enum's integer value with a prefixed member-name string id. InitializeValidation
 * adds range rules for the slave address and subnetwork after the base class's rules.
 * CSectionContentCommunicationD30 derives from this class to tighten and extend those rules.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
	[DataContract]
    public class CSectionContentCommunicationB30 : CCfgSectionContentBase, Setup.ICfgSectionContentCommunication
    {
        #region Constant strings

        /// <summary>
        /// These are protected so derived sections can build ids with the same prefixes; an id is
        /// the prefix plus the enum member name, for example "Parity_Odd".
        /// </summary>
        protected const string StopBitsStr = "StopBits_";
        protected const string BaudRateStr = "BaudRate_";
        protected const string ParityStr = "Parity_";

        #endregion

        #region Members

        /// <summary>
        /// These are the backing fields for the properties below. The getters and setters read and
        /// write them with no checks, so range limits exist only as the rules registered in
        /// InitializeValidation.
        /// </summary>
        private Byte m_CommunicationSlaveAddress;
        private BaudRate m_CommunicationBaudRate;
        private StopBits m_CommunicationStopBit;
        private Parity m_CommunicationParity;
		
        private CommunicationType m_CommunicationMode;
        private int m_ChannelSelected;
        private int m_SubNetwork;
        private IList<EnumValue> m_AvailableStopBit;
        private IList<EnumValue> m_AvailableParity;
        private IList<EnumValue> m_AvailableBaudRate;
        private IList<Int32> m_AvailableChannelSelected;
        #endregion

        #region Properties
		[DataMember]
        public Byte CommunicationSlaveAddress
        {
            get { return m_CommunicationSlaveAddress; }
            set { m_CommunicationSlaveAddress = value; }
        }

		[DataMember]
		public BaudRate CommunicationBaudRate
        {
            get { return m_CommunicationBaudRate; }
            set { m_CommunicationBaudRate = value; }
        }

		[DataMember]
		public StopBits CommunicationStopBit
        {
            get { return m_CommunicationStopBit; }
            set { m_CommunicationStopBit = value; }
        }

		[DataMember]
		public Parity CommunicationParity
        {
            get { return m_CommunicationParity; }
            set { m_CommunicationParity = value; }
        }

		[DataMember]
		public CommunicationType CommunicationMode
        {
            get { return m_CommunicationMode; }
            set { m_CommunicationMode = value; }
        }

		[DataMember]
		public int ChannelSelected
        {
            get { return m_ChannelSelected; }
            set { m_ChannelSelected = value; }
        }

		[DataMember]
		public int SubNetwork
        {
            get { return m_SubNetwork; }
            set { m_SubNetwork = value; }
        }

		[DataMember]
        public IList<EnumValue> AvailableStopBit
        {
            get { return m_AvailableStopBit; }
            set { m_AvailableStopBit = value; }
        }

		[DataMember]
        public IList<EnumValue> AvailableParity
        {
            get { return m_AvailableParity; }
            set { m_AvailableParity = value; }
        }

		[DataMember]
        public IList<EnumValue> AvailableBaudRate
        {
            get { return m_AvailableBaudRate; }
            set { m_AvailableBaudRate = value; }
        }

		[DataMember]
        public IList<Int32> AvailableChannelSelected
        {
            get { return m_AvailableChannelSelected; }
            set { m_AvailableChannelSelected = value; }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// Fills the three option lists. A derived constructor such as D30's runs this first, so
        /// derived sections get the same lists. Each Assign call replaces its list, so calling one
        /// again does not duplicate entries.
        /// </summary>
        public CSectionContentCommunicationB30()
        {
            AssignAvailableBaudRate();
            AssignAvailableParity();
            AssignAvailableStopBit();
        }

        #endregion


        #region ICfgSectionNode Members

        public override void InitializeValidation()
        {
            // The base rules are registered first. D30 relies on this order, because it removes
            // the slave-address rule set below and sets its own.
            base.InitializeValidation();

            // The slave address is bounded by 1 and 247, and the same bounds are passed as strings
            // as arguments for SlaveAddressErrorMessage.
            ValidationManager.SetRuleFor(() => CommunicationSlaveAddress,
                                         new RangeValidator<Byte>(1, 247),
										 "SlaveAddressErrorMessage",
										 new List<String> { 1.ToString(), 247.ToString() });

            // SubNetwork is an int but is bounded by 0 and 255, the range of a single byte.
            ValidationManager.SetRuleFor(() => SubNetwork,
                                         new RangeValidator<Int32>(0, 255),
										 "SubNetworkErrorMessage",
										 new List<String> { 0.ToString(), 255.ToString() });
        }

		public void AssignAvailableStopBit()
		{
			AvailableStopBit = new List<EnumValue>();

			// Only One and Two are offered, giving Values 1 and 2 in System.IO.Ports.StopBits,
			// with ids "StopBits_One" and "StopBits_Two".
			AvailableStopBit.Add(new EnumValue() { Value = (Int32)System.IO.Ports.StopBits.One, EnumStringId = StopBitsStr + System.IO.Ports.StopBits.One.ToString() });
			AvailableStopBit.Add(new EnumValue() { Value = (Int32)System.IO.Ports.StopBits.Two, EnumStringId = StopBitsStr + System.IO.Ports.StopBits.Two.ToString() });
		}

		public void AssignAvailableParity()
		{
			AvailableParity = new List<EnumValue>();

			// None, Odd and Even give Values 0, 1 and 2; Mark and Space are not offered.
			AvailableParity.Add(new EnumValue() { Value = (Int32)System.IO.Ports.Parity.None, EnumStringId = ParityStr + System.IO.Ports.Parity.None.ToString() });
			AvailableParity.Add(new EnumValue() { Value = (Int32)System.IO.Ports.Parity.Odd, EnumStringId = ParityStr + System.IO.Ports.Parity.Odd.ToString() });
			AvailableParity.Add(new EnumValue() { Value = (Int32)System.IO.Ports.Parity.Even, EnumStringId = ParityStr + System.IO.Ports.Parity.Even.ToString() });
		}

		public void AssignAvailableBaudRate()
		{
			AvailableBaudRate = new List<EnumValue>();

			// There are eight rates from 1200 to 115200, each stored as the BaudRate enum's
			// integer with an id such as "BaudRate_Baud1200".
			AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud1200, EnumStringId = BaudRateStr + BaudRate.Baud1200.ToString() });
			AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud2400, EnumStringId = BaudRateStr + BaudRate.Baud2400.ToString() });
			AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud4800, EnumStringId = BaudRateStr + BaudRate.Baud4800.ToString() });
			AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud9600, EnumStringId = BaudRateStr + BaudRate.Baud9600.ToString() });
			AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud19200, EnumStringId = BaudRateStr + BaudRate.Baud19200.ToString() });
			AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud38400, EnumStringId = BaudRateStr + BaudRate.Baud38400.ToString() });
			AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud57600, EnumStringId = BaudRateStr + BaudRate.Baud57600.ToString() });
			AvailableBaudRate.Add(new EnumValue() { Value = (Int32)Services.BaudRate.Baud115200, EnumStringId = BaudRateStr + BaudRate.Baud115200.ToString() });
		}

        #endregion

        #region IFormattedValue Members

        public override string Value
        {
            get
			{
				// Returns an empty string whatever the settings; ToFormattedString below ignores
				// its format and provider and returns this value too.
				return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

		public override string DefaultUnit
		{
			get
			{
				return string.Empty;
			}
		}

        public override string ToFormattedString(String format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }    
}
