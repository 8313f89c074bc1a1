using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlmCheckBarcodePage : ContentPage
    {
		public PlmCheckPage _plmCheckPage
		{
			get;
			set;
		}
        public PlmCheckBarcodePage(PlmCheckPage plmCheckPage)
        {
			
			InitializeComponent();

			_plmCheckPage = plmCheckPage;
        }

		void BarcodeScanner_OnScanResult(ZXing.Result result)
		{
			// Scan results arrive off the UI thread, so the caller's value and page closing run on
			// the main thread.
			Device.BeginInvokeOnMainThread(async () =>
			{
				// A code held in view is read on several frames; only the first read is handled.
				if (!BarcodeScanner.IsAnalyzing) return;
				BarcodeScanner.IsAnalyzing = false;
				_plmCheckPage.GetSearchBarcode = result.ToString();
				await Navigation.PopModalAsync();
			});
		}
	}
}
