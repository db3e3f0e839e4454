/*
 * Two milliamp input ranges, numbered from 1, so zero names no mode.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    public enum AnalogicalMode
    {
        mA0_20 = 1,
        mA4_20 = 2
    };
}
