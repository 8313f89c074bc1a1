/*
 * Starts the app: loads its XAML, opens one Database on a file in the local app data folder,
 * shares it through a static property, and shows Login inside a navigation stack so later pages
 * can be pushed.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public static Database Database { get; private set; }

        public App()
        {
            InitializeComponent();
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            Database = new Database(Path.Combine(folder, "Mivenia.db3"));
            MainPage = new NavigationPage(new Login());
        }
    }
}
