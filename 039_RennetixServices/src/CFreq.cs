/*
 * Holds a frequency in hertz as a double and exposes it through CValue, with a derived reading in
 * hundredths of a hertz. Text output uses the raw value, while Equals compares values rounded to
 * one decimal, so display and equality use different precision.
 */
using System;

using Ixvetia.Common.Misc.Extensions;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CFreq : CValue, IFreq
    {
        double m_Hz;

        #region Constructeur
        public CFreq()
            : base()
        {
        }
        public CFreq(string hz)
        {
            // Parses with the invariant culture, so "50.02" reads the same whatever the machine's
            // decimal separator.
            m_Hz = Convert.ToDouble(hz, CultureInfo.InvariantCulture);
        }

        public CFreq(double hz)
        {
            m_Hz = hz;
        }
        #endregion

        #region Gestion des propriétés
        [DataMember]
        public double Hz
        {
            get { return m_Hz; }
            set { m_Hz = value; }
        }
        #endregion

        #region Implementation de IFreq

        [System.Xml.Serialization.XmlIgnore]
        public double CentiHz
        {
            // Multiplies by 100, so 50.02 Hz gives about 5002. Floating-point error can leave a
            // small fraction.
            get { return m_Hz * 100.0; }
        }

        #endregion

        #region Implementation de IValue

        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultUnit
        {
            get { return "Hz"; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            // Prints at full precision in the invariant culture, so 50.02 prints "50.02".
            get { return this.Hz.ToString(CultureInfo.InvariantCulture); }
        }

        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            return this.Hz.ToString(format, provider);
        }

        public override bool Equals(object obj)
        {
            bool value = false;
            CFreq frequencevalue = obj as CFreq;
            // Rounds to one decimal, so 50.04 and 49.96 both give 50.0 and compare equal, while
            // 50.06 gives 50.1.
            Func<CFreq, double> InvolvedFrequence = (e) => Math.Round(e.Hz, 1);
            // Null or any object that is not a CFreq gives false. A CFreqMinMax counts as a CFreq
            // here.
            if (frequencevalue != null)
                value = InvolvedFrequence(frequencevalue) == InvolvedFrequence(this);
            return value;
        }
        #endregion
    }
}
