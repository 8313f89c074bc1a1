/*
 * Loads the default user's waiting orders into a list and lets a swipe action reopen one in the
 * order variant page. The list reloads each time the page appears, and the OrdersPage given to the
 * constructor is passed on to each page it opens.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Service;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderWaitPage : ContentPage
    {
        public OrdersPage OrdersPage { get; set; }
        public ManageService _service = new ManageService();
        public OrderWaitPage(OrdersPage ordersPage)
        {
            InitializeComponent();
            OrdersPage = ordersPage;
        }

        protected async override void OnAppearing()
        {
            // Runs on every appearance, so returning from a pushed page fetches the list again.
            await WaitOrder();
        }

        public async Task WaitOrder()
        {
            DefaultUser defaultUser = await App.Database.GetDefaultUser();
            var result = await _service.GetOrderWaitList(defaultUser.DefultID);
            if (result.IsSuccess)
            {
                WaitList.ItemsSource = result.Data;
            }
            else
            {
                // On failure the list keeps whatever items it last showed.
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
            }
        }

        private void ItemList_Invoked(object sender, EventArgs e)
        {

        }

        private async void ItemList_Clicked(object sender, EventArgs e)
        {
            // The swipe item's CommandParameter carries the row's OrderWaitList entry.
            var data = (sender as SwipeItem).CommandParameter as OrderWaitList;

            var page = new OrderVariantPage(data.CurrAccId, data.CurrAccAdress, data.SubCurrAccId, data.SubCurrAccAdress, data.Warehouse, "", OrdersPage, data.SelectForex, data.SelectForexRate, data.ProjectId, 0);
            // These are set before PushAsync, so they are assigned before the page is shown.
            page.HeaderId = data.HeaderId;
            page.CalcTotal = true;
            await Navigation.PushAsync(page);
        }
    }
}
