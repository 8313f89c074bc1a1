/*
 * Drives a scan-by-serial screen: each serial read into the barcode box is looked up, shown and
 * posted as a line under a header, and running totals of serial count and quantity are kept on
 * screen. Every scan goes through GetSerial, which either adds the serial (lookup, then
 * InsertRecord) or, while delete mode is on, sends it with HeaderId to the delete call. HeaderId
 * stays 0 until the first successful insert, and delete mode, the detail page and completion all
 * require it to be set. The quantity edit targets the LineId and TransId of the last inserted line
 * and may only lower the quantity. Completion closes the header through the service and pops the
 * page.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _140SerialPage : ContentPage
    {

        /// <summary>
        /// The warehouse, account, document and access code come from the constructor and go into
        /// every lookup and post built in GetSerial.
        /// </summary>
        public int _SelectWareHouse { get; set; }
        public string _SelectAccountCode { get; set; }
        public string _SelectDocument { get; set; }
        public string _SelectAccessCode { get; set; }
        public string _SearchShelf { get; set; }
        public int _SelectShelfId { get; set; }
        public string _SelectShelfName { get; set; }
        /// <summary>
        /// TotalCount and TotalCountQty are the on-screen totals, adjusted locally on insert and
        /// delete and replaced by server values after a quantity update.
        /// </summary>
        public int TotalCount { get; set; }
        public decimal TotalCountQty { get; set; }
        /// <summary>
        /// Zero until the first successful insert; the first post is sent with 0, and every later
        /// post carries the RecId the service returned.
        /// </summary>
        public int HeaderId { get; set; }
        /// <summary>
        /// Holds the latest non-empty ReceiptNumber from an insert and is shown in the completion
        /// message.
        /// </summary>
        public string OrderNumber { get; set; }
        /// <summary>
        /// LineId and TransId are overwritten by each successful insert, so a quantity update
        /// always applies to the most recently added line.
        /// </summary>
        public int LineId { get; set; }
        public int TransId { get; set; }

        /// <summary>
        /// When true, scanned serials are deleted instead of added; toggled by the delete toolbar
        /// button.
        /// </summary>
        public bool DeleteItem { get; set; }
        /// <summary>
        /// The quantity in the box when editing was opened, used as the upper bound for the new
        /// quantity.
        /// </summary>
        public decimal OldQty { get; set; }
        /// <summary>
        /// Sent as ItemOrderNo and raised only after a successful insert, so failed or deleted
        /// scans do not rewind it.
        /// </summary>
        public int RowNumber { get; set; } = 1;
        public ManageService _service = new ManageService();


        public _140SerialPage(int selectWareHouse, string selectAccountCode, string selectDocument, string selectAccessCode)
        {
            InitializeComponent();
            _SelectWareHouse = selectWareHouse;
            _SelectAccountCode = selectAccountCode;
            _SelectDocument = selectDocument;
            _SelectAccessCode = selectAccessCode;
        }



        /// <summary>
        /// Rewrites both counters from the properties each time the page appears, so the labels
        /// match the current totals even if they changed while the page was covered.
        /// </summary>
        protected override void OnAppearing()
        {
            // "#.##" prints at most two decimals and nothing for zero: 7.5 shows "7.5", 3.456
            // shows "3.46", and 0 shows an empty box.
            txtCountQty.Text = TotalCountQty.ToString("#.##");
            txtCountSerial.Text = TotalCount.ToString();
        }

        private void txtShelfCode_Completed(object sender, EventArgs e)
        {

        }

        private void btnShelfBarcode_Clicked(object sender, EventArgs e)
        {

        }

        private async void btnShelfSearch_Clicked(object sender, EventArgs e)
        {

            // The shelf search page gets this page itself, not a copy of its values.
            _140SerialShelfSearchPage shelfSearchPage = new _140SerialShelfSearchPage(this);
            await Navigation.PushModalAsync(shelfSearchPage);
        }
        public async Task GetSerial(string serialCode)
        {
            // The loading overlay covers the whole lookup and insert, or the delete, and is hidden
            // at the end on either outcome.
            loadings.IsVisible = true;
            if (DeleteItem == false)
            {
                // The lookup uses the access code and warehouse chosen for this page, so the same
                // serial can give different results elsewhere.
                var getInfo = await _service.Get140SerialInfo(_SelectAccessCode, serialCode, _SelectWareHouse);
                if (getInfo.IsSuccess)
                {
                    txtCode.Text = getInfo.Data.InventoryCode;
                    txtColorCode.Text = getInfo.Data.ColorName;
                    txtInventoryName.Text = getInfo.Data.InventoryName;
                    txtPartyNo.Text = getInfo.Data.PartyNo;
                    txtSerialCode.Text = getInfo.Data.SerialCode;
                    EntryQty.Value = getInfo.Data.Qty.ToString("#.##");
                    txtSeriMiktar.Text = getInfo.Data.UnitName;
                    txtShelf.Text = getInfo.Data.WarehouseInLocationName;
                    txtUnit.Text = getInfo.Data.UnitName;
                    txtPartyNo.Text = getInfo.Data.PartyNo;
                    // The user id in the post comes from the default user in the local database.
                    var kullaniciBilgi = await App.Database.GetDefaultUser();
                    _140ImrPost post = new _140ImrPost();
                    post.AccCode = _SelectAccountCode;
                    post.AccessCode = _SelectAccessCode;
                    // A missing document number is sent as an empty string instead of null.
                    post.DocumnetNo = _SelectDocument != null ? _SelectDocument : "";
                    post.headerId = HeaderId;
                    post.ItemOrderNo = RowNumber;
                    // The post's lineId carries the InventoryId from the lookup, and its location
                    // and quantity also come from the lookup rather than from the screen.
                    post.lineId = getInfo.Data.InventoryId;
                    post.PartyNo = txtPartyNo.Text;
                    post.SelectWorkOrder = null;
                    post.WarehouseId = _SelectWareHouse;
                    post.WarehouseLocationId = getInfo.Data.WarehouseInLocation;
                    post.Qty = getInfo.Data.Qty;
                    post.UserId = kullaniciBilgi.DefultID;

                    // Overrides the null set above, so the post always goes out with an empty
                    // work-order list.
                    post.SelectWorkOrder = new List<SelectWorkOrder>();

                    await InsertRecord(post, getInfo.Data.SerialId);

                }
                else
                {
                    await DisplayAlert("Hata", getInfo.ErrorMessage, "Tamam");
                    txtSerialBarcode.Text = "";
                }
            }
            else
            {
                // Deletion is keyed by the current HeaderId and the scanned serial; the quantity
                // to subtract comes back from the service.
                var delete = await _service._140AutoDelete(HeaderId, serialCode);
                if (delete.IsSuccess)
                {
                    await this.DisplayToastAsync(delete.Data.SerialCode + " Başarıyla Listeden Silindi");
                    txtSerialBarcode.Text = "";
                    txtSerialBarcode.Focus();
                    txtCode.Text = "";
                    txtColorCode.Text = "";
                    txtInventoryName.Text = "";
                    txtPartyNo.Text = "";
                    txtSerialCode.Text = "";
                    txtSeriMiktar.Text = "";
                    txtShelf.Text = "";
                    txtUnit.Text = "";
                    txtPartyNo.Text = "";
                    // Example: 3 serials totalling 7.5, deleting one of 2.5 leaves 2 serials and
                    // shows "5".
                    TotalCount--;
                    TotalCountQty -= delete.Data.Qty;
                    txtCountQty.Text = TotalCountQty.ToString("#.##");
                    txtCountSerial.Text = TotalCount.ToString();
                }
                else
                {
                    await DisplayAlert("İşlem Sonucu", delete.ErrorMessage, "Tamam");
                    txtSerialBarcode.Text = "";
                    txtSerialBarcode.Focus();
                }
            }
            loadings.IsVisible = false;
        }

        /// <summary>
        /// Enter submits a serial of another length; an 8-character one is already on its way
        /// from TextChanged, and an empty box has nothing to send.
        /// </summary>
        private async void txtSerialBarcode_Completed(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtSerialBarcode.Text) && txtSerialBarcode.Text.Length != 8)
            {
                await GetSerial(txtSerialBarcode.Text);
            }
        }

        /// <summary>
        /// A scan reaching exactly 8 characters is submitted without waiting for Completed.
        /// </summary>
        private async void txtSerialBarcode_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (txtSerialBarcode.Text.Length == 8)
            {
                await GetSerial(txtSerialBarcode.Text);
            }
        }
        public async Task InsertRecord(_140ImrPost post, int serialId)
        {
            // On success the response supplies the ids used by the quantity update, the delete
            // call and completion.
            var getInfo = await _service._140SetSerial(post, serialId);
            if (getInfo.IsSuccess)
            {
                RowNumber++;
                // Taken from every response, so the header id may change if the service returns a
                // different one.
                HeaderId = getInfo.Data.RecId;
                LineId = getInfo.Data.LineId;
                TransId = getInfo.Data.TransLineId;

                if (!string.IsNullOrEmpty(getInfo.Data.ReceiptNumber))
                {
                    OrderNumber = getInfo.Data.ReceiptNumber;
                }

                TotalCount++;
                // Adds the quantity from the lookup, not the value shown in EntryQty.
                TotalCountQty += post.Qty;
                txtCountQty.Text = TotalCountQty.ToString("#.##");
                txtCountSerial.Text = TotalCount.ToString();
                txtSerialBarcode.Focus();
                // Clearing the box raises TextChanged with length 0, which does not submit, so the
                // box is ready for the next scan.
                txtSerialBarcode.Text = "";
            }
            else
            {
                await DisplayAlert("Hata", getInfo.ErrorMessage, "Tamam");
                txtSerialBarcode.Focus();
                txtSerialBarcode.Text = "";
                txtCode.Text = "";
                txtColorCode.Text = "";
                txtInventoryName.Text = "";
                txtPartyNo.Text = "";
                txtSerialCode.Text = "";
                txtSeriMiktar.Text = "";
                txtShelf.Text = "";
                txtUnit.Text = "";
                txtPartyNo.Text = "";
            }
        }

        private async void deleteItem_Clicked(object sender, EventArgs e)
        {
            // Delete mode can only be switched on once a header exists, since deletes are sent
            // against HeaderId.
            if (HeaderId != 0)
            {
                if (DeleteItem == false)
                {
                    DeleteItem = true;
                    deleteItem.IconImageSource = "deleteOn.png";
                    await this.DisplayToastAsync("Silme İşlemi Açıldı");
                }
                else
                {
                    DeleteItem = false;
                    deleteItem.IconImageSource = "deleteOff.png";
                    await this.DisplayToastAsync("Silme İşlemi Kapatıldı");
                }
            }
            else
            {
                await DisplayAlert("Bilgilendirme", "Malzeme Okutmadan Silme İşlemini Acamazsınız", "Tamam");
            }
        }

        private async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            if (HeaderId != 0)
            {
                // The detail page is given the header id and a reference to this page.
                _140SerialDetailPage detailPage = new _140SerialDetailPage(HeaderId, this);
                await Navigation.PushModalAsync(detailPage);
            }
            else
            {
                await DisplayAlert("İşlem Sonucu", "Detay işlemi için haraket bulunamadı", "Tamam");
            }
        }

        private async void complate_Clicked(object sender, EventArgs e)
        {
            if (HeaderId != 0)
            {
                // Completion is sent for the whole header; on success the page is popped from the
                // navigation stack.
                var getInfo = await _service.Complate140Serial(HeaderId);
                if (getInfo.IsSuccess)
                {
                    // If no insert ever returned a receipt number, OrderNumber is null and the
                    // message ends without a number.
                    await DisplayAlert("İşlem Sonucu", "Başarıyla Fişiniz Sonladırıldı. Fiş No:" + OrderNumber, "Tamam");
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("İşlem Sonucu", getInfo.ErrorMessage, "Tamam");
                }
            }
            else
            {
                await DisplayAlert("İşlem Sonucu", "Detay İşlemi için haraket bulunamadı", "Tamam");
            }
        }

        private async void updateQty_Clicked(object sender, EventArgs e)
        {
            // An empty box (a quantity of 0 is shown empty, or the user cleared it) counts as 0.
            decimal.TryParse(Convert.ToString(EntryQty.Value), out decimal entryQty);
            // LineId is set only by a successful insert, so this requires at least one added
            // serial.
            if (LineId != 0)
            {
                // The first click only unlocks the box and records the shown quantity; the second
                // click sends the change.
                if (EntryQty.IsEnabled != true)
                {
                    EntryQty.IsEnabled = true;
                    EntryQty.Focus();
                    OldQty = entryQty;
                }
                else if (OldQty >= entryQty)
                {
                    var getInfo = await _service.Set140QtyUpdate(LineId, TransId, entryQty);
                    if (getInfo.IsSuccess)
                    {
                        await this.DisplayToastAsync("Miktar Güncellendi");
                        EntryQty.IsEnabled = false;
                        txtSerialBarcode.Focus();
                        // Totals are replaced with server values rather than adjusted locally; if
                        // a key is missing, FirstOrDefault yields 0. TotalCount is cast to int,
                        // which drops any fraction, so 4.0 becomes 4.
                        TotalCountQty = getInfo.Data.Where(x => x.ContainsKey("TotalQty")).Select(x => x["TotalQty"]).FirstOrDefault();
                        TotalCount = (int)getInfo.Data.Where(x => x.ContainsKey("TotalCount")).Select(x => x["TotalCount"]).FirstOrDefault();
                        txtCountSerial.Text = TotalCount.ToString();
                        txtCountQty.Text = TotalCountQty.ToString("#.##");
                        txtCode.Text = "";
                        txtColorCode.Text = "";
                        txtInventoryName.Text = "";
                        txtPartyNo.Text = "";
                        txtSerialCode.Text = "";
                        txtSeriMiktar.Text = "";
                        txtShelf.Text = "";
                        txtUnit.Text = "";
                        txtPartyNo.Text = "";
                    }
                    else
                    {
                        await DisplayAlert("İşlem Başarız", "Hata:" + getInfo.ErrorMessage, "Ok");
                    }
                }
                else
                {
                    await DisplayAlert("Hatalı Veri", "Miktar Seri Miktarından Büyük Olamaz", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Okutma İşlemi", "Lütfen Seri Okutunuz", "Tamam");
            }
        }
    }
}
