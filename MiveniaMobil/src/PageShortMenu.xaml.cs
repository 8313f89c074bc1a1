/*
 * A Xamarin.Forms page that lets the user put one of a fixed set of menu entries into a numbered
 * shortcut slot. Each time the page appears, it rebuilds the entry list and binds it to a picker.
 * Picking an entry stores it in SelectMenu. Saving looks up the stored menu record for the chosen
 * slot and overwrites it with that entry, then closes the modal page.
 */
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.Tool;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageShortMenu : ContentPage
    {
        public PageShortMenu ()
		{
			InitializeComponent ();
		}
        /// <summary>
        /// Replaced with a new collection on every appearance rather than kept between visits.
        /// </summary>
        public ObservableCollection<MainMenuModel> ShortMenu { get; set; }
        /// <summary>
        /// Set only by the picker's selection handler; saving reads it once a picker selection
        /// exists.
        /// </summary>
        public MainMenuModel SelectMenu { get; set; }
        public void GetMenuList()
        {
            ShortMenu = new ObservableCollection<MainMenuModel>()
            {
                new MainMenuModel() {Title="Depo Çıkış İşlemleri",Param="WarehouseOut",BgImageSource="warehousein.png" },
                new MainMenuModel() {Title="Depo Çıkış İşlemleri Seri",Param="WarehouseOutSerial",BgImageSource="packeges.png" },
                new MainMenuModel() {Title="Depo İçi İşlem Seri",Param="WarehouseCount",BgImageSource="warehousr.png" },
                new MainMenuModel() {Title="Sipariş Yönetimi",Param="Orders",BgImageSource="orders.png" },
                new MainMenuModel() {Title="Ürün Sorgula",Param="Product",BgImageSource="productSearch.png" },
                new MainMenuModel() {Title="Yeni Cari",Param="NewAccount",BgImageSource="addshort.png" },
                new MainMenuModel() {Title="Satış Temsilci Raporu",Param="SalesReport",BgImageSource="addshort.png" },
                new MainMenuModel() {Title="Numune Gp Görevleri",Param="PlmCheck",BgImageSource="addshort.png" },
                new MainMenuModel() {Title="Order Gp Görevleri",Param="PlmOrderCheck",BgImageSource="addshort.png" }

            };
            picMenuList.ItemsSource = ShortMenu;



        }
        protected override void OnAppearing()
        {
            // Rebuilt before the base call so the picker has its items each time the page is
            // shown.
            GetMenuList();
            base.OnAppearing();
        }

        private async void shortSave_Clicked(object sender, EventArgs e)
        {

            // The entry is checked before the slot; whichever is missing shows an alert and keeps
            // the page open.
            if (picMenuList.SelectedIndex != -1)
            {
                if (picMenuOrder.SelectedIndex != -1)
                {
                    // Picker indexes start at 0 while slot numbers start at 1, so index 0 maps to
                    // slot 1 and index 2 to slot 3.
                    MainMenu getModel = await App.Database.GetMainMenu(picMenuOrder.SelectedIndex + 1);
                    // The record's Id comes from the lookup, and the slot number is written back
                    // unchanged alongside the chosen entry's title, parameter and image.
                    await App.Database.UpdateSortMenu(getModel.Id, picMenuOrder.SelectedIndex + 1, SelectMenu.Title, SelectMenu.Param, SelectMenu.BgImageSource);
                    await Navigation.PopModalAsync();
                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Lütfen Kısayol Sırasını Seçiniz", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Menu Seçiniz", "Tamam");
            }


        }

        private void picMenuList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectMenu = (MainMenuModel)(sender as Picker).SelectedItem;
        }

        private async void shortDelete_Clicked(object sender, EventArgs e)
        {
            // Runs with no confirmation and then closes the page, whatever is selected in the
            // pickers.
            await App.Database.DeleteShortMenu();
            await Navigation.PopModalAsync();
        }
    }
}
