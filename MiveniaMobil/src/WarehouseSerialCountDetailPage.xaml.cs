/*
 * Shows the serial count rows of one header, lets the user delete a row by swiping and filters the
 * rows by serial code. OnAppearing loads the rows from the service with the default user's id and
 * stores that id in UserId. The delete handler reuses UserId to reload, so it depends on
 * OnAppearing having run first. SerialList keeps the full loaded list. Searches only change what
 * DetailList shows, and an empty search box brings the full list back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarehouseSerialCountDetailPage : ContentPage
    {
        public int HeaderId { get; set; }
        /// <summary>
        /// Full unfiltered list from the last successful load. Filtering never writes into it.
        /// </summary>
        public List<SerialCountDetail> SerialList { get; set; } = new List<SerialCountDetail>();
        public int UserId { get; set; }
        public ManageService servis = new ManageService();
        public WarehouseSerialCountDetailPage(int headerId)
        {
            HeaderId = headerId;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            var user = await App.Database.GetDefaultUser();
            UserId = user.DefultID;
            // Runs on every appearance, so returning to the page fetches the list again.
            var result = await servis.GetSerialCountList(HeaderId,user.DefultID);
            if (result.IsSuccess)
            {
                DetailList.ItemsSource = result.Data;
                SerialList = result.Data;
            }
            else
            {
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                await Navigation.PopAsync();
            }
            base.OnAppearing();
        }

        private void ItemList_Invoked(object sender, EventArgs e)
        {
            
        }

        private async void ItemList_Clicked(object sender, EventArgs e)
        {
            var item= (sender as SwipeItem).CommandParameter as SerialCountDetail;
            // After a successful delete the whole list is fetched again instead of removing the
            // row locally.
            var result = await servis.DeleteSerialCount(item.Id);
            if (result.IsSuccess)
            {
                var resultList = await servis.GetSerialCountList(HeaderId, UserId);
                if (resultList.IsSuccess)
                {
                    DetailList.ItemsSource = resultList.Data;
                    SerialList = resultList.Data;
                }
                else
                {
                    await DisplayAlert("Hata", resultList.ErrorMessage, "Tamam");
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
            }
        }

        private async void search_SearchButtonPressed(object sender, EventArgs e)
        {
            if (SerialList.Count > 0)
            {
                if (!string.IsNullOrEmpty(search.Text))
                {
                    // Uses case-sensitive substring matching, so "AB" matches "XAB1" but not
                    // "xab1".
                    var lst = SerialList.Where(x => x.SerialCode.Contains(search.Text)).ToList();
                    // When nothing matches, the list that was showing stays on screen.
                    if (lst.Count > 0)
                    {
                        DetailList.ItemsSource = lst;
                    }
                }
                else
                {
                    DetailList.ItemsSource = SerialList;
                }
            }
            else
            {
                await DisplayAlert("Hata", "Listede Aranacak Birşey Bulunamadı", "Tamam");
            } 
        }

        private void search_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the box restores the full list without pressing the search button.
            if (string.IsNullOrEmpty(search.Text))
            {
                DetailList.ItemsSource = SerialList;
            }
        }
    }
}
