/*
 * Runs a modal barcode scan to choose a shelf. The first scanned code is matched against the
 * locations of the outbound warehouse selected on the parent page. A match writes the shelf's id
 * and name back to that page, and any scan then closes the modal.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using System;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _200SetPageShelfBarcode : ContentPage
    {
        ManageService _service = new ManageService();
        public _200SetPage _200page;
        public _200SetPageShelfBarcode(_200SetPage page200)
        {
            InitializeComponent();
            // Kept so the scan handler can read the chosen warehouse and write the shelf back.
            _200page = page200;
        }

        private void BarcodeScanner_OnScanResult(ZXing.Result result)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // A code held in view is read on several frames; only the first read is handled.
                if (!BarcodeScanner.IsAnalyzing) return;
                // Analysis is never switched back on here, since every path below closes the page.
                BarcodeScanner.IsAnalyzing = false;
                var locations = await _service.GetWarehouseLocation(_200page._SelectWarehouseOut);

                if (locations.IsSuccess)
                {
                    // Scanned text must equal Exlaption exactly; with duplicate labels, the first
                    // location wins.
                    WarehouseLocation item = locations.Data.FirstOrDefault(x => x.Exlaption == result.Text);

                    if (item != null)
                    {
                        // The result goes back only by setting the parent page's fields.
                        _200page._SelectShelfCode = item.RecId;
                        _200page._SelectShelfName = item.Exlaption;
                        await Navigation.PopModalAsync();
                    }
                    else
                    {

                        await DisplayAlert("Hata", "Raf Bulunamadı", "Tamam");

                        await Navigation.PopModalAsync();

                    }
                }
                else
                {

                    // A failed lookup shows the same message as an unknown code.
                    await DisplayAlert("Hata", "Raf Bulunamadı", "Tamam");
                    await Navigation.PopModalAsync();


                }


              
            });
        }

    }
}
