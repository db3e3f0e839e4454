/*
 * A BitmapSource subclass that implements CreateInstanceCore with a new instance of itself, which
 * Freezable cloning needs.
 */
using System.Windows.Media.Imaging;
using System.Windows;

namespace Rennetix.Base
{
    public class ImageSourceExtended:BitmapSource
    {
        protected override Freezable CreateInstanceCore()
        {
            return new ImageSourceExtended();
        }
    }
}
