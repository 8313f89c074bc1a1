/*
 * Builds the app's home screen, which has two menus. One is a fixed side-drawer list of eight main
 * sections, set up in the constructor. The other is a grid of shortcut tiles read from the local
 * database. Each time the page appears, it loads the default user, makes sure six shortcut slots
 * exist, and then rebuilds the tiles, attaching a count from the remote service to some of them.
 * Taps on tiles and drawer entries are routed by each item's Param or CommandParameter string to
 * the matching page.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.Tool;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        #region Properties
        /// <summary>
        /// Shortcut tiles shown in menuList; it is replaced with a new collection on every
        /// appearance rather than edited in place.
        /// </summary>
        public ObservableCollection<MainMenuModel> ShortMenu { get; set; }
        /// <summary>
        /// Drawer entries; each Param string is matched in MainMenuList_ItemSelected to choose the
        /// page to open.
        /// </summary>
        public ObservableCollection<MainMenuModel> MainMenus { get; set; }

        #region Parameters
        /// <summary>
        /// Set from the default user in OnAppearing, and read by GetNotification as the user
        /// argument to the service.
        /// </summary>
        public int UserId { get; set; }
        #endregion
        #endregion
        #region Services
        ManageService _service = new ManageService();
        #endregion

        public MainPage()
        {
            InitializeComponent();
            // Only the Param values Settings, Orders, Warehouse and Report are matched in
            // MainMenuList_ItemSelected; selecting any other entry opens nothing.
            MainMenus = new ObservableCollection<MainMenuModel>
            {
                new MainMenuModel
                { 
                    Title = "Ürün Yönetimi",
                    Param = "Products",
                    BgImageSource= "products.png"
                },
                new MainMenuModel
                {
                   Title="Cari Yönetimi",
                   Param = "Account",
                     BgImageSource= "account.png"
                },
                new MainMenuModel
                {
                    Title="Sipariş Yönetimi",
                    Param = "Orders",
                    BgImageSource="orders.png"
                },
                new MainMenuModel
                {
                    Title="Pazaryeri Yönetimi",
                    Param = "MarketPlace",
                    BgImageSource= "Marketplace.png"
                },
                new MainMenuModel
                {
                    Title="Depo Yönetimi",
                    Param = "Warehouse",
                    BgImageSource="warehouse2.png"
                },
                new MainMenuModel
                {
                    Title="Finans İşlemleri",
                    Param = "Finans",
                    BgImageSource= "finans.png"
                },
                new MainMenuModel
                {
                    Title="Rapor İşlemleri",
                    Param="Report",
                    BgImageSource= "report.png"
                },
                new MainMenuModel
                {
                    Title="Ayarlar",
                    Param="Settings",
                    BgImageSource= "settingm.png"
                }
            };
            MainMenuList.ItemsSource = MainMenus;
        }
        /// <summary>
        /// Makes sure the stored shortcuts have a row for each order number from 1 to 6, inserting
        /// a "Short" row for each missing one. Rows that already fill a slot are kept, and rows
        /// with other order numbers are left as they are. For example, if rows exist only for 2 and
        /// 5, rows are inserted for 1, 3, 4 and 6.
        /// </summary>
        public async Task ShortMenuControl()
        {
            List<MainMenu> getShorMenu  = await App.Database.GetAllMenu();
            if (getShorMenu.Count != 0)
            {
                for (int i = 1; i < 7; i++)
                {
                    if (getShorMenu.FirstOrDefault(x=>x.OrderNo == i)==null)
                    {
                        await App.Database.InsertShortMenu("Kısayol Ekle", "Short","addshort.png", i);
                    }
                }
            }
            else
            {
                // With no stored rows, all six slots are inserted directly and no lookup is done.
                for (int i = 1; i < 7; i++)
                {
                    await App.Database.InsertShortMenu("Kısayol Ekle", "Short","addshort.png" ,i);

                }
            }
        }

        /// <summary>
        /// Maps a shortcut's Param to the item count shown on its tile. "PlmCheck" calls
        /// GetSampleList with true, and "PlmOrderCheck" calls it with false. If the call succeeds
        /// with 3 items, the result is "3". Any other Param, or a failed call, returns an empty
        /// string.
        /// </summary>
        public async Task<string> GetNotification(string param)
        {
            string result = "";
            if (param == "PlmCheck")
            {
                var resultPlc = await _service.GetSampleList(UserId, true);
                if (resultPlc.IsSuccess)
                {
                    result = resultPlc.Data.Count.ToString();
                }
            }
            if (param == "PlmOrderCheck")
            {
                var resultPlc = await _service.GetSampleList(UserId, false);
                if (resultPlc.IsSuccess)
                {
                    result = resultPlc.Data.Count.ToString();
                }
            }

            return result;
        }
        protected async override void OnAppearing()
        {
            // The steps below run in order on every appearance, so changes made on the modal
            // shortcut page are shown when it closes.
            mainLoading.IsRunning= true;
            var defaultUser = await App.Database.GetDefaultUser();
            txtUserName.Text = defaultUser.UserName;
            // UserId must be set before GetNotification runs below, because the service calls use
            // it.
            UserId = defaultUser.DefultID;
            // Filling the slots first makes sure the list read next holds at least the six slots.
            await ShortMenuControl();
            var getShortList = await App.Database.GetAllMenu();
            ShortMenu = new ObservableCollection<MainMenuModel>();
            foreach (var item in getShortList)
            {
                // Awaited one item at a time, so each Plm tile adds one service call in turn
                // before the list is shown.
                var count = await GetNotification(item.Param);
                var menuItem = new MainMenuModel
                {
                    Title = item.Title,
                    Param = item.Param,
                    BgImageSource = item.BgImageSource,
                    Count = count
                };
                ShortMenu.Add(menuItem);
            }
            // The collection is bound only after it is filled, so the list gets all tiles at once.
            menuList.ItemsSource = ShortMenu;
            mainLoading.IsRunning = false;
            base.OnAppearing();
        }
        /// <summary>
        /// Returning true stops the default back action, so the app stays open unless the user
        /// confirms in the dialog.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Because of ConfigureAwait(false), the code after the dialog may run off the UI
                // thread; it only ends the process.
                bool answer = await DisplayAlert("Uygulamadan Çıkmak İstiyor Musunuz?", "", "Evet", "Hayır").ConfigureAwait(false);
                if (answer)
                {
                    // A phone app has no main window to close, so the app's process is ended.
                    Process.GetCurrentProcess().Kill();
                }
            });
            return true;
        }

        /// <summary>
        /// Opens the page that matches the tapped button's CommandParameter. The values are all
        /// different, so at most one branch runs, and a value that matches none does nothing.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            var btn = sender as Button;
            string param = btn.CommandParameter as string;
            if (param == "WarehouseOut")
            {
                WarehouserPage warehouserPage = new WarehouserPage();
                await Navigation.PushAsync(warehouserPage);
            }
            if (param == "WarehouseCount")
            {
                WarehouseCountSetPage warehouseCountSetPage = new WarehouseCountSetPage();
                await Navigation.PushAsync(warehouseCountSetPage);
            }
            if (param == "Orders")
            {
                OrdersPage ordersPage = new OrdersPage();
                await Navigation.PushAsync(ordersPage);
            }
            if (param=="Product")
            {
                ProductInfoPage productInfoPage = new ProductInfoPage();
                await Navigation.PushAsync(productInfoPage);
            }
            if (param == "NewAccount")
            {
                NewAccountPage newAccountPage = new NewAccountPage();
                await Navigation.PushAsync(newAccountPage);
            }
            if (param == "SalesReport")
            {
                SalesPersonReportPage salesPersonReport = new SalesPersonReportPage();
                await Navigation.PushAsync(salesPersonReport);
            }
            if (param == "PlmCheck")
            {
                PlmCheckPage plmPage = new PlmCheckPage();
                await Navigation.PushAsync(plmPage);
            }
            // The shortcut editor is pushed modally, unlike the other pages. When it closes,
            // OnAppearing runs again and reloads the tiles.
            if (param == "Short")
            {
                PageShortMenu shortMenuPage = new PageShortMenu();
                await Navigation.PushModalAsync(shortMenuPage);
            }
            if (param == "PlmOrderCheck")
            {
                PlmOrderCheckPage plmPage = new PlmOrderCheckPage();
                await Navigation.PushAsync(plmPage);
            }
            if (param == "WarehouseOutSerial")
            {
                WarehouseOutSerial warehouseOutSerial = new WarehouseOutSerial();
                await Navigation.PushAsync(warehouseOutSerial);
            }
        }
        #region Events

        private void drawerToggle_Clicked(object sender, EventArgs e)
        {
            // Opens the side drawer if it is closed, and closes it if it is open.
            navigasyonDrawer.ToggleDrawer();
        }

        private async void MainMenuList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MainMenuModel;
            if (item != null)
            {
                // Clearing the selection lets the same entry be tapped again. Doing so raises this
                // event again with a null item, which the check above skips.
                MainMenuList.SelectedItem = null;
                if (item.Param == "Settings")
                {
                    PageSettingMenu settingsPage = new PageSettingMenu();
                    await Navigation.PushAsync(settingsPage);
                }
                else if (item.Param == "Orders")
                {
                    OrdersPage ordersPage = new OrdersPage();
                    await Navigation.PushAsync(ordersPage);
                }
                else if (item.Param == "Warehouse")
                {
                    WarehouseMainPage warehouseMainPage = new WarehouseMainPage();
                    await Navigation.PushAsync(warehouseMainPage);
                }
                else if (item.Param == "Report")
                {
                    ReportPage reportPage = new ReportPage();
                    await Navigation.PushAsync(reportPage);
                }
            }
        }
        #endregion
    }
}
