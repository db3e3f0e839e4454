/*
 * Holds application-wide UI state and helpers for a WPF program: the current culture, the main
 * window and icon, a nested dispatcher loop, localized string lookup, screenshots copied to the
 * clipboard, and image loading. Setting CurrentUI pushes one culture into the localization
 * dictionary and into both culture slots of the calling thread, then raises
 * CurrentUICultureChanged. After that, GetGuiString resolves keys in the new culture. MainWindow
 * is shared static state that other code reads; GlobalServices, for example, casts it to obtain
 * the modal service.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Reflection;
using System.Windows.Media.Imaging;
using Rennetix.WPFLocalization;
using System.Resources;
using System.Threading;
using System.Windows.Markup;
namespace Rennetix.Base
{
    /// <summary>
    /// AppConfig
    /// </summary>
    public static class AppConfig
    {
        #region [Type] Events
        /// <summary>
        /// CurrentUICulture 變更之事件
        /// </summary>
        public static event EventHandler CurrentUICultureChanged;
        #endregion



        #region 屬性

        /// <summary>
        /// 程式之UICulture
        /// </summary>
        public static CultureInfo CurrentUI
        {
            // Reads only the calling thread's UI culture; other threads keep their own, so a value
            // set on one thread is not seen here from another.
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                // The localization dictionary is updated before the event below is raised, so
                // handlers of that event already look strings up in the new culture.
                LocalizeDictionary.Instance.Culture = value;
                // The formatting culture and the UI culture get the same value, so number and date
                // formatting follow the chosen language as well as the text.
                Thread.CurrentThread.CurrentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                // Raised with the current thread as sender and no extra data; nothing is raised
                // when there are no subscribers.
                if (CurrentUICultureChanged != null)
                    CurrentUICultureChanged(Thread.CurrentThread, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 實施輕型事件循環
        /// </summary>
        public static void DoEvents()
        {
            // Runs a nested message loop that processes the dispatcher operations queued above
            // Background priority first, because the callback that ends the frame is queued at
            // Background.
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherOperation dispatcherOperation = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, exitFrameCallback, frame);
            // Blocks here, pumping messages, until ExitFrame sets Continue to false on this frame.
            Dispatcher.PushFrame(frame);
            // If the frame ended before the exit callback ran, the callback is aborted so it does
            // not run later against a finished frame.
            if (dispatcherOperation.Status != DispatcherOperationStatus.Completed)
            {
                dispatcherOperation.Abort();
            }
        }

        /// <summary>
        /// Kept in a static field so every DoEvents call reuses one delegate instance.
        /// </summary>
        static DispatcherOperationCallback exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

        /// <summary>
        /// ExitFrame
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        static private object ExitFrame(object state)
        {
            // The state is the frame passed by DoEvents; clearing Continue makes PushFrame return.
            DispatcherFrame frame = state as DispatcherFrame;
            frame.Continue = false;

            return null;
        }

        static private ImageSource _Icon = null;
        /// <summary>
        /// Icon
        /// </summary>
        public static ImageSource Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }

        static private Window _MainWindow = null;
        /// <summary>
        /// 主畫面
        /// </summary>
        public static Window MainWindow
        {
            get { return _MainWindow; }
            set { _MainWindow = value; }
        }
        #endregion

        #region 靜態方法(Public)

        /// <summary>
        /// 取得GUI 字串
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetGuiString(string key)
        {
            // Null and empty keys are rejected with different exception types before any lookup.
            if (key == null)
                throw new ArgumentNullException("key");
            if (key == string.Empty)
                throw new ArgumentException("key is empty", "key");

            // Looks the key up in the "Strings" resource of the assembly that called this method,
            // using the dictionary's current culture, so each calling assembly gets its own
            // strings.
            object local = LocalizeDictionary.Instance.GetLocizedObject<object>(
                Assembly.GetCallingAssembly().FullName, "Strings", key, LocalizeDictionary.Instance.Culture);
            // A missing key yields a readable message containing the key instead of null; a found
            // value that is not a string makes the cast below throw.
            if (local == null) return "No localized GuiString founded for key '" + key + "'";

            return (string)local;
        }

        /// <summary>
        /// 擷取畫面並複製到剪貼簿
        /// </summary>
        public static void CreateScreenShot(UIElement visual)
        {
            // Width and height come from ActualWidth and ActualHeight, the rendered size; if
            // either is NaN, a FormatException is thrown.
            Double width = Convert.ToDouble((visual.GetValue(FrameworkElement.ActualWidthProperty)));

            Double height = Convert.ToDouble(visual.GetValue(FrameworkElement.ActualHeightProperty));

            if (Double.IsNaN(width) || Double.IsNaN(height))
            {
                throw new FormatException("You need to indicate the Width and Height values of the UIElement.");
            }

            // Renders at 96 DPI, one pixel per device-independent unit; a 200.4 by 99.6 element
            // gives a 200 by 100 bitmap after Convert.ToInt32 rounds.
            var bitmap = new RenderTargetBitmap(
                Convert.ToInt32(width), Convert.ToInt32(visual.GetValue(FrameworkElement.ActualHeightProperty)), 96d, 96d, PixelFormats.Pbgra32);

            bitmap.Render(visual);
            // The clipboard is emptied first, and any failure in SetImage is swallowed, so the
            // caller gets no error and the clipboard may be left empty.
            Clipboard.Clear();
            try
            {
                Clipboard.SetImage(bitmap);
            }
            catch { }
        }

        /// <summary>
        /// GetImage
        /// </summary>
        public static BitmapImage GetImage(object sender,string resourcePath)
        {
            // resourcePath must be an absolute URI such as a pack URI; a relative string makes the
            // Uri constructor throw, and that error is caught below.
            BitmapImage bi3 = new BitmapImage();
            string assembly = sender.GetType().Assembly.GetName().Name;
            // BitmapImage.UriSource must be in a BeginInit/EndInit block.
            
            try
            {

                bi3.BeginInit();
                // OnLoad reads the whole image during EndInit, so the source is not held open
                // after this method returns.
                bi3.CacheOption = BitmapCacheOption.OnLoad;
                bi3.CreateOptions = BitmapCreateOptions.IgnoreImageCache;  //ignore image cache. Needed to handle properly filestream locking (file will be locked nowhere - we'll handle it)
                bi3.UriSource = new Uri(resourcePath, UriKind.Absolute);
                bi3.EndInit();
            }
            catch (Exception ex)
            {
                // Errors are only written to trace output; the BitmapImage is still returned,
                // possibly without a source.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
            return bi3;
        }
        #endregion
    }
}
