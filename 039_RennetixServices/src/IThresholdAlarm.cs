/*
 * Codes threshold quantities. Codes 1 and 10 are unused, THDI is 11 written in hex, and NONE
 * through UpperDown take 16 to 19.
 */
using System;

namespace Rennetix.Services
{

    public enum THRESHOLD_TYPE
    {
        V = 0,
        U = 2,
        I = 3,
        In = 4,
        P = 5,
        Q = 6,
        S = 7,
        PF = 8,
        F = 9,
        TEMP = 12,
        THDU = 13,
        THDV = 14,
        THDI = 0xB,
        LowerUp = 15,
        NONE,
        THRESHOLD_HIGH,
        THRESHOLD_LOW,
        UpperDown,
    }

}
