/*
 * Defines the base value contract that most interfaces here extend: a string value, a default
 * unit, a last update date, a type name and four formatting overloads. It also adds contracts for
 * a value list, an update call and a count.
 */
using System;
using System.Collections.Generic;

namespace Rennetix.Services
{
    public interface IValue
    {
        string Value { get; }
        string DefaultUnit { get; }
        DateTime LastUpdateDate { get; }
        string ServiceTypeFullName { get; }
        string ToFormattedString();
        string ToFormattedString(string format);
        string ToFormattedString(IFormatProvider provider);
        string ToFormattedString(string format, IFormatProvider provider);
    }

    public interface IValueList : IValue
    {
        IList<IValue> ValueList { get; }
    }

    public interface IProtoValue
    {
        bool UpdateWith(object new_info);
    }

    public interface ICount
    {
        int Count { get; }
    }
}
