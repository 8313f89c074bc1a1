using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _140BarcodePage : ContentPage
	{
		_140Page page140;

		public _140BarcodePage(_140Page page140)
		{
			InitializeComponent();
			this.page140 = page140;
		}

		private void BarcodeScanner_OnScanResult(ZXing.Result result)
		{
	        // Scan results can arrive off the UI thread; the search and closing the page must run
	        // on it.
	        Device.BeginInvokeOnMainThread(async () =>
	        {
	            // A code held in view is read on several frames; only the first read is handled.
	            if (!BarcodeScanner.IsAnalyzing) return;
	            BarcodeScanner.IsAnalyzing = false;
	            await page140.GetSearchBarcode(result.Text);
	            await Navigation.PopModalAsync();
	        });
	    }
	}
}
