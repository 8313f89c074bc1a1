/*
 * Shows a modal list of shelf locations for the warehouse chosen on the parent _200SetPage, loaded
 * from ManageService each time the page appears. Swiping an entry writes its RecId and Exlaption
 * back to the parent and closes the modal, while a zero warehouse or a failed load shows an alert
 * and closes it.
 */
using System;
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
  
namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _200SetPageShelfList : ContentPage

    {
        public _200SetPage _200page { get; set; }
        public int SelectWarehouse { get; set; }

        private readonly ManageService _service = new ManageService();
        public _200SetPageShelfList(_200SetPage page200)
        {

            InitializeComponent();

            _200page = page200;

            // The warehouse is copied once here, so later changes on the parent do not reach this
            // page.
            SelectWarehouse = _200page._SelectWarehouseOut;
        
        }

        protected async override void OnAppearing()
        {
            // Zero counts as no warehouse selected.
            if (SelectWarehouse != 0)
            {

            var data = await _service.GetWarehouseLocation(SelectWarehouse);

            if (data.IsSuccess)
                {

                    shelfList.ItemsSource = data.Data;

            }

            else
            {
                await DisplayAlert("Hata", data.ErrorMessage, "Tamam");
                await Navigation.PopModalAsync();
            }

            } else
            {
                await DisplayAlert("Hata", "Seçili Depo Bulunamadı", "Tamam");
                await Navigation.PopModalAsync();
            }
       

        }

        private void SwipeView_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
        }

        private void SwipeView_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
        }


        private async void SwipeItem_Invoked(object sender, EventArgs e)
        {
            // The CommandParameter must be the bound WarehouseLocation, or this cast throws.
            var selectShelfCode = ((WarehouseLocation)((SwipeItem)sender).CommandParameter);


            // Both values are set before the pop, so the parent holds the chosen shelf once this
            // page closes.
            _200page._SelectShelfCode = selectShelfCode.RecId;
            _200page._SelectShelfName = selectShelfCode.Exlaption;

            await Navigation.PopModalAsync();
        }
  
    }
}
