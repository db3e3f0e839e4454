/*
 * Holds a branch architecture setup and the lists of CT counts each panel board may choose from.
 * The setup is made of a panel board count, a CT type and CT counts for PB-1 and PB-2. The
 * constructor and the NumberOfPanelBoard setter rebuild both lists. The PBOneCTCount setter
 * rebuilds only the PB-2 list, because that list depends on the PB-1 count. Chosen counts are
 * never checked against the lists, and the text members return empty strings.
 */
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentBranchArchitectureBCMS : CCfgSectionContentBase, ICfgSectionContentBranchArchitecture
    {

        /// <summary>
        /// Prefix for each EnumStringId in the lists; appending the enum member name turns CT12
        /// into BCMSCTNumber_CT12.
        /// </summary>
        protected const string SolidCoreCTStr = "BCMSCTNumber_";

        /// <summary>
        /// Backing field, so that the NumberOfPanelBoard setter can rebuild both lists on every
        /// assignment.
        /// </summary>
        private BCMSNoPanelBoard numberOfPanelBoard;

        /// <summary>
        /// Backing field, so that the PBOneCTCount setter can rebuild the PB-2 list.
        /// </summary>
        private BCMSCTNumber pbOneCTCount;


        /// <summary>
        /// Builds both lists from the default field values, so neither list is null after
        /// construction, even before any property is set.
        /// </summary>
        public CSectionContentBranchArchitectureBCMS()
        {
            AssignAvailablePBOneCT();
            AssignAvailablePBTwoCT();
        }

        #region ICfgSectionContentBranchArchitecture Members

        /// <summary>
        /// Each assignment replaces both available lists with new instances, so a reference taken
        /// to an earlier list no longer reflects this object. PBOneCTCount and PBTwoCTCount keep
        /// their values even if the new lists no longer offer them.
        /// </summary>
        [DataMember]
        public BCMSNoPanelBoard NumberOfPanelBoard
        {
            get
            {
                return numberOfPanelBoard;
            }
            set
            {
                numberOfPanelBoard = value;

                AssignAvailablePBOneCT();

                AssignAvailablePBTwoCT();
            }
        }

        [DataMember]
        public BCMSCTType TypeOfCT { get; set; }

        /// <summary>
        /// Each assignment rebuilds only AvailablePBTwoCT; PBTwoCTCount keeps its value even if the
        /// new list no longer offers it.
        /// </summary>
        [DataMember]
        public BCMSCTNumber PBOneCTCount
        {
            get
            {
                return pbOneCTCount;
            }
            set
            {
                pbOneCTCount = value;
                AssignAvailablePBTwoCT();
            }
        }

        /// <summary>
        /// A list assigned here directly is replaced by the next constructor run or
        /// NumberOfPanelBoard assignment.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailablePBOneCT { get; set; }

        [DataMember]
        public BCMSCTNumber PBTwoCTCount { get; set; }

        /// <summary>
        /// Replaced whenever NumberOfPanelBoard or PBOneCTCount is assigned.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailablePBTwoCT { get; set; }

        /// <summary>
        /// Always an empty string; the settings are carried by the properties, not by a text value.
        /// </summary>
        public override string Value
        {
            get
            {
                // Return the value as string
                var value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores format and provider and returns Value, so the result is empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        #endregion

        #region IValue Members


        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Assign the available PB-1 CT
        /// </summary>
        private void AssignAvailablePBOneCT()
        {
            // Each call allocates a new list rather than clearing the old one.
            this.AvailablePBOneCT = new List<EnumValue>();

            // Value holds the count itself, here 12, while EnumStringId carries the enum member
            // name. The five counts from 12 to 36 are offered for every panel board setting.
            this.AvailablePBOneCT.Add(new EnumValue() { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12.ToString() });
            this.AvailablePBOneCT.Add(new EnumValue() { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18.ToString() });
            this.AvailablePBOneCT.Add(new EnumValue() { Value = 24, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT24.ToString() });
            this.AvailablePBOneCT.Add(new EnumValue() { Value = 30, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT30.ToString() });
            this.AvailablePBOneCT.Add(new EnumValue() { Value = 36, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT36.ToString() });

            // With one panel board, PB-1 may also take 42 to 72 in steps of 6, giving eleven
            // entries in all; any other setting stops at 36 with five entries.
            if (this.NumberOfPanelBoard == BCMSNoPanelBoard.One)
            {
                this.AvailablePBOneCT.Add(new EnumValue() { Value = 42, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT42.ToString() });
                this.AvailablePBOneCT.Add(new EnumValue() { Value = 48, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT48.ToString() });
                this.AvailablePBOneCT.Add(new EnumValue() { Value = 54, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT54.ToString() });
                this.AvailablePBOneCT.Add(new EnumValue() { Value = 60, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT60.ToString() });
                this.AvailablePBOneCT.Add(new EnumValue() { Value = 66, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT66.ToString() });
                this.AvailablePBOneCT.Add(new EnumValue() { Value = 72, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT72.ToString() });
            }
        }

        /// <summary>
        /// Assign the available PB-2 CT
        /// </summary>
        private void AssignAvailablePBTwoCT()
        {
            this.AvailablePBTwoCT = new List<EnumValue>();

            // A single panel board leaves PB-2 with only the none entry, whose Value is 0.
            if (this.NumberOfPanelBoard == BCMSNoPanelBoard.One)
            {
                this.AvailablePBTwoCT.Add(new EnumValue() { Value = 0, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CTNone.ToString() });
            }
            else
            {
                // Otherwise PB-2 offers every count from 12 up to and including the PB-1 count;
                // for example, CT24 on PB-1 yields 12, 18 and 24. A PB-1 count with no case here,
                // such as CT42, leaves the list empty.
                switch (this.PBOneCTCount)
                {
                    case BCMSCTNumber.CT12:
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12.ToString() });
                        break;
                    case BCMSCTNumber.CT18:
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18.ToString() });
                        break;
                    case BCMSCTNumber.CT24:
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 24, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT24.ToString() });
                        break;
                    case BCMSCTNumber.CT30:
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 24, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT24.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 30, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT30.ToString() });
                        break;
                    case BCMSCTNumber.CT36:
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 12, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT12.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 18, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT18.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 24, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT24.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 30, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT30.ToString() });
                        this.AvailablePBTwoCT.Add(new EnumValue() { Value = 36, EnumStringId = SolidCoreCTStr + BCMSCTNumber.CT36.ToString() });
                        break;
                }
            }
        }

        #endregion
    }
}
