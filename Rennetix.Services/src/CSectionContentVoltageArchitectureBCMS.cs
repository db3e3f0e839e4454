/*
 * Holds the BCMS voltage architecture setup and keeps the list of voltage options on offer in step
 * with the panel board count. The constructor and the NumberOfPanelBoard setter each rebuild that
 * list, while VoltageOption itself is never checked against it. The other members are plain flags
 * and a frequency option, and the text members return empty strings.
 */
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A class that implements the SetupBCMS - Voltage Architecture setup.
    /// 
    /// As used in service layer configuration file.
    /// </summary>
    [DataContract]
    public class CSectionContentVoltageArchitectureBCMS : CCfgSectionContentBase, ICfgSectionContentVoltageArchitecture
    {

        /// <summary>
        /// Prefix for each EnumStringId; appending the enum member name gives, for example,
        /// VoltageOption_Basic.
        /// </summary>
        protected const string VoltageOptionStr = "VoltageOption_";

        private BCMSNoPanelBoard numberOfPanelBoard;

        /// <summary>
        /// Builds the option list from the default panel board value, so it is not null after
        /// construction.
        /// </summary>
        public CSectionContentVoltageArchitectureBCMS()
        {
            AssignAvailableVoltageOption();
        }

        #region ICfgSectionContentVoltageArchitecture Members

        [DataMember]
        public BCMSNoPanelBoard NumberOfPanelBoard
        {
            get
            {
                return numberOfPanelBoard;
            }
            // Each assignment replaces the option list with a new instance and leaves
            // VoltageOption unchanged.
            set
            {
                numberOfPanelBoard = value;

                AssignAvailableVoltageOption();
            }
        }

        [DataMember]
        public BCMSVoltageOption VoltageOption { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableVoltageOption { get; set; }

        [DataMember]
        public BCMSFrequencyOption IsSetFiftyHz { get; set; }

        [DataMember]
        public bool IsKWinHundredth { get; set; }

        [DataMember]
        public bool IsSetHighVoltageBoard { get; set; }

        public override string Value
        {
            get
            {
                // Return the value as string
                var value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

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
        /// Assign the available Voltage option
        /// </summary>
        private void AssignAvailableVoltageOption()
        {
            // Entry Values are the enum's own numeric values, unlike the CT lists, which store
            // counts. With two panel boards the list has four entries, with TwoVoltageForEachPanel
            // third. Any other setting yields three entries, and the switched option always comes
            // last.
            this.AvailableVoltageOption = new List<EnumValue>();
            this.AvailableVoltageOption.Add(new EnumValue() { Value = (int)BCMSVoltageOption.Basic, EnumStringId = VoltageOptionStr + BCMSVoltageOption.Basic.ToString() });
            this.AvailableVoltageOption.Add(new EnumValue() { Value = (int)BCMSVoltageOption.OneVoltageToBothPanels, EnumStringId = VoltageOptionStr + BCMSVoltageOption.OneVoltageToBothPanels.ToString() });
            if (this.NumberOfPanelBoard == BCMSNoPanelBoard.Two)
            {
                this.AvailableVoltageOption.Add(new EnumValue() { Value = (int)BCMSVoltageOption.TwoVoltageForEachPanel, EnumStringId = VoltageOptionStr + BCMSVoltageOption.TwoVoltageForEachPanel.ToString() });
            }
            this.AvailableVoltageOption.Add(new EnumValue() { Value = (int)BCMSVoltageOption.TwoSwitchedVoltageForEachPanel, EnumStringId = VoltageOptionStr + BCMSVoltageOption.TwoSwitchedVoltageForEachPanel.ToString() });
        }
        #endregion
    }
}
