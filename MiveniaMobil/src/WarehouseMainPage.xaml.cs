/*
 * Shows a fixed list of six warehouse menu entries whenever the page appears, and opens a matching
 * page when one is selected. OnAppearing calls SetMenu, which builds a new collection of
 * MainMenuModel items and assigns it straight to the WarehouseMenu list.
 * WarehouseMenu_ItemSelected then reads the chosen item's Param string and pushes the page tied to
 * that value.
 */
using Mivenia.Mobil.Model.Tool;
using Syncfusion.SfNavigationDrawer.XForms;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarehouseMainPage : ContentPage
    {
        public WarehouseMainPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// SetMenu replaces this with a new collection on every call, so the instance changes each
        /// time the page appears.
        /// </summary>
        public ObservableCollection<MainMenuModel> SetMenus { get; set; }
        protected override void OnAppearing()
        {
            // SetMenu runs before the base call, and runs again each time the page reappears,
            // including on return from a pushed page, so the list is rebuilt every time.
            SetMenu();
            base.OnAppearing();
        }
        public void SetMenu()
        {
            SetMenus = new ObservableCollection<MainMenuModel>()
            {
                new MainMenuModel { Title = "Depo Giriş İşlemleri", Param = "WarehouseIn",BgImageSource="trolley1.png" },
                new MainMenuModel { Title = "Depo Giriş İşlemleri (Seri)", Param = "WarehouseInSet",BgImageSource="trolley2.png" },
                new MainMenuModel { Title = "Depo Çıkış İşlemleri", Param = "WarehouseOut",BgImageSource="packege.png" },
                new MainMenuModel { Title = "Depo Çıkış İşlemleri (Seri)", Param = "WarehouseOutSerial",BgImageSource="packeges.png" },
                new MainMenuModel { Title = "Depo İçi İşlemler", Param = "WarehouseCount",BgImageSource="warehousein.png" },
                new MainMenuModel { Title = "Depo İçi İşlemler (Seri)", Param = "WarehouseCountSerial",BgImageSource="warehousr.png" }
            };
            // ItemsSource is assigned here rather than bound, so later reassigning the SetMenus
            // property alone would not reach the list.
            WarehouseMenu.ItemsSource = SetMenus;
        }

        /// <summary>
        /// Param is matched by exact, case-sensitive comparison: "WarehouseOut" opens
        /// WarehouserPage and "WarehouseOutSerial" opens WarehouseOutSerial. The checks are
        /// separate ifs, but since a Param holds one value, at most one page is pushed.
        /// </summary>
        private async void WarehouseMenu_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var Item = e.SelectedItem as MainMenuModel;
            // Null when the selection is cleared or the item is not a MainMenuModel; in that case
            // nothing happens.
            if (Item != null)
            {
                if (Item.Param == "WarehouseCountSerial")
                {
                    WarehouseCountSetPage warehouseCountSetPage = new WarehouseCountSetPage();
                    await Navigation.PushAsync(warehouseCountSetPage);
                }
                if (Item.Param == "WarehouseInSet")
                {
                    WarhouseInSerialPage warhouseInSerial = new WarhouseInSerialPage();
                    await Navigation.PushAsync(warhouseInSerial);
                }
                    if (Item.Param == "WarehouseOut")
                {
                    WarehouserPage warehouserPage = new WarehouserPage();
                    await Navigation.PushAsync(warehouserPage);
                }
                if (Item.Param == "WarehouseOutSerial")
                {
                    WarehouseOutSerial warehouseOutSerial = new WarehouseOutSerial();
                    await Navigation.PushAsync(warehouseOutSerial);
                }
                
            }
        }
    }
}
