/*
 * Serialisable impulse counter with a running total, a name, a unit and an enabled flag. A fresh
 * counter is disabled, with a zero total and empty strings. The copy constructor builds a separate
 * counter from another one.
 */
namespace Rennetix.Services
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible" )]
    [System.Runtime.Serialization.DataContract]
    public class CImpulseCounter
    {
        long m_TotalValue;
        string m_Name;
        string m_Unit;
        bool m_Enable;

        public CImpulseCounter()
        {
            // Strings start empty rather than null, so readers of Name and Unit get a usable
            // string on a new counter.
            m_TotalValue = 0;
            m_Name = "";
            m_Unit = "";
            m_Enable = false;
        }

        /// <summary>
        /// Copy constructor takes TotalValue, Name, Unit and Enable from the given counter.
        /// Throws on a null argument.
        /// </summary>
        public CImpulseCounter(CImpulseCounter cIC)
        {
            // Goes through the property setters, which assign directly. Since strings are
            // immutable, later changes to either counter do not affect the other.
            TotalValue      = cIC.TotalValue;
            Name            = cIC.Name;
            Unit            = cIC.Unit;
            Enable          = cIC.Enable;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TotalValue
        {
            get { return m_TotalValue; }
            set { m_TotalValue = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enable
        {
            get { return m_Enable; }
            set { m_Enable = value; }
        }
    }

}
