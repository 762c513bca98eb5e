using System.Windows;

namespace SpaceNaviBitmapExTest
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
