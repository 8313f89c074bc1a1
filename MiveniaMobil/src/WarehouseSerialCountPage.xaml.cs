/*
 * Counts serial-numbered stock for one warehouse under a count header. A barcode typed or scanned
 * into txtBarcode is looked up through ManageService, and the result is shown on screen. With the
 * serial-read toggle off, the user posts it with Send. With the toggle on, every successful lookup
 * is posted at once through SendSerial. With the delete toggle on, the same entry instead removes
 * that serial from the count and reloads the total. GetSerial hands its result to SendSerial
 * through ReadSerial and WrongWarehouse, so a lookup must come before a send.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarehouseSerialCountPage : ContentPage
    {
        public int  WarehouseId { get; set; }
        public int HeaderId { get; set; }
        /// <summary>
        /// Holds the last successful lookup. It is cleared after a successful insert, and null
        /// means there is nothing to send.
        /// </summary>
        public SerialCountProductInfo ReadSerial { get; set; }
        /// <summary>
        /// When true, GetSerial posts each looked-up serial itself and the Send button is disabled.
        /// </summary>
        public bool SerialRead { get; set; } = false;
        /// <summary>
        /// When true, completing the barcode entry deletes the serial instead of looking it up.
        /// </summary>
        public bool DeleteRead { get; set; } = false;
        /// <summary>
        /// Set only in OnAppearing when HeaderId is non-zero, so DeleteSerial sends 0 for a page
        /// opened with header 0.
        /// </summary>
        public int UserId { get; set; }
        /// <summary>
        /// Set by GetSerial when the service succeeds but still returns an error message.
        /// SendSerial then shows a notice before posting.
        /// </summary>
        public bool WrongWarehouse { get; set; } = false;
        ManageService servis = new ManageService();

        public WarehouseSerialCountPage(int warehouse,int headerId)
        {
            WarehouseId = warehouse;
            HeaderId = headerId;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            // A zero header skips loading the user and the running total.
            if (HeaderId != 0)
            {
                var defaultuser = await App.Database.GetDefaultUser();
                UserId = defaultuser.DefultID;
                var total = await servis.GetSerialCountTotal(HeaderId, defaultuser.DefultID);
                if (total.IsSuccess) txtTotal.Text = total.Data.ToString();
            }
            txtBarcode.Focus();

            base.OnAppearing();
        }

        private async void txtBarcode_Completed(object sender, EventArgs e)
        {
            // The delete toggle decides whether the entered code is looked up or removed.
            if (!DeleteRead)
            {
                await GetSerial(txtBarcode.Text);
            }
            else
            {
                await DeleteSerial(txtBarcode.Text);
            }
        }

        private async void btnBarcodeRead_Clicked(object sender, EventArgs e)
        {
            // The barcode page receives this page instance, so it can act on this page.
            WarehouseSerialCountBarcodePage barcodePage = new WarehouseSerialCountBarcodePage(this);
            await Navigation.PushModalAsync(barcodePage);
        }

        public async Task GetSerial(string serialCode)
        {
            loadings.IsVisible = true;
            var res = await servis.GetSerialProducInfo(serialCode, this.WarehouseId);
            if (res.IsSuccess)
            {
                txtStockCode.Text = res.Data.InventoryCode;
                txtSerialCode.Text = res.Data.SerialCode;
                txtStockName.Text = res.Data.InventoryName;
                // "#.##" prints 2.5 as "2.5" and 3 as "3", but prints 0 as an empty string, which
                // is why zero gets its own "0 " branch.
                txtSerialQty.Text = res.Data.Qty != 0 ? res.Data.Qty.ToString("#.##") + " " + res.Data.UnitName:"0 "+ res.Data.UnitName;
                // ReciptNumber arrives as a string. It is converted to decimal and formatted like
                // Qty, and a null or empty value shows as "0" plus the unit.
                txtItemSerialQty.Text = !string.IsNullOrEmpty(res.Data.ReciptNumber) ? (Convert.ToDecimal(res.Data.ReciptNumber)).ToString("#.##") + " " + res.Data.UnitName:"0 "+ res.Data.UnitName;
                ReadSerial = res.Data;
                // The lookup data is kept even when a message is present. The message only marks
                // the serial as not moving in this warehouse.
                if (!string.IsNullOrEmpty(res.ErrorMessage))
                {
                    WrongWarehouse = true;
                    await this.DisplayToastAsync(res.ErrorMessage,3000);
                }
                else
                {
                    WrongWarehouse = false;
                }

                // In auto mode the serial is posted right after it is displayed, with no Send tap.
                if (SerialRead)
                {
                    await SendSerial();
                }
            }
            else
            {
                // On failure the entry is cleared and refocused so the next scan starts clean.
                // ReadSerial keeps its previous value.
                await DisplayAlert("Hata", res.ErrorMessage , "Tamam");
                txtBarcode.Text = "";
                txtBarcode.Focus();
            }
            loadings.IsVisible = false;

        }

        public async Task DeleteSerial(string serialCode)
        {
            loadings.IsVisible = true;
            // The delete response is not used for the total, so the total is fetched again when
            // the delete succeeds.
            var res = await servis.DeleteSerialCounterAuto(HeaderId, serialCode,UserId);
            if (res.IsSuccess)
            {
                var total = await servis.GetSerialCountTotal(HeaderId, UserId);
                if (total.IsSuccess) txtTotal.Text = total.Data.ToString();
                txtStockCode.Text = "";
                txtSerialCode.Text = "";
                txtStockName.Text = "";
                txtSerialQty.Text = "";
                txtItemSerialQty.Text = "";
                txtBarcode.Text = "";
                await this.DisplayToastAsync("Silme İşlemi Başarılı", 3000);
            }
            else
            {
                await DisplayAlert("Hata", res.ErrorMessage, "Tamam");
            }
            loadings.IsVisible = false;
        }

        public async Task SendSerial()
        {
            // Send without a prior successful lookup only asks the user to scan.
            if (ReadSerial != null)
            {
                if (!WrongWarehouse)
                {
                    // The user id is read again from the local database rather than taken from the
                    // UserId property.
                    var defaultuser = await App.Database.GetDefaultUser();
                    var serialData = new SerialCountPost();
                    serialData.Qty = ReadSerial.Qty;
                    serialData.SerialId = ReadSerial.SerialId;
                    serialData.SerialCode = ReadSerial.SerialCode;
                    serialData.HeaderId = HeaderId;
                    serialData.UnitId = ReadSerial.UnitId;
                    serialData.UnitName = ReadSerial.UnitName;
                    serialData.UserId = defaultuser.DefultID;
                    // On success, the insert's Data is the new total and is written straight to
                    // txtTotal.
                    var res = await servis.InsertSerialCountDetail(serialData);
                    if (res.IsSuccess)
                    {
                        txtStockCode.Text = "";
                        txtSerialCode.Text = "";
                        txtStockName.Text = "";
                        txtSerialQty.Text = "";
                        txtItemSerialQty.Text = "";
                        // Clearing ReadSerial stops a second Send tap from posting the same serial
                        // again.
                        ReadSerial = null;
                        txtBarcode.Text = "";
                        txtTotal.Text = res.Data.ToString();
                        txtBarcode.Focus();
                    }
                    else
                    {
                        await DisplayAlert("Uyarı", res.ErrorMessage, "Tamam");
                    }
                }
                else
                {
                    // The alert has a single button, so the user can only acknowledge it. The
                    // serial is then posted exactly as in the normal branch.
                    await DisplayAlert("Bilgilendirme", "Bu Serinin Bu Depoda Haraketi Yok.Saymaya Devam Edilsin Mi?", "Devam");
                    var defaultuser = await App.Database.GetDefaultUser();
                    var serialData = new SerialCountPost();
                    serialData.Qty = ReadSerial.Qty;
                    serialData.SerialId = ReadSerial.SerialId;
                    serialData.SerialCode = ReadSerial.SerialCode;
                    serialData.HeaderId = HeaderId;
                    serialData.UnitId = ReadSerial.UnitId;
                    serialData.UnitName = ReadSerial.UnitName;
                    serialData.UserId = defaultuser.DefultID;
                    var res = await servis.InsertSerialCountDetail(serialData);
                    if (res.IsSuccess)
                    {
                        txtStockCode.Text = "";
                        txtSerialCode.Text = "";
                        txtStockName.Text = "";
                        txtSerialQty.Text = "";
                        txtItemSerialQty.Text = "";
                        ReadSerial = null;
                        txtBarcode.Text = "";
                        txtTotal.Text = res.Data.ToString();
                        txtBarcode.Focus();
                    }
                    else
                    {
                        await DisplayAlert("Uyarı", res.ErrorMessage, "Tamam");
                    }
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Seri Bilgisini Okutun","Tamam");
            }

        }

        private async void Send_Clicked(object sender, EventArgs e)
        {
            // In auto mode GetSerial manages this overlay itself; here it covers a manual send.
            loadings.IsVisible = true;
            await SendSerial();
            loadings.IsVisible = false;
        }

        private async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // The detail page is opened for the same count header.
            WarehouseSerialCountDetailPage detailPage = new WarehouseSerialCountDetailPage(HeaderId);
            await Navigation.PushAsync(detailPage);
        }

        private async void deleteItem_Clicked(object sender, EventArgs e)
        {
            if (!DeleteRead)
            {
                // The icon shows whether delete mode is on; each tap flips the mode.
                deleteItem.IconImageSource = "deleteOn.png";
                DeleteRead = true;
                await this.DisplayToastAsync("Silme İşlemi Açıldı", 3000);
            }
            else
            {
                deleteItem.IconImageSource = "deleteOff.png";
                DeleteRead = false;
                await this.DisplayToastAsync("Silme İşlemi Kapatıldı", 3000);
            }
        }

        private async void serialItem_Clicked(object sender, EventArgs e)
        {
            if (!SerialRead)
            {
                serialItem.IconImageSource = "toggleon.png";
                SerialRead = true;
                await this.DisplayToastAsync("Seri Sayım İşlemi Açıldı", 3000);
                // Send is turned off in auto mode because each lookup already posts the serial.
                Send.IsEnabled = false;
            }
            else
            {
                serialItem.IconImageSource = "toggleoff.png";
                SerialRead = false;
                await this.DisplayToastAsync("Seri Sayım İşlemi Kapatıldı", 3000);
                Send.IsEnabled = true;
            }
        }

        private void txtBarcode_Focused(object sender, FocusEventArgs e)
        {
            // The selection is queued on the main thread so it applies after focus handling. It
            // selects the whole existing text, so the next scan replaces it instead of appending.
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                txtBarcode.CursorPosition = 0; txtBarcode.SelectionLength = !String.IsNullOrEmpty(txtBarcode.Text) ? txtBarcode.Text.Length : 0;
            });
        }
    }
}
