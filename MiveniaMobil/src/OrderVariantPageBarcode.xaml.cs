/*
 * Modal scanner page that passes the first decoded barcode text to the order page that opened it,
 * waits for that lookup, then closes itself.
 */
using System;
using ZXing.Net.Mobile.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderVariantPageBarcode : ContentPage {
        OrderVariantPage orderPage;
        public OrderVariantPageBarcode(OrderVariantPage orderPage) {
            InitializeComponent();
            this.orderPage = orderPage;
        }

        private void BarcodeScanner_OnScanResult(ZXing.Result result) {
            // Queued on the main thread, so each decoded frame checks and clears IsAnalyzing in
            // turn.
            Device.BeginInvokeOnMainThread(async () => {
                // A code held in view is read on several frames; only the first read is handled.
                if (!BarcodeScanner.IsAnalyzing) return;
                BarcodeScanner.IsAnalyzing = false;
                await orderPage.getProductInfo(result.Text);
                // Closes only after the lookup completes.
                await Navigation.PopModalAsync();
            });
        }
    }
}
