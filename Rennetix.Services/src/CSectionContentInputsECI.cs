/*
 * Configuration section that holds the list of CSectionContentInputECI entries and offers a
 * read-only view of it. Replacing the list and taking the view both lock on the instance, and the
 * text members return empty strings.
 */
using Rennetix.Services.Setup;
using Ixvetia.Validation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CSectionContentInputsECI : CCfgSectionContentBase, ICfgSectionContentInputs
    {
        /// <summary>
        /// The constructor replaces this initial list at once, assigning another empty list through
        /// the setter.
        /// </summary>
        List<CSectionContentInputECI> _inputs = new List<CSectionContentInputECI>();

        public CSectionContentInputsECI()
        {
            Inputs = new List<CSectionContentInputECI>();
        }
        [System.Runtime.Serialization.DataMemberAttribute]
        public List<CSectionContentInputECI> Inputs
        {
            get
            {
                return _inputs;
            }
            set
            {
                // Takes the same lock as ReadOnlyInputs, so a reader wraps either the old list or
                // the new one.
                lock (this)
                {
                    _inputs = value;
                }
            }
        }

        public ReadOnlyCollection<CSectionContentInputECI> ReadOnlyInputs
        {
            get
            {
                lock (this)
                {
                    // AsReadOnly wraps the current list without copying it. Later additions to
                    // that list show through the wrapper, but a later swap of Inputs does not.
                    return this.Inputs.AsReadOnly();
                }
            }
        }

        public override string Value
        {
            get
            {
                return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }
}
