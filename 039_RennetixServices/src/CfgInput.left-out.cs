/*
 * Lists the functions a switch input can take, each with a fixed number.
 */
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	/// <summary>
	/// Values are explicit and not in declaration order, so the number identifies a member and the
	/// position does not. Inhibition is 1 though it is listed near the end, and reordering the
	/// members changes nothing.
	/// </summary>
	public enum SwitchInputFunction
	{
       None = 0,
       OA1 = 15,
       OA2 = 16,
       TestOnLoad = 2,
       TestOffLoad = 3,
       ExternalOrderOnLoad = 4,
       ExternalOrderOffLoad = 5,
       RTC = 6,
       PRI = 7,
       Source1Available = 8,
       Source2Available = 9,
       Alarm1 = 10,
       Alarm2 = 11,
       Fault1 = 12,
       Fault2 = 13,
       MSR = 14,
       LoadShedding = 18,
       RST = 17,
       Inhibition = 1,
       TimeRange1Validate = 19,
       TimeRange2Validate = 20,
       TimeRange3Validate = 21,
       TimeRange4Validate = 22,
	}
}
