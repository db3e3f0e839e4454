namespace Ixvetia.EnergyServer.Logger.Manager
{
    using System.Windows;

    /// <summary>
    /// App.xaml class
    /// </summary>
    public partial class App : Application
    {
    }
}
