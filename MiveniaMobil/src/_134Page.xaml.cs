/*
 * Runs a scan-and-save loop that records stock lines against one document. A barcode, typed or
 * returned by the camera page, is looked up through ManageService. The result fills the display
 * fields and keeps the line id, inventory id and the scanned kilo and piece counts, which later
 * cap what may be saved. Saving posts the entered amounts with the page's warehouse, document and
 * access values and any work orders picked in the modal WorkOrderPage. The first successful save
 * returns a header id that later saves reuse, and leaving by the back button once a header exists
 * asks for confirmation and deletes that header through the service.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _134Page : ContentPage
    {
        public int WarehouseId { get; set; }
        public string AccessCode { get; set; }
        public string AccCode { get; set; }
        public int WarehouseLocationId { get; set; }
        public short SubTypeId { get; set; }
        private ManageService service = new ManageService();
        public int InventoryID { get; set; }
        /// <summary>
        /// Kilo amount from the last lookup, used as the upper limit for a save. It is reset to 0
        /// after each save attempt, so a save without a new lookup passes only if both entered
        /// amounts are no greater than zero.
        /// </summary>
        public decimal OldQty { get; set; }
        public decimal OldPacQty { get; set; }
        /// <summary>
        /// Stays 0 until the first successful insert, then is sent with every post so later lines
        /// join the same header. OnBackButtonPressed deletes the header only when this is above 0.
        /// </summary>
        public int HeaderId { get; set; }
        /// <summary>
        /// RecId of the scanned line, sent as lineId and passed to WorkOrderPage.
        /// </summary>
        public int ReadLine { get; set; }
        public string DocumnetNo { get; set; } = "";
        public string RecepitNumber { get; set; }
        /// <summary>
        /// Starts at 1 and increases only after a successful insert, so a failed insert keeps the
        /// same number for the next try.
        /// </summary>
        public int ItemOrderNo { get; set; } = 1;
        /// <summary>
        /// Filled by Modal_Close, posted with the next save, then cleared after any insert attempt.
        /// </summary>
        public List<SelectWorkOrder> _selectWorkOrder { get; set; }
        public _134Page(int warehouseId, string accessCode, string documnetNo, string accCode, int warehouseLocationId, short subTypeId)
        {
            InitializeComponent();
            WarehouseId = warehouseId;
            AccessCode = accessCode;
            DocumnetNo = documnetNo;
            AccCode = accCode;
            WarehouseLocationId = warehouseLocationId;
            SubTypeId = subTypeId;
        }

        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {

        }

        private async void btnFinish_Clicked(object sender, EventArgs e)
        {
            // If no save has succeeded, RecepitNumber is null and the message shows only its
            // prefix.
            await DisplayAlert("Sonlandırma Başarılı", "Fiş No:" + RecepitNumber, "Tamam");
            await Navigation.PopAsync();
        }

        private void txtBarcode_Focused(object sender, FocusEventArgs e)
        {
            // The whole barcode is selected only while txtKilo.Value is non-null, so a new scan
            // replaces the previous text. Otherwise the cursor just goes to the start.
            Dispatcher.BeginInvokeOnMainThread(() =>
            {
                txtBarcode.CursorPosition = 0;
                txtBarcode.SelectionLength = txtKilo.Value != null ? txtBarcode.Text.Length : 0;
            });
        }

        private async void txtBarcode_Completed(object sender, EventArgs e)
        {
            await GetSearchBarcode(txtBarcode.Text);
        }

        private async void barcodeRead_Clicked(object sender, EventArgs e)
        {
            // The camera page gets a reference to this page and is shown modally above it.
            _134BarcodePage cameraPage = new _134BarcodePage(this);
            await Navigation.PushModalAsync(cameraPage);
        }

        private void txtKilo_Focused(object sender, FocusEventArgs e)
        {
            Dispatcher.BeginInvokeOnMainThread(() =>
            {
            });
        }


        private void txtKilo_Unfocused(object sender, FocusEventArgs e)
        {

        }

        private async void btnOrder_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtKilo.Value.ToString()))
            {
                try
                {
                    // A kilo value that does not convert throws, and the catch below turns that
                    // into an alert instead of opening the work order page.
                    decimal readQty = Convert.ToDecimal(txtKilo.Value);
                    WorkOrderPage workOrder = new WorkOrderPage(InventoryID, readQty, ReadLine);
                    // A new WorkOrderPage is created on each click, so each subscription belongs
                    // to a fresh instance.
                    workOrder._SelectWorkOrder += Modal_Close;
                    await Navigation.PushModalAsync(workOrder);
                }
                catch
                {
                    await this.DisplayAlert("Hata", "Lütfen Girilen Miktarı Kontrol Ediniz", "Tamam");
                }
            }
            else
            {
                await this.DisplayAlert("Eksik Bilgi", "Lütfen Miktar Giriniz", "Tamam");
                return;
            }

        }

        public void Modal_Close(object sender, List<SelectWorkOrder> value)
        {
            // An empty list leaves the earlier selection in place, so closing the modal without
            // picking keeps prior choices.
            if (value.Count != 0)
            {
                _selectWorkOrder = value;
            }

        }

        private async void btnKaydet_Clicked(object sender, EventArgs e)
        {
            // The loading overlay covers the save and is hidden again on the early return and at
            // the end.
            LoadingGrid.IsVisible = true;
            var user = await App.Database.GetDefaultUser();
            _134ImriPost postData = new _134ImriPost();
            postData.lineId = ReadLine;
            postData.headerId = HeaderId;
            // A piece count that is empty, non-numeric or a decimal is refused before anything is
            // sent.
            if (!int.TryParse(txtMiktar.Text, out int packegedQty))
            {
                await this.DisplayAlert("Hata", "Lütfen Girilen Miktarı Kontrol Ediniz", "Tamam");
                LoadingGrid.IsVisible = false;
                return;
            }
            postData.PackegedQty = packegedQty;
            postData.Qty = Convert.ToDecimal(txtKilo.Value);
            postData.WarehouseId = WarehouseId;
            postData.ItemOrderNo = ItemOrderNo;
            postData.DocumnetNo = DocumnetNo;
            postData.UserId = user.DefultID;
            postData.AccessCode = AccessCode;
            postData.WarehouseLocationId = WarehouseLocationId;
            postData.AccCode = AccCode;
            postData.SubType = SubTypeId;
            postData.SelectWorkOrder = _selectWorkOrder;
            // Example: a lookup returned KiloQty 25.00 and TopQty 3. Entering 20 kilo and 3 pieces
            // is posted, but 26 kilo or 4 pieces shows the shortage alert and keeps the fields for
            // correction.
            if (OldQty >= postData.Qty && OldPacQty >= postData.PackegedQty)
            {
                var result = await service._134Insert(postData);
                // Cleared before checking the result, so work orders are never resent with a later
                // line.
                _selectWorkOrder = null;
                if (result.IsSuccess)
                {
                    // The returned RecId becomes the header that every later post is added to.
                    HeaderId = result.Data.RecId;
                    // A response without a receipt number keeps the one already held.
                    RecepitNumber = !string.IsNullOrEmpty(result.Data.ReceiptNumber) ? result.Data.ReceiptNumber : RecepitNumber;
                    ItemOrderNo++;
                    txtAciklama.Text = "";
                    txtKod.Text = "";
                    txtRenk.Text = "";
                    txtPartiNo.Text = "";
                    txtGramaj.Text = "";
                    txtKilo.Value = "";
                    txtMiktar.Text = "";
                    txtEn.Text = "";
                    lblMiktar.Text = "";
                    txtBarcode.Text = "";
                    txtOldQty.Text = "";
                    ReadLine = 0;
                    OldQty = 0;
                    OldPacQty = 0;
                    // Work orders stay unavailable until the next lookup sets InventoryID and
                    // ReadLine again.
                    btnOrder.IsEnabled = false;
                    InventoryID = 0;
                    txtBarcode.Focus();
                }
                else
                {
                    // A failed insert also clears the line, but HeaderId, RecepitNumber and
                    // ItemOrderNo are left unchanged.
                    await this.DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                    txtAciklama.Text = "";
                    txtKod.Text = "";
                    txtRenk.Text = "";
                    txtPartiNo.Text = "";
                    txtGramaj.Text = "";
                    txtKilo.Value = "";
                    txtMiktar.Text = "";
                    txtEn.Text = "";
                    lblMiktar.Text = "";
                    txtBarcode.Text = "";
                    txtOldQty.Text = "";
                    ReadLine = 0;
                    OldQty = 0;
                    OldPacQty = 0;
                    btnOrder.IsEnabled = false;
                    InventoryID = 0;
                    txtBarcode.Focus();
                }
            }
            else
            {
                await this.DisplayAlert("Miktar Yetersiz", "Miktarları Kontrol Ediniz", "Tamam");
            }
            LoadingGrid.IsVisible = false;
        }

        public async Task GetSearchBarcode(string barcode)
        {
            var result = await service.Get134Imr(barcode, AccessCode);
            if (result.IsSuccess)
            {
                // InventoryID and RecId are later passed to WorkOrderPage and the insert.
                InventoryID = result.Data.InvertoryId;
                txtAciklama.Text = result.Data.ItemDesc;
                txtKod.Text = result.Data.ItemCode;
                txtRenk.Text = result.Data.ColorName;
                txtPartiNo.Text = result.Data.PartyNo;
                txtGramaj.Text = result.Data.WeightQty.ToString("0.00");
                // KiloQty is shown with two decimals and kept unrounded in OldQty as the save
                // limit.
                txtKilo.Value = result.Data.KiloQty.ToString("0.00");
                OldQty = result.Data.KiloQty;
                txtMiktar.Text = result.Data.TopQty.ToString();
                txtEn.Text = result.Data.DyeWidth.ToString("0.00");
                // TopQty is the limit for the piece count entered in txtMiktar.
                OldPacQty = result.Data.TopQty;
                lblMiktar.Text = "Miktar(" + result.Data.UnitName + ")";
                // This shows the response's own OldQty with its unit, a separate value from the
                // OldQty property.
                txtOldQty.Text = result.Data.OldQty.ToString("0.00") + " " + result.Data.UnitName;
                ReadLine = result.Data.RecId;
                btnOrder.IsEnabled = true;
                txtKilo.Focus();
            }
            else
            {
                // On failure, the fields and state from the previous lookup stay as they were.
                await this.DisplayAlert("Hata", result.ErrorMessage, "Tamam");
            }

        }

        protected override bool OnBackButtonPressed()
        {
            // The dialog cannot be awaited inside this synchronous override, so the work runs on
            // the main thread while the method returns at once.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (HeaderId > 0)
                {
                    // Answering no does nothing, and the page stays open.
                    var answer = await DisplayAlert("Durum!", "Fişi Sonlandırmadan Çıkarsanız Yapılan İşlemler Silenecektir", "Evet", "Hayır");
                    if (answer)
                    {
                        // The header is deleted before the page is popped.
                        await service._134DeleteHeader(HeaderId);
                        base.OnBackButtonPressed();
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    await Navigation.PopAsync();
                }

            });
            // Returning true cancels the default back navigation, so only the code above decides
            // whether the page closes.
            return true;
        }
    }
}
