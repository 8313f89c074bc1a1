/*
 * Shows the current user's sample list, lets the user filter it by text or barcode, and marks
 * items as started or finished through swipe actions. OnAppearing loads the list from
 * ManageService for the default user and keeps a full copy in GetSampList. The search handlers
 * filter from that copy without calling the service again. After each successful update, the swipe
 * handlers reload the list from the service, replace both the displayed source and the copy, and
 * clear the search text.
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
    public partial class PlmOrderCheckPage : ContentPage
    {
        private ManageService _service = new ManageService();
        /// <summary>
        /// Filled from the default user's DefultID in OnAppearing and reused by the reloads after
        /// each update.
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// Full unfiltered list from the last successful load. The search handlers filter from it
        /// and restore it.
        /// </summary>
        public List<SampleList> GetSampList { get; set; } = new List<SampleList>();
        /// <summary>
        /// When this holds text, OnAppearing puts it into the search bar. Setting the text does not
        /// filter the list, because filtering happens only when the search button is pressed.
        /// </summary>
        public string GetSearchBarcode { get; set; }
        public PlmOrderCheckPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The list is fetched again every time the page appears, which resets the display to the
        /// full list. On a failed load the error is shown and the page is popped, but the rest of
        /// this method still runs.
        /// </summary>
        protected override async void OnAppearing()
        {
            loadings.IsVisible = true;
            var user = await App.Database.GetDefaultUser();
            UserId = user.DefultID;
            SampleListResult sample = await _service.GetSampleList(user.DefultID, false);
            if (sample.IsSuccess)
            {
                DataList.ItemsSource = sample.Data;
                GetSampList = sample.Data;
            }
            else
            {
                await DisplayAlert("Hata", sample.ErrorMessage, "Tamam");
                await Navigation.PopAsync();
            }
            if (!string.IsNullOrEmpty(GetSearchBarcode))
            {
                SearchSample.Text = GetSearchBarcode;
                SearchSample.Focus();
            }
            loadings.IsVisible = false;
        }
        private async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            PlmApprovedPage page = new PlmApprovedPage(UserId,false);
            await Navigation.PushModalAsync(page);
        }

        private void SearchSample_SearchButtonPressed(object sender, EventArgs e)
        {
            // An empty search box shows the whole list again.
            if(!string.IsNullOrEmpty(SearchSample.Text))
            {
                // Keeps items whose SampleCode or OrderNo contains the text as a case-sensitive
                // substring. For example, "12" matches a SampleCode of "S-123".
                var list = GetSampList.Where(x => x.SampleCode.Contains(SearchSample.Text) || x.OrderNo.Contains(SearchSample.Text)).ToList();
                DataList.ItemsSource = list;
                return;
            }
            DataList.ItemsSource = GetSampList;
        }

        /// <summary>
        /// Only clearing the box resets the list; typing does not filter it.
        /// </summary>
        private void SearchSample_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(string.IsNullOrEmpty(SearchSample.Text))
            {
                DataList.ItemsSource = GetSampList;
            }
        }
        private void ItemEndList_Invoked(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Sends the finish update for the swiped item. The status code depends on whether
        /// ActualDate still holds the 1900-01-01 value that this page treats as not started.
        /// </summary>
        private async void ItemEndList_Clicked(object sender, EventArgs e)
        {
            loadings.IsVisible = true;
            var btn = sender as SwipeItem;
            SampleList item = (btn.CommandParameter as SampleList);
            // For a not-started item the user must confirm first, and the update then sends code
            // 3. Choosing cancel skips the update and only hides the loading indicator.
            if (item.ActualDate.ToString("yyyy-MM-dd") == "1900-01-01")
            {
                bool result = await DisplayAlert("Bilgi", "Bu Görev Başlatılmamıştır.\n Devam Ederseniz Başlangıç ve Bitiş Tarihleri Aynı Olacaktır.", "Devam", "İptal");
                if (result)
                {
                    var update = await _service.UpdateSampleList(item.LineId, 3);
                    if (update.IsSuccess)
                    {
                        await DisplayAlert("Başarılı", "Görev Başarıyla Tamamlandı", "Tamam");
                        SampleListResult sample = await _service.GetSampleList(UserId, false);
                        if (sample.IsSuccess)
                        {
                            DataList.ItemsSource = sample.Data;
                            GetSampList = sample.Data;
                            // GetSampList is replaced before the text is cleared, so the
                            // TextChanged handler that this triggers restores the newly loaded
                            // list.
                            SearchSample.Text = "";
                        }
                        else
                        {
                            await DisplayAlert("Hata", sample.ErrorMessage, "Tamam");
                            await Navigation.PopAsync();
                        }
                    }
                    else
                    {
                        await DisplayAlert("Hata", update.ErrorMessage, "Tamam");
                    }
                }
            }
            else
            {
                // An item that is already started is sent code 2 with no confirmation.
                var result = await _service.UpdateSampleList(item.LineId, 2);
                if(result.IsSuccess)
                {
                    await DisplayAlert("Başarılı", "Görev Başarıyla Tamamlandı", "Tamam");
                    SampleListResult sample = await _service.GetSampleList(UserId, false);
                    if (sample.IsSuccess)
                    {
                        DataList.ItemsSource = sample.Data;
                        GetSampList = sample.Data;
                        SearchSample.Text = "";
                    }
                    else
                    {
                        await DisplayAlert("Hata", sample.ErrorMessage, "Tamam");
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                }
            }
            loadings.IsVisible = false;
        }

        private void ItemBeginList_Invoked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends code 1 for the swiped item, but only when its ActualDate still equals the
        /// not-started 1900-01-01 value. Any other date produces an error alert and no update.
        /// </summary>
        private async void ItemBeginList_Clicked(object sender, EventArgs e)
        {
            loadings.IsVisible = true;
            var btn = sender as SwipeItem;
            SampleList item = (btn.CommandParameter as SampleList);
            if(item.ActualDate.ToString("yyyy-MM-dd")=="1900-01-01")
            {
                var result = await _service.UpdateSampleList(item.LineId, 1);
                if (result.IsSuccess)
                {
                    await DisplayAlert("Başarılı", "Görev Başarıyla Başlatıldı", "Tamam");
                    SampleListResult sample = await _service.GetSampleList(UserId, false);
                    if (sample.IsSuccess)
                    {
                        DataList.ItemsSource = sample.Data;
                        GetSampList = sample.Data;
                        SearchSample.Text = "";
                    }
                    else
                    {
                        await DisplayAlert("Hata", sample.ErrorMessage, "Tamam");
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Hata", "Bu Görev Zaten Başlatılmış", "Tamam");
            }
            loadings.IsVisible = false;
        }

        private async void barcodeRead_Clicked(object sender, EventArgs e)
        {
            // The barcode page receives this page instance as a constructor argument.
            PlmOrderBarcodePage page = new PlmOrderBarcodePage(this);
            await Navigation.PushModalAsync(page);
        }
    }
}
