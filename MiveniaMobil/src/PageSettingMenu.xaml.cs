/*
 * Builds a two-entry settings menu each time the page appears and binds it to the SettingMenu
 * list; selecting the entry whose Param is "Short" opens PageShortMenu modally.
 */
using Mivenia.Mobil.Model.Tool;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageSettingMenu : ContentPage
    {
        public ObservableCollection<MainMenuModel> SetMenus { get; set; }
        public PageSettingMenu()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Runs before base.OnAppearing, so every appearance rebuilds the list from a fresh
            // collection.
            SetMenu();
            base.OnAppearing();
        }
        public void SetMenu()
        {
            SetMenus = new ObservableCollection<MainMenuModel>()
            {
                new MainMenuModel(){ Title="Kısayol Düzenleme",Param="Short", BgImageSource="short48.png"},
                new MainMenuModel(){ Title="Şifre Değiştirme",Param="Password", BgImageSource="pasword.png"},

            };
            // The list must be bound again because SetMenus is replaced rather than changed, and
            // this auto-property raises no change notification.
            SettingMenu.ItemsSource = SetMenus;
        }
        async void SettingMenu_ItemSelected(System.Object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            // SelectedItem can be null when the selection is cleared; the as-cast then yields null
            // and the check skips it.
            MainMenuModel menu = e.SelectedItem as MainMenuModel;

            if(menu != null)
            {
                // Matching on Param rather than Title keeps navigation independent of the
                // displayed text.
                if(menu.Param == "Short")
                {
                    PageShortMenu shortMenuPage = new PageShortMenu();
                    await Navigation.PushModalAsync(shortMenuPage);
                }
            }

        }
    }
}
