/*
 * Looks up a product by the barcode typed into the entry and fills the page's labels with its
 * price, stock, package quantity and code, and shows its Base64-encoded image. If the lookup
 * fails, an alert is shown instead.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductInfoPage : ContentPage
    {
        private ManageService _service = new ManageService();
        public ProductInfoPage()
        {
            InitializeComponent();
        }

        private void barcodeRead_Clicked(object sender, EventArgs e)
        {
        }

        private async void txtBarcode_Completed(object sender, EventArgs e)
        {
            // The entry's text goes to the service as it is, so empty text still triggers a
            // lookup.
            await GetInfo(txtBarcode.Text);
        }

        public async Task GetInfo(string barcode)
        {
            var info = await _service.GetProductInfo(barcode, 0, 0);

            if (info.IsSuccess)
            {
                lblBarcode.Text = "Barkod:" + info.Data.Barcode;
               lblBeden.Text = "Beden:";
                lblColor.Text = "Renk";
                // The "0.##" format shows at most two decimals and drops trailing zeros, so 12.50
                // shows as 12.5 and 12.00 as 12.
                lblFiyat1.Text = "Toptan Fiyatı:"+info.Data.Price.ToString("0.##");
                lblFiyat2.Text = "PSF Fiyatı:"+info.Data.PsfPrice.ToString("0.##");
                lblLot.Text = "Lot İçi Miktar:";
                lblPackage.Text = "Paket İçi Miktarı:"+ info.Data.PackageQty.ToString();
                lblProduct.Text = "Ürün Kodu:"+ info.Data.InventoryCode;
                lblStock.Text = "Stok Miktarı:"+info.Data.Stock.ToString("0.##");
                // The lambda decodes the Base64 string into a fresh stream each time the image
                // source is read, not when this line runs.
                ImageType90.Source = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(info.Data.Images)));
                
            }
            else
            {
                // Only reached when IsSuccess is false, so info.Data is not read on failure.
                await DisplayAlert("Sonuç Bulunamadı", "Okutulan Ürün Bulunamadı", "Hata");
            }
        }
    }
}
