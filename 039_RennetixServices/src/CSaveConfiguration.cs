/*
 * Value type with no content: Value, DefaultUnit and ToFormattedString each throw
 * NotSupportedException, so code that formats or displays CValue instances must not reach them for
 * this class.
 */
using System;

namespace Rennetix.Services
{
    public class CSaveConfiguration : CValue
    {
        public override string Value
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            throw new NotSupportedException();
        }
    }
}
