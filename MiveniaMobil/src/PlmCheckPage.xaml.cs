/*
 * Shows the current user's sample work list in a Xamarin.Forms page and lets the user start or
 * finish each line from swipe items. OnAppearing reads the default user from the local database,
 * stores its id in UserId and loads the list from ManageService into both the list view and
 * GetSampList. The start and finish handlers send a status update for the swiped line, then reload
 * the list with the stored UserId. Search filters the cached GetSampList in memory instead of
 * calling the service again. Toolbar actions open the approved page and a barcode page as modals.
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
    public partial class PlmCheckPage : ContentPage
    {
        public int UserId { get; set; }
        public string GetSearchBarcode { get; set; }
        /// <summary>
        /// Starts as an empty list, so a search before the first load shows an empty result instead
        /// of touching a null list.
        /// </summary>
        public List<SampleList> GetSampList { get; set; } = new List<SampleList>();

        ManageService _service = new ManageService();

        public PlmCheckPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            //Mevcut Kullanıcı Bilgisi Hafızaya Atılır
            Model.Data.DefaultUser tekuser = await App.Database.GetDefaultUser();
            // Later handlers reuse this stored id for their reloads, so they depend on this method
            // having run first.
            UserId = tekuser.DefultID;

            //Servisden Kullanıcının İşlerini Cağırıyoruz
            SampleListResult dto = await _service.GetSampleList(tekuser.DefultID, true);
            if (dto.IsSuccess == true)
            {
                // The same result is kept in GetSampList, which is the unfiltered source that the
                // search handlers filter and restore from.
                DataList.ItemsSource = dto.Data;
                GetSampList = dto.Data;
            }
            else
            {
                await DisplayAlert("Hata", dto.ErrorMessage, "Tamam");
                await Navigation.PopAsync();
            }

            //Ana Sayfada Barkodla Böylesine Bir İş Yoksa Barkod Okutulan Numune Kodunu Arat
            if (!string.IsNullOrEmpty(GetSearchBarcode))
            {
                // Setting Text only fills and focuses the box: TextChanged restores the full list
                // only when the text is empty, so the list is not filtered until the user presses
                // search.
                SearchSample.Text = GetSearchBarcode;
                SearchSample.Focus();
            }
        }


        //Satıra Geçilerek İşi Bitir
        private void ItemEndList_Invoked(object sender, System.EventArgs e)
        {

        }

        private async void ItemEndList_Clicked(object sender, System.EventArgs e)
        {
            //Yükleme Gösterip Servise Gidiliyor
            loadings.IsVisible = true;

            //Formal Olarak Seçilen Sipariş Lineneri Güncelleme Alanına Çekiliyor
            SwipeItem item = sender as SwipeItem;
            // Each row's swipe item carries its own SampleList as CommandParameter, which is how
            // the handler finds the line to update.
            SampleList selectedLines = item.CommandParameter as SampleList;

            //Planlama Listesi Seçilen Ürünün ActualDate Default Değere Eşitse Girilebilir

            if (selectedLines.ActualDate.ToString("yyyy-MM-dd") == "1900-01-01")
            {
                //Eğer Başlatılmamış Ürünlerin Bitirilmesine Devam Edilmek İstiyorsa Onay
                var onay = await DisplayAlert("Bilgi", "Bu Görev Başlatılmamıştır.\n Devam Ederseniz Başlangıç ve Bitiş Tarihleri Aynı Olacaktır.", "Devam", "İptal");
                // If the user cancels, nothing is sent and the method falls through to hide the
                // loading indicator.
                if (onay)
                {
                    // Status 3 is sent only when finishing a line whose ActualDate is still
                    // 1900-01-01, after the user confirms.
                    intResult res = await _service.UpdateSampleList(selectedLines.LineId, 3);
                    if (res.IsSuccess == true)
                    {
                        await DisplayAlert("Başarılı", "Görev Başarıyla Tamamlandı", "Tamam");

                        //Daha Sonra Tekrar Listeyi Çek
                        SampleListResult dto = await _service.GetSampleList(UserId, true);
                        // The list is reloaded from the service rather than edited locally.
                        // Clearing the search text also resets any active filter.
                        if (dto.IsSuccess == true)
                        {
                            DataList.ItemsSource = dto.Data;
                            GetSampList = dto.Data;
                            SearchSample.Text = string.Empty;
                        }
                        else
                        {
                            await DisplayAlert("Hata", dto.ErrorMessage, "Tamam");
                            // A failed reload closes the page instead of leaving a stale list on
                            // screen.
                            await Navigation.PopAsync();
                        }
                    }
                    else
                    {
                        await DisplayAlert("Hata", res.ErrorMessage, "Tamam");
                    }
                }
            }
            else
            {
                // Status 2 is sent when finishing a line that already has a real ActualDate, with
                // no confirmation.
                intResult res = await _service.UpdateSampleList(selectedLines.LineId, 2);
                if (res.IsSuccess == true)
                {
                    await DisplayAlert("Başarılı", "Görev Başarıyla Tamamlandı", "Tamam");

                    //Daha Sonra Tekrar Listeyi Çek
                    SampleListResult dto = await _service.GetSampleList(UserId, true);
                    if (dto.IsSuccess == true)
                    {
                        DataList.ItemsSource = dto.Data;
                        GetSampList = dto.Data;
                        SearchSample.Text = string.Empty;
                    }
                    else
                    {
                        await DisplayAlert("Hata", dto.ErrorMessage, "Tamam");
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    await DisplayAlert("Hata", res.ErrorMessage, "Tamam");
                }
            }
            //Yüklemeyi Kapat Son
            loadings.IsVisible = false;
        }


        //Satıra Geçilerek İşi Başlat
        private void ItemBeginList_Invoked(object sender, System.EventArgs e)
        {

        }

        private async void ItemBeginList_Clicked(object sender, System.EventArgs e)
        {
            //Yükleme Gösterip Servise Gidiliyor
            loadings.IsVisible = true;

            //Formal Olarak Seçilen Sipariş Lineneri Güncelleme Alanına Çekiliyor
            SwipeItem item = sender as SwipeItem;
            // Only the date part is compared. For example, 1900-01-01 14:30 still formats to
            // "1900-01-01", so it counts as not started.
            SampleList selectedLines = item.CommandParameter as SampleList;

            //Planlama Listesi Seçilen Ürünün ActualDate Default Değere Eşitse Girilebilir

            if (selectedLines.ActualDate.ToString("yyyy-MM-dd") == "1900-01-01")
            {
                // Status 1 is sent only for a line whose ActualDate is still 1900-01-01. An
                // already started line goes to the error branch and no request is made.
                intResult res = await _service.UpdateSampleList(selectedLines.LineId, 1);
                if (res.IsSuccess == true)
                {
                    await DisplayAlert("Başarılı", "Görev Başarıyla Başlatıldı", "Tamam");

                    //Daha Sonra Tekrar Listeyi Çek
                    SampleListResult dto = await _service.GetSampleList(UserId, true);
                    if (dto.IsSuccess == true)
                    {
                        DataList.ItemsSource = dto.Data;
                        GetSampList = dto.Data;
                        SearchSample.Text = string.Empty;
                    }
                    else
                    {
                        await DisplayAlert("Hata", dto.ErrorMessage, "Tamam");
                        await Navigation.PopAsync();
                    }

                }
                else
                {
                    await DisplayAlert("Hata", res.ErrorMessage, "Tamam");
                }
            }
            else
            {
                // The loading indicator is still hidden below, because every branch reaches the
                // end of the method.
                await DisplayAlert("Hata", "Bu Görev Zaten Başlatılmış", "Tamam");
            }

            //Yüklemeyi Kapat Son
            loadings.IsVisible = false;
        }


        //Arama Butonuna Basılınca Numune Kodu İle Arama Yapar
        private void SearchSample_SearchButtonPressed(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(SearchSample.Text))
            {
                // string.Contains is ordinal and case-sensitive, so "ab" does not match a code
                // like "AB12". The search text can appear anywhere in the code, not only at its
                // start.
                List<SampleList> samplelistget = GetSampList.Where(x => x.SampleCode.Contains(SearchSample.Text)).ToList();
                DataList.ItemsSource = samplelistget;
            }
            else
            {
                // Pressing search with an empty box shows the full cached list again.
                DataList.ItemsSource = GetSampList;
            }
        }


        //Arama Sıfırlanmayıp Orijinal Halinin Getirilmesi Sağlanır
        private void SearchSample_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Only clearing the box changes the list here. Typing alone does not filter, because
            // filtering happens only when search is pressed.
            if (string.IsNullOrEmpty(SearchSample.Text))
            {
                DataList.ItemsSource = GetSampList;
            }
        }



        private async void ToolbarItem_Clicked(object sender, System.EventArgs e)
        {
            // Passes the UserId stored by OnAppearing, so the approved page gets the same user as
            // this list.
            PlmApprovedPage approvedPage = new PlmApprovedPage(UserId, true);
            await Navigation.PushModalAsync(approvedPage);
        }

        private async void barcodeRead_Clicked(object sender, System.EventArgs e)
        {
            // The barcode page is handed this page instance itself, not a copy of its data.
            PlmCheckBarcodePage barcodePage = new PlmCheckBarcodePage(this);
            await Navigation.PushModalAsync(barcodePage);
        }

        private void ItemNote_Invoked(object sender, System.EventArgs e)
        {

        }

        private void ItemNote_Clicked(object sender, System.EventArgs e)
        {

        }
    }
}
