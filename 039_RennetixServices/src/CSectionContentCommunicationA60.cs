/*
 * A CSectionContentCommunication variant whose constructor is empty and whose validation setup
 * only calls the base rules.
 */
namespace Rennetix.Services
{
	public class CSectionContentCommunicationA60 : CSectionContentCommunication
	{
		#region Constructor

		public CSectionContentCommunicationA60()
		{
			
		}

		#endregion


		#region ICfgSectionNode Members

		public override void InitializeValidation()
		{
			base.InitializeValidation();
		}

		#endregion
	}
}
