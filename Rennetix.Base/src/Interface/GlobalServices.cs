/*
 * Exposes the modal service as the application's main window, cast on first access and cached
 * afterwards.
 */
using System.Windows;

namespace Rennetix.Base.Interface
{
    public class GlobalServices
    {
        static IModalService s_Instance = null;
        public static IModalService ModalService
        {
            get
            {
                if (s_Instance == null)
                {
                    // Throws InvalidCastException if the main window does not implement
                    // IModalService; a null MainWindow leaves the cache empty, so the cast is
                    // retried on the next access.
                    s_Instance = (IModalService)AppConfig.MainWindow;
                }
                return s_Instance;
            }
        }
    }
}
