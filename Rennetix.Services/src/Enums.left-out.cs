/*
 * Units coded 0 to 13 with no gaps, CustomUnit 12 and None 13; the default value is A.
 */
using System;

namespace Rennetix.Services
{
    public enum AnalogicalIOUnit
    {
        A = 0,
        V = 1,
        W = 2,
        KW = 3, 
        VAR = 4,
        KVAR = 5,
        VA = 6,
        KVA = 7,
        C = 8,
        F = 9,
        mbar = 10 ,
        bar = 11,
        CustomUnit = 12,
        None =13,
    }
}
