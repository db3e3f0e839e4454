/*
 * Adds a settable Third value to the two-value Tuple; the full constructor hands the first two
 * values to the base.
 */
namespace System.Collections.Generic
{
    public class Tuple<T, T2, T3> : Tuple<T, T2>
    {
        public Tuple() { }
        public Tuple(T first, T2 second, T3 third)
            : base(first, second)
        {
            this.Third = third;
        }
        T3 m_Third;
        public T3 Third
        {
            get { return m_Third; }
            set { m_Third = value; }
        }
    }
}
