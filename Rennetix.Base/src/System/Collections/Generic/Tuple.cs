/*
 * Mutable tuple classes placed in the System.Collections.Generic namespace. Each level adds one
 * more named slot (First, Second, Third, Fourth) by inheriting from the smaller class and passing
 * the earlier values to the base constructor. Every class has a parameterless constructor and
 * settable properties, so XmlSerializer can build them. The TupleWithoutSerilization family marks
 * every slot with XmlIgnore, so XmlSerializer writes none of their values, and reading one back
 * leaves each slot at its default.
 */
using System;
using System.Xml.Serialization;

namespace System.Collections.Generic
{
    public class Tuple<T>
    {
        public Tuple() { }
        public Tuple(T first)
        {
            this.First = first;
        }
        /// <summary>
        /// Unlike System.Tuple, values can be changed after construction through the setters.
        /// </summary>
        T m_First;
        public T First
        {
            get { return m_First; }
            set { m_First = value; }
        }
    }

    public class Tuple<T, T2, T3, T4> : Tuple<T, T2, T3>
    {
        public Tuple() { }
        /// <summary>
        /// Passes the first three values to the three-slot base constructor, then sets Fourth.
        /// </summary>
        public Tuple(T first, T2 second, T3 third, T4 fourth)
            : base(first, second, third)
        {
            this.Fourth = fourth;
        }
        T4 m_Fourth;
        public T4 Fourth
        {
            get { return m_Fourth; }
            set { m_Fourth = value; }
        }
    }

    public class TupleWithoutSerilization<T>
    {
        public TupleWithoutSerilization() { }
        public TupleWithoutSerilization(T first)
        {
            this.First = first;
        }
        T m_First;
        /// <summary>
        /// Ignored by XmlSerializer, so First is neither written nor read.
        /// </summary>
        [XmlIgnore]
        public T First
        {
            get { return m_First; }
            set { m_First = value; }
        }
    }

    public class TupleWithoutSerilization<T, T2> : TupleWithoutSerilization<T>
    {
        public TupleWithoutSerilization() { }
        /// <summary>
        /// First goes to the base constructor, then this level sets Second; the three- and
        /// four-slot classes chain the same way.
        /// </summary>
        public TupleWithoutSerilization(T first, T2 second)
            : base(first)
        {
            this.Second = second;
        }
        T2 m_Second;

        [XmlIgnore]
        public T2 Second
        {
            get { return m_Second; }
            set { m_Second = value; }
        }
    }
    public class TupleWithoutSerilization<T, T2, T3> : TupleWithoutSerilization<T, T2>
    {
        public TupleWithoutSerilization() { }
        public TupleWithoutSerilization(T first, T2 second, T3 third)
            : base(first, second)
        {
            this.Third = third;
        }
        T3 m_Third;
        [XmlIgnore]
        public T3 Third
        {
            get { return m_Third; }
            set { m_Third = value; }
        }
    }

    public class TupleWithoutSerilization<T, T2, T3, T4> : TupleWithoutSerilization<T, T2, T3>
    {
        public TupleWithoutSerilization() { }
        public TupleWithoutSerilization(T first, T2 second, T3 third, T4 fourth)
            : base(first, second, third)
        {
            this.Fourth = fourth;
        }
        T4 m_Fourth;

        [XmlIgnore]
        public T4 Fourth
        {
            get { return m_Fourth; }
            set { m_Fourth = value; }
        }
    }
}
