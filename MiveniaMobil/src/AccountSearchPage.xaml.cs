using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mivenia.Mobil.Service;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountSearchPage : ContentPage
    {
        /// <summary>
        /// Set from the constructor, then replaced by the search box text on each search, so it
        /// holds the last query sent to the service.
        /// </summary>
        public string SearchAccCode { get; set; }

        /// <summary>
        /// Listeners get the chosen account's code, or an empty string on back, just before the
        /// modal page is popped.
        /// </summary>
        public event EventHandler<string> SearchValue;

        private ManageService service = new ManageService();

        public AccountSearchPage(string searchAccCode)
        {
            InitializeComponent();
            SearchAccCode = searchAccCode;
        }

        private async void SearchAcc_SearchButtonPressed(object sender, EventArgs e)
        {
            this.SearchAccCode = this.AccSearch.Text;
            var result = await service.SearchAcc(SearchAccCode);
            // On success the list is rebound to the returned Data; otherwise the service's Message
            // is shown in an alert.
            if (result.IsSuccess)
            {
                this.AccList.ItemsSource = result.Data;
            }
            else
            {
                await DisplayAlert("Hata", result.Message, "Tamam");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so this method itself closes the
            // page after sending the empty string.
            SearchValue.Invoke(this, "");
            Navigation.PopModalAsync();
            return true;
        }

        private void SwipeView_SwipeStarted(object sender, SwipeStartedEventArgs e)
        {
        }

        private void SwipeView_SwipeEnded(object sender, SwipeEndedEventArgs e)
        {
        }

        private async void SwipeItem_Invoked(object sender, EventArgs e)
        {
            // The swipe item's CommandParameter is cast to the account model, and its AccCode is
            // passed to listeners.
            var currAcc = (Model.CurrAcc)((SwipeItem)sender).CommandParameter;
            SearchValue.Invoke(this, currAcc.AccCode);
            await this.Navigation.PopModalAsync();
        }
    }
}
