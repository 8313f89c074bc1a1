/*
 * Shows the serial lines of one header in a modal page. Lines are loaded whenever the page
 * appears, can be filtered by serial code, and can be deleted by swiping. After a delete, the
 * remaining lines from the service replace the list, and their row count and quantity total are
 * pushed back to the parent page.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _140SerialDetailPage : ContentPage
    {
        private ManageService _service = new ManageService();
        public int HeaderId { get; set; }
        /// <summary>
        /// Full unfiltered list. Search filters against it and a delete replaces it.
        /// </summary>
        public List<_140SerialList> _140DetailList { get; set; }
        /// <summary>
        /// Parent page whose totals are kept in step with deletions.
        /// </summary>
        private _140SerialPage _140page;

        public _140SerialDetailPage(int headerId, _140SerialPage page140)
        {
            InitializeComponent();
            HeaderId = headerId;
            _140page = page140;
        }
        protected override async void OnAppearing()
        {
            // Runs on every appearance, so each return to the page reloads the list and drops any
            // active filter.
            var get140Serial = await _service.List140Serial(HeaderId);
            if (get140Serial.IsSuccess)
            {
                _140DetailList = get140Serial.Data;
                DetailList.ItemsSource = _140DetailList;
            }
            else
            {
                await DisplayAlert("İşlem Başarısız", get140Serial.ErrorMessage, "Tamam");
                await Navigation.PopModalAsync();
            }

        }
        private void SearchSerial_SearchButtonPressed(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(SearchSerial.Text))
            {
                // Matches exactly and case-sensitively, so "ab1" does not match "AB1".
                var filtered = _140DetailList.Where(x => x.SerialCode == SearchSerial.Text).ToList();
                DetailList.ItemsSource = filtered;
            }
            else
                DetailList.ItemsSource = _140DetailList;
        }

        private void ItemList_Clicked(object sender, EventArgs e)
        {

        }

        private async void ItemList_Invoked(object sender, EventArgs e)
        {
            var selected = (sender as SwipeItem).CommandParameter as _140SerialList;

            // The service answers with the lines that remain after the delete.
            var deleteResult = await _service.Delete140Serial(selected.LineId);

            if (deleteResult.IsSuccess)
            {
                if (deleteResult.Data.Count != 0)
                {
                    _140DetailList = deleteResult.Data;
                    DetailList.ItemsSource = _140DetailList;
                    // Rows with Qty 2 and 3 give TotalCount 2 and TotalCountQty 5.
                    _140page.TotalCount = deleteResult.Data.Count;
                    _140page.TotalCountQty = deleteResult.Data.Sum(x => x.Qty);
                }
                else
                {
                    await DisplayAlert("İşlem Sonucu", "Silme İşlemi Başarılı.Başka Ürün Bulunamadı", "Tamam");
                    // With no rows left, both totals become zero before the modal closes.
                    _140page.TotalCount = deleteResult.Data.Count;
                    _140page.TotalCountQty = deleteResult.Data.Sum(x => x.Qty);
                    await Navigation.PopModalAsync();
                }
            }
            else
            {
                // On failure the shown list and the parent totals stay unchanged.
                await DisplayAlert("İşlem Sonucu", deleteResult.ErrorMessage, "Tamam");
            }

        }
    }
}
