/*
 * A modal scanner page that passes the first barcode it reads to the serial count page that opened
 * it, then closes itself.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarehouseSerialCountBarcodePage : ContentPage
    {
        private readonly WarehouseSerialCountPage _page;
        public WarehouseSerialCountBarcodePage(WarehouseSerialCountPage page)
        {
            _page = page;
            InitializeComponent();
        }

        private void BarcodeScanner_OnScanResult(Result result)
        {
            // The scanner and navigation calls run on the main thread.
            Device.BeginInvokeOnMainThread(async () => {
                // A code held in view is read on several frames; only the first read is handled.
                if (!BarcodeScanner.IsAnalyzing) return;
                BarcodeScanner.IsAnalyzing = false;
                await _page.GetSerial(result.Text);
                // The page closes only after GetSerial completes, so the serial is handled before
                // the count page shows again.
                await Navigation.PopModalAsync();
                
            });
        }

    }
}
