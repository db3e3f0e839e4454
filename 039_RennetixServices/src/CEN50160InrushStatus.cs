/*
 * Wraps an EN50160InrushStatus as a data-contract value object exposed through the
 * EN50160InrushStatus property. Text and formatted text are delegated to the wrapped status, and
 * the unit is empty.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Rennetix.Services.Quality;

namespace Rennetix.Services
{
    [DataContractAttribute()]
    public class CEN50160InrushStatus : CValue, IEN50160InrushStatus
    {
        [DataMemberAttribute()]
        public EN50160InrushStatus EN50160InrushStatus
        {
            get
            {
                return m_inrushStatus;
            }
            set
            {
                m_inrushStatus = value;
            }
        }

        private EN50160InrushStatus m_inrushStatus;

        public CEN50160InrushStatus()
        {
        }

        /// <summary>
        /// Stores the given status unchanged. The parameterless constructor instead leaves the
        /// field at its default.
        /// </summary>
        public CEN50160InrushStatus(EN50160InrushStatus inrushStatus)
        {
            m_inrushStatus = inrushStatus;
        }

        public override string Value
        {
            get
            {
                return this.m_inrushStatus.ToString();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Format and provider are forwarded to the wrapped status, so its ToString overload
            // decides the output.
            return this.m_inrushStatus.ToString(format, provider);
        }

    }
}
