/*
 * Modal scanner page holding the OrderKartela page that opened it; on a decoded result it stops
 * analysis, hands the text to that page's ProductInfo, and closes itself only after the lookup has
 * finished, so the order page already shows the item when it reappears.
 */
namespace Mivenia.Mobil
{
   using System;
   using Xamarin.Forms;
   using Xamarin.Forms.Xaml;
   using ZXing.Net.Mobile.Forms;

   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class OrderKartelaBarcode : ContentPage
   {
      private OrderKartela orderKartela;

      public OrderKartelaBarcode(OrderKartela orderKartela)
      {
         this.InitializeComponent();

         this.orderKartela = orderKartela;
      }

      protected override void OnAppearing()
      {
         base.OnAppearing();
      }

      private void BarcodeScanner_OnScanResult(ZXing.Result result)
      {
         Device.BeginInvokeOnMainThread(async () =>
         {
            // A code held in view is read on several frames; only the first read is handled.
            if (!BarcodeScanner.IsAnalyzing) return;
            BarcodeScanner.IsAnalyzing = false;
            await this.orderKartela.ProductInfo(result.Text);
            await this.Navigation.PopModalAsync();
         });
      }
   }
}
