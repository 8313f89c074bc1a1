using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _134BarcodePage : ContentPage
    {
        _134Page page134;
        public _134BarcodePage(_134Page page134)
        {
            InitializeComponent();
            this.page134 = page134;
        }

        private void BarcodeScanner_OnScanResult(Result result)
        {
            // Hop to the main thread before touching navigation or the calling page.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // A code held in view is read on several frames; only the first read is handled.
                if (!BarcodeScanner.IsAnalyzing) return;
                BarcodeScanner.IsAnalyzing = false;
                await page134.GetSearchBarcode(result.Text);
                // Close only after the caller's search has finished.
                await Navigation.PopModalAsync();
            });
        }
    }
}
