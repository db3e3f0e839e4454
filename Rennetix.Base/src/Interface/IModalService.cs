/*
 * Contract for showing a UI element with a callback that receives a boolean dialog result.
 */
namespace Rennetix.Base.Interface
{
	using System.Windows;

	public interface IModalService
	{
		void NavigateTo(UIElement uc, BackNavigationEventHandler backFromDialog);

		void GoBackward(bool dialogReturnValue);
	}
}
