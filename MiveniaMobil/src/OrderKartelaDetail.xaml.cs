/*
 * Displays and edits the lines belonging to one order header. When the page appears, it fetches
 * the lines for HeaderId through ManageService and binds them to DetailList, closing the modal
 * page if that fetch fails. A row button saves a line's quantity, and a swipe action deletes a
 * line and then reloads the list. HeaderId is set in the constructor and used by every list fetch.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mivenia.Mobil.Service;
using Xamarin.Essentials;
using Mivenia.Mobil.Model;
using ZXing;
using ZXing.QrCode;
using System.Data.Common;
using Xamarin.CommunityToolkit.Extensions;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderKartelaDetail : ContentPage
    {
        public int HeaderId { get; set; }

        public ManageService _service = new ManageService();

        public OrderKartelaDetail(int headerId)
        {
            InitializeComponent();
            HeaderId = headerId;
        }

        /// <summary>
        /// Runs on every appearance, so the list is fetched again whenever the page comes back into
        /// view.
        /// </summary>
        protected async override void OnAppearing()
        {
            var result = await _service.GetOrderKartelaDetail(HeaderId);

            if (result.IsSuccess)
                DetailList.ItemsSource = result.Data;
            else
            {
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                // PopModalAsync expects this page to be on the modal navigation stack.
                await Navigation.PopModalAsync();
            }
        }

        private void SeachItem_SearchButtonPressed(object sender, EventArgs e)
        {
        }

        private void SeachItem_TextChanged(object sender, TextChangedEventArgs e)
        {
 
        }

        private async void btnLineUpdate_Clicked(object sender, EventArgs e)
        {
            var button = sender as Button;
            // The button's CommandParameter holds the row's model, and its LineId and current Qty
            // are what get sent.
            var item = (Model.OrderKartelaDetail)button.CommandParameter;

            // A zero quantity is refused here without calling the service, but negative values
            // pass through.
            if (item.Qty != 0)
            {
                var result = await _service.UpdateOrderKartelaLine(item.LineId, item.Qty);

                if (result.IsSuccess)
                    await this.DisplayToastAsync("Güncelleme Başarılı", 3000);
                else
                    await DisplayAlert("Güncelleme Başarısız", result.ErrorMessage, "Tamam");
            }
            else
                await DisplayAlert("Hata", "Miktar 0 Olamaz", "Tamam");
        }

        private void ItemList_Invoked(object sender, EventArgs e)
        {
        }

        private async void ItemList_Clicked(object sender, EventArgs e)
        {
            // The loading indicator stays visible through the whole delete-and-reload sequence.
            loadings.IsVisible = true;
            var menuItem = sender as SwipeItem;
            var item = menuItem.CommandParameter as Model.OrderKartelaDetail;

            var result = await _service.DeleteOrderKartelaLine(item.LineId);

            if (result.IsSuccess)
            {
                // After a delete, the whole list for the header is fetched again rather than the
                // row being removed locally.
                var listResult = await _service.GetOrderKartelaDetail(HeaderId);

                if (listResult.IsSuccess)
                    DetailList.ItemsSource = listResult.Data;
                else
                {
                    await DisplayAlert("Hata", listResult.ErrorMessage, "Tamam");
                    await Navigation.PopModalAsync();
                }
            }
            else
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");

            loadings.IsVisible = false;
        }

        private void btnLineUpdate_Focused(object sender, FocusEventArgs e)
        {
            
        }

        private void txtQty_Focused(object sender, FocusEventArgs e)
        {
           
        }

    }
}
