/*
 * Shows the default user's completed orders in a Xamarin.Forms list, reloading them from the
 * service each time the page appears. The loaded list is kept in ListComplate, so the search bar
 * filters it locally and clearing the search restores it without another request. Swipe actions
 * either share an order's short link through the system share sheet or open OrderVariantPage for
 * that order, passing on the OrdersPage given to the constructor.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderPageComplate : ContentPage
    {
        /// <summary>
        /// Unfiltered result of the last successful load. Searches filter this list rather than the
        /// displayed one, so consecutive searches don't narrow each other.
        /// </summary>
        public List<OrderComplate> ListComplate { get; set; }
        public OrdersPage _OrdersPage { get; set; }
        ManageService service = new ManageService();
        public OrderPageComplate(OrdersPage ordersPage)
        {
            InitializeComponent();
            _OrdersPage = ordersPage;
        }
        protected override async void OnAppearing()
        {
            // Runs on every appearance, so returning from OrderVariantPage reloads the list.
            await GetComplateOrder();
        }
        private async void ItemList_Clicked(object sender, EventArgs e)
        {
            var menuItem = sender as SwipeItem;
            // The swipe item's CommandParameter carries the bound OrderComplate row.
            var order = menuItem.CommandParameter as OrderComplate;
            var result = await service.GetOrderShare(order.HeaderId);
            if (result.IsSuccess)
            {
                var request = new ShareTextRequest
                {
                    Uri = result.Data.TinyUrl,
                };
                request.Title = "Siparişi Paylaş";
                await Share.RequestAsync(request);
            }
            else
            {
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
            }
        }
        public async Task GetComplateOrder()
        {
            var duser = await App.Database.GetDefaultUser();
            var result = await service.GetOrderComplate(duser.DefultID);
            if (result.IsSuccess)
            {
                ComplateList.ItemsSource = result.Data;
                ListComplate = result.Data;
            }
            else
            {
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                // A failed load shows the error, then closes this page.
                await Navigation.PopAsync();
            }
        }
        private void ItemList_Invoked(object sender, EventArgs e)
        {

        }
        private async void SearchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(search.Text))
            {
                // The text is upper-cased and matched with case-sensitive Contains. For example,
                // "ab" becomes "AB", which matches "ABC LTD" but not "Abc Ltd".
                string txtSearch = search.Text.ToUpper();
                var Result = ListComplate.Where(x => x.AccountName.Contains(txtSearch)).ToList();
                ComplateList.ItemsSource = Result;
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Bir Cari Adı veya Kodu Giriniz", "Tamam");
            }
        }
        private void search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only an empty box resets the list. Non-empty text filters only when the search
            // button is pressed.
            if (string.IsNullOrEmpty(search.Text))
                ComplateList.ItemsSource = ListComplate;
        }
        
        private async void ItemListx_Clicked(object sender, EventArgs e)
        {
            var menuItem = sender as SwipeItem;
            var order = menuItem.CommandParameter as OrderComplate;
            // Builds the variant page from the row's account, address, warehouse, forex and
            // project values. HeaderId and CalcTotal are set on it after construction.
            OrderVariantPage orderVariantPage = new OrderVariantPage(order.AccountId, order.AccountAdressId, order.SubAccId, order.SubAccountAdressId, order.WarehouseId, "", _OrdersPage, order.ForexId, order.ForexRate, order.ProjectId, 0);
            orderVariantPage.HeaderId = order.HeaderId;
            orderVariantPage.CalcTotal = true;
            await this.Navigation.PushAsync(orderVariantPage);
        }

        private void ItemListx_Invoked(object sender, EventArgs e)
        {

        }        
    }
}
