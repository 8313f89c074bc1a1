using Mivenia.Mobil.Model;
using System;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderKartelaDetail : ContentPage
    {
        public int HeaderId { get; set; }
        public List<Mivenia.Mobil.Model.PostModel.AddKartelaOrder> GetKartelaOrder { get; set; }
        public OrderKartelaDetail(int headerId)
        {
            InitializeComponent();
            this.HeaderId = headerId;
            GetKartelaOrder = new List<Mivenia.Mobil.Model.PostModel.AddKartelaOrder>();
        }
        public List<DetailModel> lists { get; set; } = new List<DetailModel>();
        protected override void OnAppearing()
        {
            
        }
        /// <summary>
        /// When the IsSelected box is unchecked, only the line id in lineId is deleted. When it is
        /// checked, the whole order header is deleted.
        /// </summary>
        private async void delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                loginLoadings.IsRunning = true;
                if (IsSelected.IsChecked == false)
                {
                     var answer = await DisplayAlert("Durum!", "Seçilen Kaydı Silmek Üzeresiniz Onaylıyor Musunuz?", "Evet", "Hayır");
                     if (answer)
                    {
                        if (!String.IsNullOrEmpty(lineId.Text))
                        {
                            var result = await service.OrderKartelaDelete(Convert.ToInt32(lineId.Text));
                            if (result.IsSuccess)
                            {
                                loginLoadings.IsRunning = false;
                                await DisplayAlert("Başarı", result.Data, "Tamam");
                                await Navigation.PopModalAsync();
                            }
                            else
                            {
                                loginLoadings.IsRunning = false;
                                await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                                
                            }
                        }
                        else
                        {
                            loginLoadings.IsRunning = false;
                            await DisplayAlert("Hatalı İşlem", "Lütfen Silmek İstediğiniz Kaydı Seçiniz", "Tamam");
                           
                        }

                    }
                    // The indicator is stopped here too, for the path where the user answered No.
                    loginLoadings.IsRunning = false;
                }
                else
                {
                    var answer = await DisplayAlert("Durum!", "Bu Fiş Bütün Detaylarıyla Silinecektir \n Onaylıyor Musunuz?", "Evet", "Hayır");
                    if (answer)
                    {
                        var result = await service.OrderKartelaDeleteAll(this.HeaderId);
                        if (result.IsSuccess)
                        {
                            loginLoadings.IsRunning = false;
                            await DisplayAlert("Başarı", result.Data, "Tamam");
                            await Navigation.PopModalAsync();
                        }
                        else
                        {
                            loginLoadings.IsRunning = false;
                            await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                           
                        }
                    }
                }
                
            }
            catch (Exception)
            {

                throw;
            }
            loginLoadings.IsRunning = false;
        }
     
        /// <summary>
        /// Reloads the lines for this header into GetKartelaOrder.
        /// </summary>
        private async void listView_Refreshing(object sender, EventArgs e)
        {
            IsBusy = true;
            try
            {

                var order = await service.GetKartelaOrder(this.HeaderId);
                this.GetKartelaOrder = order.Result;
                IsBusy = false;
            }
            catch (Exception)
            {
                IsBusy = false;
                throw;
            }
        }

        private async void button_Clicked(object sender, EventArgs e)
        {
            loginLoadings.IsRunning = true;
            await this.Navigation.PopModalAsync();
            loginLoadings.IsRunning = false;
        }
    }
}
