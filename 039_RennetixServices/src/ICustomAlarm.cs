/*
 * Lists verification states numbered 0 to 5 in order, so VerificationFailed = 0 is the default.
 */
using System;

namespace Rennetix.Services
{
    public enum ALARM_VERIFIED
    {
        VerificationFailed,
        InProgress,
        Passed,
        NotVerified,
        OFF,
        ON,
    }



}
