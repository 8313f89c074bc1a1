/*
 * Master-detail page with MainPage in a navigation stack as its master pane; appearing pops the
 * app's main navigation stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : MasterDetailPage
    {
        public MasterPage()
        {
            Master = new NavigationPage(new MainPage());
            InitializeComponent();
            
        }

        protected override async void OnAppearing()
        {
            // Runs on every appearance, not only the first.
            await Application.Current.MainPage.Navigation.PopAsync();
        }

    }
}
