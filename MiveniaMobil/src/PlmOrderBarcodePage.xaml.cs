using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace Mivenia.Mobil
{
    /// <inheritdoc cref="ContentPage" />
    /// <summary>
    /// PlmOrderBarcodePage sınıfı
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlmOrderBarcodePage
    {
        public PlmOrderCheckPage _plmOrder { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PlmOrderBarcodePage"/> class.
        /// </summary>
        /// <param name="plmOrder">The PLM order.</param>
        public PlmOrderBarcodePage( PlmOrderCheckPage plmOrder)
        {
            InitializeComponent();

            _plmOrder = plmOrder;
        }
        /// <summary>
        /// Handles the OnScanResult event of the BarcodeScanner control.
        /// </summary>
        /// <param name="result">The result.</param>
        private void BarcodeScanner_OnScanResult( Result result )
        {
            // ZXing raises scan results off the UI thread, so setting the order page's property
            // and closing this page are moved onto the main thread.
            Device.BeginInvokeOnMainThread( async () =>
            {
                // A code held in view is read on several frames; only the first read is handled.
                if (!BarcodeScanner.IsAnalyzing) return;
                BarcodeScanner.IsAnalyzing = false;
                _plmOrder.GetSearchBarcode = result.ToString();
                // This page has to be opened modally for this to close it. The code is handed back
                // before the scanner closes.
                await Navigation.PopModalAsync();
            } );
        }

    }
}
