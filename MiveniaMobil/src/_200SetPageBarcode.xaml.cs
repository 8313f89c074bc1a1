/*
 * Shows a ZXing scanner that hands its first decoded text to the given _200SetPage, then closes
 * itself as a modal page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using ZXing;
namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _200SetPageBarcode : ContentPage
    {
        public _200SetPage _200page { get; set; }
        public _200SetPageBarcode(_200SetPage page200)
        {
            InitializeComponent();
            _200page = page200; 
        }

        private void BarcodeScanner_OnScanResult(Result result)
        {
            // Runs the handling on the UI thread, where the scanner state and navigation are
            // changed.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // A code held in view is read on several frames; only the first read is handled.
                if (!BarcodeScanner.IsAnalyzing) return;
                BarcodeScanner.IsAnalyzing = false;
                await _200page.GetSerialBarcode(result.Text);
                // Closes only after GetSerialBarcode has finished with the scanned text.
                await Navigation.PopModalAsync();
            });
        }
    }
}
