/*
 * Configuration section for voltage architecture: panel board count, voltage option, frequency
 * option, and the kW-in-hundredths and high-voltage-board flags. The list of voltage options
 * offered depends on the panel board count and is rebuilt in the constructor and whenever that
 * count is set, so it follows the current count. Its CValue members return empty text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Globalization;
using System.Resources;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentVoltageArchitectureBCMS : CCfgSectionContentBase, ICfgSectionContentVoltageArchitecture, ICfgSectionGeneralArchitecture, ICfgSectionGeneralSettings 
    {
        protected const String VoltageOptionStr = "VoltageOption_";
        /// <summary>
        /// Backing field so the setter can rebuild the available options after each change.
        /// </summary>
        private BCMSNoPanelBoard numberOfPanelBoard;

        public CSectionContentVoltageArchitectureBCMS()
        {
            AssignAvailableVoltageOption();
        }
        #region ICfgSectionContentVoltageArchitecture

        [DataMember]
        public BCMSNoPanelBoard NumberOfPanelBoard
        {
            get { return numberOfPanelBoard; }
            set 
            { 
                numberOfPanelBoard = value;
                // Rebuilt on every set, even to the same count; the chosen VoltageOption is left
                // as it was.
                AssignAvailableVoltageOption();
            }
        }

        [DataMember]
        public BCMSVoltageOption VoltageOption { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableVoltageOption { get; set; }

        [DataMember]
        public BCMSFrequencyOption IsSetFiftyHz { get; set; }

        #endregion

        #region ICfgSectionGeneralArchitecture

        [DataMember]
        public Boolean IsKWinHundredth {get; set;}

        #endregion

        #region ICfgSectionGeneralSettings

        [DataMember]
        public Boolean IsSetHighVoltageBoard { get; set; }


        #endregion ICfgSectionGeneralSettings

        /// <summary>
        /// Not used, but must be implemented as "CCfgSectionContentBase" has "override" on it
        /// </summary>
        public override string Value
        {
            get
            {
                String s = String.Empty;
                return s.ToString(CultureInfo.InvariantCulture);
            }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Starts from a new list each call, so options never pile up. With count Two the list is
        /// Basic, OneVoltageToBothPanels, TwoVoltageForEachPanel, TwoSwitchedVoltageForEachPanel;
        /// with any other count the third is left out, giving three entries.
        /// </summary>
        private void AssignAvailableVoltageOption()
        {
            AvailableVoltageOption = new List<EnumValue>();
            AvailableVoltageOption.Add(new EnumValue { Value = (int)BCMSVoltageOption.Basic, EnumStringId = VoltageOptionStr + BCMSVoltageOption.Basic.ToString() });
            AvailableVoltageOption.Add(new EnumValue { Value = (int)BCMSVoltageOption.OneVoltageToBothPanels, EnumStringId = VoltageOptionStr + BCMSVoltageOption.OneVoltageToBothPanels.ToString() });
            // Only this option depends on the count, and it is inserted third so the other options
            // keep their relative order.
            if (NumberOfPanelBoard == BCMSNoPanelBoard.Two)
                AvailableVoltageOption.Add(new EnumValue { Value = (int)BCMSVoltageOption.TwoVoltageForEachPanel, EnumStringId = VoltageOptionStr + BCMSVoltageOption.TwoVoltageForEachPanel.ToString() });
            AvailableVoltageOption.Add(new EnumValue { Value = (int)BCMSVoltageOption.TwoSwitchedVoltageForEachPanel, EnumStringId = VoltageOptionStr + BCMSVoltageOption.TwoSwitchedVoltageForEachPanel.ToString() });
        }
    }
}
