/*
 * Marker attribute with no data; code can only test whether it is present.
 */
namespace Rennetix.Base
{
	using System;

	public class ControlAppConfigCultureSafeAttribute : Attribute
	{
		public ControlAppConfigCultureSafeAttribute()
		{
		}
	}
}
