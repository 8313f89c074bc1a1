/*
 * Xamarin.Forms page that builds a receipt of serial-numbered products on a chosen shelf of the
 * warehouse given to the constructor. A shelf must be set first, either by typing its code or
 * through the shelf list or shelf barcode modal pages, which receive this page instance. Each
 * product barcode then goes to AddSerialProduct together with HeaderId, the warehouse, the shelf
 * code and the user. The record id that comes back becomes HeaderId, so later scans, the detail
 * view, completion and deletion all use the same receipt. OnAppearing runs again when a modal
 * closes, and it applies any shelf name or barcode left in this page's public properties.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Mivenia.Mobil.Service;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _200SetPage : ContentPage
    {
        /// <summary>
        /// Warehouse id from the constructor, sent with every serial scan and used to load the
        /// shelf list.
        /// </summary>
        public int _SelectWarehouseOut { get; set; }
        public String OrderNumber { get; set; } = "";
        public Boolean _ShelfControl { get; set; }
        /// <summary>
        /// Zero means no receipt exists yet. The first scan sends zero, and the server's RecId
        /// replaces it.
        /// </summary>
        public long HeaderId { get; set; }
        /// <summary>
        /// Zero means no shelf is chosen, which is the test shelfChange_Clicked uses.
        /// </summary>
        public int _SelectShelfCode { get; set; }
        public string _SelectShelfName { get; set; } = "";
        /// <summary>
        /// Read and then cleared in OnAppearing, so a value stored here from outside is applied on
        /// the next appearance.
        /// </summary>
        public string GetSearchBarcode { get; set; }
        public int UserId { get; set; }

        ManageService _service = new ManageService();
        public _200SetPage(int selectWarehouseOut)
        {
            InitializeComponent();
            _SelectWarehouseOut = selectWarehouseOut;
        }
        /// <summary>
        /// Runs on every appearance, including after each modal page closes, so the shelf-control
        /// check and user lookup repeat each time.
        /// </summary>
        protected override async void OnAppearing()
        {
            await ShelfControl();
            var user = await App.Database.GetDefaultUser();
            UserId = user.DefultID;
            // A shelf name already present locks the shelf entry and moves focus to the barcode
            // entry.
            if (!String.IsNullOrEmpty(_SelectShelfName))
            {
                txtShelf.Text = _SelectShelfName;
                txtShelf.IsEnabled = false;
                txtBarcode.Focus();
            }

            if (!String.IsNullOrEmpty(GetSearchBarcode))
            {
                // Setting Text fires txtBarcode_TextChanged, so an 8-character barcode handed in
                // here is sent straight away.
                txtBarcode.Text = GetSearchBarcode;
                // Taken once, so a later modal closing does not hand the same barcode in again.
                GetSearchBarcode = "";
            }

            base.OnAppearing();
        }

        /// <summary>
        /// _ShelfControl keeps its previous value when the call fails. It starts false, so a failed
        /// first check shows the alert and leaves the page.
        /// </summary>
        public async Task ShelfControl()
        {
            var getShelfControl = await _service.GetShelfControl();
            if (getShelfControl.IsSuccess)
            {
                _ShelfControl = getShelfControl.Data;
            }
            if (!_ShelfControl)
            {
                await DisplayAlert("Eksik Parametre", "Raf Uygulaması Devrede Değil", "Tamam");
                await Navigation.PopAsync();
            }
        }
        private async void barcodeRead_Clicked(object sender, EventArgs e)
        {
            // Only checks that the shelf entry has text, not that the shelf was matched to a code.
            if (!String.IsNullOrEmpty(txtShelf.Text))
            {
                var page = new _200SetPageBarcode(this);
                await Navigation.PushModalAsync(page);
            }
            else
            {
                await DisplayAlert("Hata", "İlk Başta Raf Okutmanız Gerekmektedir", "Tamam");
                txtShelf.Focus();
            }
        }

        void txtBarcode_Focused(object sender, FocusEventArgs e)
        {
            // Queued so it runs after the Focused event returns. Selecting the whole text lets the
            // next scan replace the old barcode.
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                txtBarcode.CursorPosition = 0;
                txtBarcode.SelectionLength = txtBarcode.Text?.Length ?? 0;
            });
        }
        private async void txtBarcode_Completed(object sender, EventArgs e)
        {
            // An 8-character serial is already on its way from TextChanged.
            if (!string.IsNullOrEmpty(txtBarcode.Text) && txtBarcode.Text.Length != 8)
            {
                (sender as Entry)?.Unfocus();
                await GetSerialBarcode(txtBarcode.Text);
            }
        }

        private async void txtShelf_Completed(object sender, EventArgs e)
        {
            // Loads the whole shelf list for the warehouse on every Enter and compares the names
            // exactly. For example, typed "A-01" matches a shelf "A-01" but not "a-01".
            var getShelfName = await _service.GetWarehouseLocation(_SelectWarehouseOut);
            if (getShelfName.IsSuccess)
            {
                var shelfFind = getShelfName.Data.FirstOrDefault(x => x.Exlaption == txtShelf.Text);
                if (shelfFind != null)
                {
                    txtShelf.Text = shelfFind.Exlaption;
                    // RecId becomes the shelf code sent with each serial scan.
                    _SelectShelfCode = shelfFind.RecId;
                    _SelectShelfName = shelfFind.Exlaption;
                    txtShelf.IsEnabled = false;
                    txtBarcode.Focus();
                }
                else
                {
                    await DisplayAlert("Hata", "Raf Kodu Bulunamadı", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Hata", "Raf Kodları Çekilemedi", "Tamam");
            }
        }

        private async void searchSelf_Clicked(object sender, EventArgs e)
        {
            var page = new _200SetPageShelfList(this);
            await Navigation.PushModalAsync(page);
        }

        public async Task GetSerialBarcode(string barcode)
        {
            loadings.IsVisible = true;
            // HeaderId is cast to int for the service, and it is zero on the first scan of a new
            // receipt.
            var serialResult = await _service.AddSerialProduct((int)HeaderId, barcode, _SelectWarehouseOut, _SelectShelfCode, UserId);
            if (serialResult.IsSuccess)
            {
                txtQty.Text = serialResult.Data.UnitName;
                EntQty.Value = serialResult.Data.Qty;
                txtSerialBarcode.Text = "";
                txtStockCode.Text = serialResult.Data.InventoryCode;
                txtWarehouseIn.Text = serialResult.Data.WarehouseInName;
                txtWarehouseLocationIn.Text = txtShelf.Text;
                txtStockName.Text = serialResult.Data.InventoryName;
                txtWarehouseLocationOut.Text = serialResult.Data.WarehouseInLocationName;
                txtSerialCode.Text = serialResult.Data.SerialCode;
                // Storing the returned RecId ties all later scans, detail, completion and deletion
                // to this receipt.
                HeaderId = serialResult.Data.RecId;
                // An empty receipt number from the server keeps the one already shown.
                OrderNumber = !String.IsNullOrEmpty(serialResult.Data.ReciptNumber) ? serialResult.Data.ReciptNumber : OrderNumber;
                // Clearing Text fires TextChanged with length 0, so nothing is sent again.
                txtBarcode.Text = "";
                txtBarcode.Focus();
            }
            else
            {
                await this.DisplayToastAsync(serialResult.ErrorMessage, 3000);
                txtBarcode.Focus();
            }
            loadings.IsVisible = false;
        }

        private async void shelfbarcodeRead_Clicked(object sender, EventArgs e)
        {
            var page = new _200SetPageShelfBarcode(this);
            await Navigation.PushModalAsync(page);
        }

        private async void shelfChange_Clicked(object sender, EventArgs e)
        {
            // Resets the shelf text, code and name together and reopens the entry, so the next
            // shelf goes through txtShelf_Completed again.
            if (_SelectShelfCode != 0)
            {
                txtShelf.IsEnabled = true;
                txtShelf.Text = "";
                _SelectShelfCode = 0;
                _SelectShelfName = "";
                txtShelf.Focus();
            }
            else
            {
                await DisplayAlert("Hata", "Raf Seçilmeden Raf Değiştirmezsiniz", "Hata");
            }
        }

        private async void btnDetail_Clicked(object sender, EventArgs e)
        {
            // Details need a receipt, so this requires at least one successful scan.
            if (HeaderId != 0)
            {
                var page = new _200SetPageDetail(HeaderId);
                await Navigation.PushModalAsync(page);
            }
            else
            {
                await DisplayAlert("Hata", "Lütfen Bir Kayıt Girin", "Tamam");
            }
        }

        private async void btnComplate_Clicked(object sender, EventArgs e)
        {
            if (HeaderId != 0)
            {
                // On success the page closes and the receipt number reached through the scans is
                // shown.
                var result = await _service.Get200ReciptComplate(HeaderId);
                if (result.IsSuccess)
                {
                    await DisplayAlert("İşlem Başarılı", "Fiş Başarıyla Sonlandırıldı:" + OrderNumber, "Tamam");
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Hata", "Fiş Kaydetmeden İşlem Sonlandırmazsınız", "Tamam");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true cancels the default back action. The real work is queued on the main
            // thread because the confirmation dialog must be awaited.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (HeaderId > 0)
                {
                    // Only a started receipt asks for confirmation. Answering no leaves the user
                    // on the page.
                    var result = await DisplayAlert("Durum!", "Fişi Sonlandırmadan Çıkarsanız Yapılan İşlemler Silenecektir", "Evet", "Hayır");
                    if (result)
                    {
                        var deleteReceipt = await _service.Delete200Recipt(HeaderId);
                        if (deleteReceipt.IsSuccess)
                        {
                            await DisplayAlert("Başarılı", "Fiş Başarıyla Silindi", "Tamam");
                        }
                        // The page is left whether or not the deletion succeeded, and only success
                        // shows a message.
                        base.OnBackButtonPressed();
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    await Navigation.PopAsync();
                }
            });

            return true;
        }

        /// <summary>
        /// A text exactly 8 characters long is sent to the server without waiting for Enter, which
        /// then sends nothing more. Text set in code (for example GetSearchBarcode in OnAppearing)
        /// also fires this handler.
        /// </summary>
        private async void txtBarcode_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtBarcode.Text.Length == 8)
            {
                // Serials of any other length are sent only from txtBarcode_Completed.
                await GetSerialBarcode(txtBarcode.Text);
            }
        }

        private async void btnQtyUpdate_Clicked(object sender, EventArgs e)
        {
            await DisplayAlert("Güncelleme Başarısız", "Servise Bağlanamadı", "Tamam");
        }
    }
}
