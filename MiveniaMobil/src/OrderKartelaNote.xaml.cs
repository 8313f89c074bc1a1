/*
 * Modal page for the notes of one header, given by the HeaderId passed in. Each time it appears it
 * loads the existing notes into listView through GetOrderNote, and the button posts the typed text
 * as a new OrderNote with the default user's DefultID, closing the page only when the insert
 * succeeds. Empty text is refused before any service call.
 */
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderKartelaNote : ContentPage
    {
        ManageService _service = new ManageService();
        public int HeaderId { get; set; }
        public OrderKartelaNote(int headerId)
        {
            InitializeComponent();

            HeaderId = headerId;
        }

        private async void Button_Clicked(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtNote.Text))
            {
                // The default user is looked up on each save, so the note carries whichever user
                // is default at that moment.
                var user = await App.Database.GetDefaultUser();

                OrderNote orderNote = new OrderNote();
                orderNote.HeaderId = HeaderId;
                orderNote.Note = txtNote.Text;
                orderNote.UserId = user.DefultID;

                var res = await _service.OrderNoteInsert(orderNote);

                if (res.IsSuccess)
                {
                    await this.DisplayToastAsync("Not Başarıyla Kaydedildi", 3000);
                    await Navigation.PopModalAsync();
                }
                else
                {
                    await DisplayAlert("Hata", "Not Kaydedilemedi", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Bir Not Giriniz", "Tamam");
                txtNote.Focus();
            }


        }

        protected async override void OnAppearing()
        {
            // Unlike OrderKartela, this page does not hide IsBusy, so these assignments set the
            // page's own busy state.
            IsBusy = true;
            loginLoadings.IsRunning = true;
            var result = await _service.GetOrderNote(this.HeaderId);
            if (result.IsSuccess)
            {
                listView.ItemsSource = result.Data;
            }
            else
            {
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
            }
            loginLoadings.IsRunning = false;
            IsBusy = false;
        }
    }
}
