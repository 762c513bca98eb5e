/*
 * Creates the window, and on first load attaches an AppViewModel as DataContext and awaits its
 * sample-data load.
 */
using SpaceNaviBitmapExTest.ViewModels;
using System;
using System.Windows;

namespace SpaceNaviBitmapExTest
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            this.Loaded += MainWindow_Loaded;
        }

        private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes this setup run only once, even if Loaded fires again.
            this.Loaded -= MainWindow_Loaded;

            var viewModel = new AppViewModel();
            DataContext = viewModel;

            await viewModel.LoadSampleDataAsync();
        }

    }
}
