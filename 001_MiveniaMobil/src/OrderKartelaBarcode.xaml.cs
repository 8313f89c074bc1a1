using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderKartelaBarcode : ContentPage
    {
        public OrderKartela ordarKartela;
        public OrderKartelaBarcode(OrderKartela orderKartela)
        {
            InitializeComponent();
            this.ordarKartela = orderKartela;
        }

        /// <summary>
        /// A new scanner is pushed every time this page appears.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var scanPage = new ZXingScannerPage();
            scanPage.OnScanResult += (result) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The scanner is popped before the product loads, so ProductInfo fills the
                    // OrderKartela page underneath.
                    await Navigation.PopModalAsync();
                    await ordarKartela.ProductInfo(result.Text);
                });
            };
            await this.Navigation.PushModalAsync(scanPage);
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

    }
}
