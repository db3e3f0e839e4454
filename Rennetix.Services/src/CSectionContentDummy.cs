/*
 * Supplies a configuration section with no settings of its own: Value, DefaultUnit and
 * ToFormattedString each return an empty string, the last ignoring its format and provider.
 */
using System;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;
namespace Rennetix.Services
{
    /// <summary>
    /// A class that implements a dummy configuration section
    /// used mainly for testing.
    /// </summary>
    [DataContract]
    public class CSectionContentDummy : CCfgSectionContentBase,
                                        ICfgSectionContentDummy
    {
        #region Construction

        /// <summary>
        /// Has nothing to initialize, since the class declares no state.
        /// </summary>
        public CSectionContentDummy()
        {
        }
        #endregion

        #region IValue members
        public override string Value
        {
            get { return string.Empty; }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return string.Empty;
        }
        #endregion
    }
}
