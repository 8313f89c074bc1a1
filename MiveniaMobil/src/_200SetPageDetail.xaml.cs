/*
 * Shows the lines of one receipt header, identified by the id given to the constructor, and lets
 * the user filter them by serial code or delete a line by swiping. Each time the page appears it
 * fetches the lines from the service and keeps them in _200DetailList, which the search handler
 * filters. A delete triggers a fresh fetch, and the page pops itself when loading fails or no
 * lines remain.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Mivenia.Mobil
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class _200SetPageDetail : ContentPage
    {
        public long _HeaderId { get; set; }
        public List<_200SerialReceiptList> _200DetailList { get; set; }
        private ManageService _service = new ManageService();
        public _200SetPageDetail(long HeaderId)
        {
            _HeaderId = HeaderId;
            InitializeComponent();
        }
        /// <summary>
        /// Runs on every appearance, so the list is fetched again each time. A failed fetch alerts
        /// and closes the modal page.
        /// </summary>
        protected override async void OnAppearing()
        {
            var rst = await _service.Get_200ReciptDetail(_HeaderId);
            if (rst.IsSuccess)
            {
                _200DetailList = rst.Data;
                DetailList.ItemsSource = _200DetailList;
            }
            else
            {
                await DisplayAlert("Hata", "Liste Bilgisi Çekilemedi", "Tamam");
                await Navigation.PopModalAsync();
            }
        }
        private async void SearchSerial_SearchButtonPressed(object sender, EventArgs e)
        {
            // Match is exact and case-sensitive on SerialCode. Empty text restores the full cached
            // list.
            if (!string.IsNullOrEmpty(SearchSerial.Text))
            {
                List<_200SerialReceiptList> res = _200DetailList.Where(x => x.SerialCode == SearchSerial.Text)?.ToList();
                DetailList.ItemsSource = res;
            }
            else
                DetailList.ItemsSource = _200DetailList;
        }
        private async void ItemList_Invoked(object sender, EventArgs e)
        {
        }
        private async void ItemList_Clicked(object sender, EventArgs e)
        {
            // The swipe item's CommandParameter carries the row it was swiped on.
            var item = (sender as SwipeItem).CommandParameter as _200SerialReceiptList;
            var rst = await _service.Delete200ReciptLine(item.LineId);
            if (rst.IsSuccess)
            {
                // Reloads from the service instead of removing the row locally, and refreshes the
                // cached list so later searches see current data.
                var listrst = await _service.Get_200ReciptDetail(_HeaderId);
                if (listrst.IsSuccess)
                {
                    // Deleting the last line leaves nothing to show, so the page closes.
                    if (listrst.Data.Count > 0)
                    {
                        _200DetailList = listrst.Data;
                        DetailList.ItemsSource = listrst.Data;
                    }
                    else
                    {
                        await Navigation.PopModalAsync();
                    }
                }
                else
                {
                    await DisplayAlert("Hata", listrst.ErrorMessage, "Tamam");
                    await Navigation.PopModalAsync();
                }
            }
            else
            {
                await DisplayAlert("Hata", rst.ErrorMessage, "Tamam");
            }
        }
    }
}
