/*
 * Modal page that lists the shelf locations of the warehouse selected on the owning serial page,
 * then writes the swiped location's id and name back onto that page and closes itself.
 */
using System;
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _140SerialShelfSearchPage : ContentPage
    {
        /// <summary>
        /// Shared with the caller: this page reads its selected warehouse and writes the chosen
        /// shelf into it.
        /// </summary>
        public _140SerialPage SerialPage { get; set; }

        private ManageService _service = new ManageService();

        public _140SerialShelfSearchPage(_140SerialPage serialPage)
        {
            InitializeComponent();
            SerialPage = serialPage;
        }

        protected override async void OnAppearing()
        {
            // Zero means no warehouse is selected, so the service is not called and only an alert
            // is shown.
            if(SerialPage._SelectWareHouse != 0)
            {
                var res = await _service.GetWarehouseLocation(SerialPage._SelectWareHouse);
                if(res.IsSuccess == true)
                {
                    shelfList.ItemsSource = res.Data;
                }
                else
                {
                    await DisplayAlert("Hata", res.ErrorMessage,"Tamam");
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Seçili Depo Bulunamadı", "Tamam");
            }
           
        }

        private async void SwipeItem_Invoked(object sender, EventArgs e)
        {
            // The swipe item's CommandParameter must hold a WarehouseLocation, or this cast
            // throws.
            var location = (WarehouseLocation)((SwipeItem)sender).CommandParameter;
            SerialPage._SelectShelfId = location.RecId;
            SerialPage._SelectShelfName = location.Exlaption;
            // The shelf fields are set before popping, so they are in place when the caller's page
            // returns.
            await Navigation.PopModalAsync();
        }

        private void SwipeView_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
        }

        private void SwipeView_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {

        }
    }
}
