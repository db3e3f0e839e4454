using System.Windows;

namespace BackupRestore
{
    public partial class App : Application
    {
    }
}
