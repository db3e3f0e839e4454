/*
 * Holds the top synchro setup for G50 products as pairs of source and period, one pair each for
 * device synchronisation, the product history logger and the AVG top synchro. It also holds a list
 * of sources to choose from. InitializeValidation first runs the base setup and then registers
 * range rules for the device synchronisation and history logger periods. The AVG period gets no
 * rule here, and the text members return empty strings.
 */
using Ixvetia.Validation;
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A class that implements the SNTP/Date&Time - Top Synchro(s) setup
    /// for G50 products
    /// 
    /// As used in service layer configuration file.
    /// </summary>
    [DataContract]
    public class CSectionContentSNTPTopSynchrosG50 : CCfgSectionContentBase, ICfgSectionContentSNTPTopSynchro
    {
        #region Construction

        public CSectionContentSNTPTopSynchrosG50()
        {
        }
        #endregion
        #region ICfgSectionContentSNTPTopSynchro Members

        [DataMember]
        public SynchroSource DevicesSynchronisation { get; set; }
        [DataMember]
        public int DevicesSynchronisationPeriod { get; set; }
        [DataMember]
        public SynchroSource ProductHistoLogger { get; set; }
        [DataMember]
        public int ProductHistoLoggerPeriod { get; set; }
        [DataMember]
        [AttrJBusVersionDependent]
        public SynchroSource AVGTopSynchroSource { get; set; }
        [DataMember]
        [AttrJBusVersionDependent]
        public int AVGTopSynchroPeriod { get; set; }
        /// <summary>
        /// Nothing in this class fills this list, so it is null until a caller assigns it.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSources { get; set; }

        /// <summary>
        /// Each rule pairs a property with a RangeValidator, a message key and its two bounds as
        /// strings. The two periods differ only in their lower bound: DevicesSynchronisationPeriod
        /// starts at 0 while ProductHistoLoggerPeriod starts at 10. So a period of 5 falls inside
        /// the first range but below the second.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Setup 'DevicesSynchronisationPeriod' validator
            ValidationManager.SetRuleFor(() => DevicesSynchronisationPeriod,
                                        new RangeValidator<Int32>(0, 65535),
                                        "DevicesSynchronisationPeriodErrorMessage",
                                        new List<string>()
                                            {
                                                0.ToString(),
                                                65535.ToString()
                                            });

            // Setup 'ProductHistoLoggerPeriod' validator           
            ValidationManager.SetRuleFor(() => ProductHistoLoggerPeriod,
                                        new RangeValidator<Int32>(10, 65535),
                                        "ProductHistoLoggerPeriodErrorMessage",
                                        new List<string>()
                                            {
                                                10.ToString(),
                                                65535.ToString()
                                            });
        }
        #endregion

        #region IValue Members
        /// <summary>
        /// Always empty, so ToFormattedString below also returns empty text, whatever format it is
        /// given.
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

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion

    }
}
