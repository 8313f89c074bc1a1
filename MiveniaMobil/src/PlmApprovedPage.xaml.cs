/*
 * Loads the approved samples for the given user and type flag each time the page appears, and
 * shows them in a list that can be filtered by search text. The full result is kept in
 * GetSampleList, so the search handlers filter or restore it without calling the service again. If
 * loading fails, an alert is shown and the modal page is closed.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlmApprovedPage : ContentPage
    {
        public int _UserId { set; get; }
        public bool _Type { get; set; }

        /// <summary>
        /// Holds the last full result and starts empty, so a search before loading finishes shows
        /// an empty list.
        /// </summary>
        public List<SampleList> GetSampleList { set; get; } = new List<SampleList>();
        public ManageService _service = new ManageService();
        public PlmApprovedPage(int userId, bool type)
        {
            InitializeComponent();
            _UserId = userId;
            _Type = type;
        }

        /// <summary>
        /// Runs on every appearance, so the data is fetched again and any active filter is replaced
        /// by the full list.
        /// </summary>
        protected override async void OnAppearing()
        {
            var res= await _service.GetApprovedSampleList(_UserId, _Type);
            if (res.IsSuccess)
            {
                this.DataList.ItemsSource = res.Data;
                GetSampleList = res.Data;

            }
            else
            {
                await DisplayAlert("Hata", res.ErrorMessage, "Tamam");
                await Navigation.PopModalAsync();
            }
        }

        private void SearchSample_SearchButtonPressed(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.SearchSample.Text))
            {
                // Matching is a case-sensitive substring test on SampleCode or OrderNo.
                var filter = GetSampleList.Where(x => x.SampleCode.Contains(this.SearchSample.Text) || x.OrderNo.Contains(this.SearchSample.Text)).ToList();
                this.DataList.ItemsSource = filter;
            }
            else
            {
                this.DataList.ItemsSource = GetSampleList;
            }

        }

        /// <summary>
        /// Only an emptied box restores the full list here; typed text filters only when the search
        /// button is pressed.
        /// </summary>
        private void SearchSample_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.SearchSample.Text))
            {
                this.DataList.ItemsSource = GetSampleList;
            }
        }
    }
}
