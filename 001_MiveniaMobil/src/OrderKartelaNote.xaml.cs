using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.PostModel;
using System;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderKartelaNote : ContentPage
    {
        /// <summary>
        /// The header that notes are added to and listed for; it must be non-zero, which
        /// OrderKartela checks before opening this page.
        /// </summary>
        public int HeaderId { get; set; }
        public OrderKartelaNote(int headerId)
        {
            InitializeComponent();
            this.HeaderId = headerId;
        }
        private void Grid_Clicked(object sender, EventArgs e)
        {
            Frame senderFrame = sender as Frame;
            totalCount.IsVisible = false;
            totalCount.IsVisible = true;
        }

        private async void button_Clicked(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(Note.Text))
            {
                IsBusy = true;
                loginLoadings.IsRunning = true;
                var model = new AddOrderNote
                {
                    HeaderId = this.HeaderId,
                    NoteDesc = Note.Text
                };
                var result = await service.AddOrderNote(model);
                if (result.IsSuccess)
                {
                    // The page is closed before the toast shows the backend's message.
                    await this.Navigation.PopModalAsync();
                    await this.DisplayToastAsync(result.Data, 3000);
                }
                else
                {
                    await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                }
                loginLoadings.IsRunning = false;
                IsBusy = false;
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Not Giriniz", "Tamam");
            }
           
        }

        /// <summary>
        /// Loads the existing notes for the header each time the page appears.
        /// </summary>
        protected async override void OnAppearing()
        {
            IsBusy = true;
            loginLoadings.IsRunning = true;
            var result = await service.GetOrderNote(this.HeaderId);
            listView.ItemsSource = result.Data;
            loginLoadings.IsRunning = false;
            IsBusy = false;
        }
    }
}
