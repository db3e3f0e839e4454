/*
 * Exposes a nullable date through IValue, so having no date is a valid state.
 */
using System;

namespace Rennetix.Services
{
    public interface IDateTime : IValue
    {
        DateTime? DateTimeValue { get; }
    }
}
