/*
 * Holds a flag telling whether a one-shot action should run, as a serializable CValue. Its Value
 * is "True" or "False" and it has no unit.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
	[DataContract]
	public class COneShot : CValue , IOneShot
	{
		#region Constructors

		public COneShot()
		{
		}

		public COneShot(bool do_the_job)
		{
			this.m_do_the_job = do_the_job;
		}

		public COneShot(string do_the_job)
		{
			// Only the exact string "1" sets the flag; any other string, including null, clears
			// it.
			if (do_the_job == "1")
			{
				this.m_do_the_job = true;
			}
			else
			{
				this.m_do_the_job = false;
			}
		}
		#endregion


		/// <summary>
		/// Defaults to true, so the parameterless constructor yields a set flag, unlike COnOff.
		/// </summary>
		private bool m_do_the_job = true;

		[DataMember]
		public bool DoTheJob
		{
			get { return this.m_do_the_job; }	
			set { this.m_do_the_job = value; }
		}
		
		

		public override string Value
		{
			get { return this.m_do_the_job.ToString(CultureInfo.InvariantCulture); }
		}

		public override string ToFormattedString(string format, IFormatProvider provider)
		{
			return this.Value;
		}


		public override string DefaultUnit
		{
			get { return ""; }
		}
	}
}
