/*
 * Adds a settable Second value to the one-value Tuple; the parameterless constructor leaves Second
 * at its default.
 */
namespace System.Collections.Generic
{
    public class Tuple<T, T2> : Tuple<T>
    {
        public Tuple() { }
        public Tuple(T first, T2 second)
            : base(first)
        {
            this.Second = second;
        }
        T2 m_Second;
        public T2 Second
        {
            get { return m_Second; }
            set { m_Second = value; }
        }
    }
}
