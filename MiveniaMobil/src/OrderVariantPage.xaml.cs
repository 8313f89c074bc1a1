/*
 * Builds a customer order one scanned line at a time and posts each line to the service as soon as
 * it is confirmed. A barcode lookup fills the product labels and picks one of four entry modes: a
 * colour-by-size variant matrix edited in a drawer, a single-item lot barcode, a variant product
 * without a variant list, or a plain product counted in packages. SendOrder combines the header
 * values given to the constructor with the current line state and posts it. It then takes the
 * returned HeaderId so later lines join the same order, and it resets the line state for the next
 * scan. Flags set during the lookup (UseVariantList, LotBarcodeQtyControl, SingleBarcode,
 * VarinantSave, ChangeLotQty) decide how SendOrder and the drawer buttons build quantities.
 * Finishing completes the order and can share its link, leaving by the back button deletes a
 * started order after confirmation, and delete mode sends scanned barcodes to line deletion.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfDataGrid.XForms;
using Xamarin.CommunityToolkit.Extensions;
using Mivenia.Mobil.Model.PostModel;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderVariantPage : ContentPage
    {
        /// <summary>
        /// The customer and shipment account and address ids are set once by the constructor and
        /// copied into every OrderPost that SendOrder builds.
        /// </summary>
        public int CurrAccId { get; set; }
        public int CurrAccAdress { get; set; }
        public int SubCurrAccId { get; set; }
        public int SubCurrAccAdress { get; set; }
        public int Warehouse { get; set; }
        public string HeaderDesc { get; set; }
        public OrdersPage ordersPage { get; set; }
        /// <summary>
        /// Sent as ItemOrderNo. It starts at 1 and goes up by one only after a line is inserted
        /// successfully.
        /// </summary>
        public int LineNumber { get; set; } = 1;
        /// <summary>
        /// Multiplier for Qty on non-variant lines: with a package of 12 and Qty 3, SendOrder posts
        /// 36. It is 1 when the product has no package size and is reset to 1 after each successful
        /// send.
        /// </summary>
        public int PackageQty { get; set; } = 1;
        /// <summary>
        /// Stays 0 until the first line is inserted, then holds the OrderRecId returned by the
        /// service. Each later post carries it as HeaderRecId. Finish, detail, note and delete mode
        /// all refuse to act while it is 0.
        /// </summary>
        public int HeaderId { get; set; }
        public ManageService service { get; set; } = new ManageService();
        /// <summary>
        /// True only in matrix mode. It makes the drawer's save button post the order instead of
        /// only closing the drawer.
        /// </summary>
        public bool VarinantSave { get; set; }
        /// <summary>
        /// Set once variant quantities have been derived from LotQty. While it is set, closing the
        /// drawer outside matrix mode copies LotQty into Qty.
        /// </summary>
        public bool ChangeLotQty { get; set; }
        public int SelectItemId { get; set; }
        public decimal UsePrice { get; set; }
        public string OrderNumber { get; set; }
        public bool StaticOrder { get; set; }
        public int SelectForex { get; set; }
        public decimal SelectForexRate { get; set; }
        /// <summary>
        /// Set only by the single-item lot branch of getProductInfo together with SingleBarcode.
        /// SendOrder reads both flags to choose where each variant quantity comes from, and both
        /// are cleared after a successful send.
        /// </summary>
        public bool LotBarcodeQtyControl { get; set; }
        public bool SingleBarcode { get; set; }
        /// <summary>
        /// When set before the page appears, OnAppearing fetches the order totals from the service
        /// for HeaderId.
        /// </summary>
        public bool CalcTotal { get; set; }
        public int SelectProject { get; set; }
        public int SelectEmployeeId { get; set; }
        /// <summary>
        /// Cleared at the start of every lookup and set to true when the product reports
        /// HasVariant.
        /// </summary>
        public bool VariantControl { get; set; }
        /// <summary>
        /// The variants of the scanned item, each carrying the quantity edited through the grid,
        /// LotQty or Qty. SendOrder posts one variant line per entry. It is cleared after a
        /// successful send, and while it is empty the drawer will not stay open.
        /// </summary>
        public List<GetProductVariant> UseVariantList { get; set; } = new List<GetProductVariant>();
        public int User { get; set; }
        public bool StockControl { get; set; }
        /// <summary>
        /// Stock of the scanned item. It is compared with Qty times PackageQty only when
        /// StockControl is on and the item has no variants.
        /// </summary>
        public decimal ActiveStock { get; set; }
        /// <summary>
        /// Toggled by the delete toolbar item. While it is true, a completed barcode entry deletes
        /// a line instead of looking up a product.
        /// </summary>
        public bool ItemDeleteMode { get; set; }
        /// <summary>
        /// Takes the header choices made on the calling page and keeps ordersPage so its BackPage
        /// flag can be set when this page closes without finishing.
        /// </summary>
        public OrderVariantPage(int currAccId, int currAccAdress, int subCurrAccId, int subCurrAccAdress, int warehouse, string headerDesc, OrdersPage ordersPage, int selectForex, decimal selectForexRate, int selectProject, int selectEmployeeId)
        {
            InitializeComponent();
            CurrAccId = currAccId;
            CurrAccAdress = currAccAdress;
            SubCurrAccId = subCurrAccId;
            SubCurrAccAdress = subCurrAccAdress;
            Warehouse = warehouse;
            HeaderDesc = headerDesc;
            this.ordersPage = ordersPage;
            SelectForex = selectForex;
            SelectForexRate = selectForexRate;
            SelectProject = selectProject;
            SelectEmployeeId = selectEmployeeId;
        }
        /// <summary>
        /// Loads the default user id that SendOrder posts as UserId, then picks the barcode
        /// keyboard from a service setting and sizes the drawer.
        /// </summary>
        protected override async void OnAppearing()
        {
            var user = await App.Database.GetDefaultUser();
            User = user.DefultID;
            if (CalcTotal == true)
            {
                await GetCalcTotal();
            }
            var nummeric = await service.GetOrderNumareticControl();
            if (nummeric == true)
            {
                txtBarcode.Keyboard = Keyboard.Numeric;
            }
            else
            {
                txtBarcode.Keyboard = Keyboard.Default;
            }

            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
            var height = mainDisplayInfo.Height;
            var density = mainDisplayInfo.Density;
            // Converts pixels to device-independent units. For example, a 2400 px tall screen at
            // density 3 gives 800, so the drawer is 720 tall.
            var dHeight = height / density;

            navigasyonDrawer.DrawerHeight = float.Parse((dHeight * 0.9).ToString());
        }
        private async void btnFinish_Clicked(object sender, EventArgs e)
        {
            // Only an order that already has at least one saved line can be completed.
            if (HeaderId > 0)
            {
                var result = await service.ComplateVariantOrder(HeaderId);
                if (result.IsSuccess)
                {
                    // After a successful completion the user may share the order link through the
                    // platform share sheet, and the page closes whether or not they share.
                    if (await DisplayAlert("Sipariş Çıktısı ?", "Sipariş Başarıyla Sonlandırıldı :" + OrderNumber + " Pdf Olarak Çıktı İster Misiniz ?", "Evet", "Hayır"))
                    {
                        var shareResult = await service.GetOrderShare(HeaderId);
                        if (shareResult.IsSuccess)
                        {
                            await Share.RequestAsync(new ShareTextRequest
                            {
                                Uri = shareResult.Data.TinyUrl,
                                Title = "Siparişi Paylaş"
                            });
                        }
                        else
                        {
                            await DisplayAlert("Hata", shareResult.ErrorMessage, "Tamam");

                        }
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    await DisplayAlert("Sipariş Sonladırlamadı", "Sipariş Sonlandırma Başarısız Oluşan Fişi Kontrol Ediniz : " + OrderNumber, "Tamam");
                    // On a failed completion, the BackPage flag on the orders page is set before
                    // this page closes, just as on the back path for an order that was never
                    // started.
                    ordersPage.BackPage = true;
                    await Navigation.PopAsync();
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Sipariş Oluşmamış Fişi Sonlandıramazsınız", "Tamam");
            }
        }
        private async void btnDetail_Clicked(object sender, EventArgs e)
        {
            if (HeaderId > 0)
            {
                // Hands this page instance to the detail page.
                Navigation.PushAsync(new OrderVariantDetailPage(HeaderId, this));
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Fiş Detayı Oluşturulmamış", "Tamam");
            }

        }
        private async void btnWait_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
        private async void txtBarcode_Completed(object sender, EventArgs e)
        {
            // The same entry field serves two purposes, and ItemDeleteMode decides whether the
            // text is treated as a product to add or a line to remove.
            if (ItemDeleteMode == false)
            {
                await getProductInfo(txtBarcode.Text);
            }
            else
            {
                await DeleteItemMode(txtBarcode.Text);
            }

        }
        private void txtBarcode_Focused(object sender, FocusEventArgs e)
        {
        }
        private async void barcodeRead_Clicked(object sender, EventArgs e)
        {
            // The scanner page gets this page instance.
            var barcodePage = new OrderVariantPageBarcode(this);
            await Navigation.PushModalAsync(barcodePage);
        }
        private async void btnKaydet_Clicked(object sender, EventArgs e)
        {
            await SendOrder();
        }
        private void lotView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            navigasyonDrawer.ToggleDrawer();
        }
        /// <summary>
        /// Looks up the barcode for this customer and order, then sets up the line for one of four
        /// modes. A variant item with ItemCount other than 1 opens the matrix, and an ItemCount of
        /// exactly 1 is a single lot barcode. A variant item with an empty list is entered like a
        /// plain lot, and an item without variants uses PackageQty. An empty barcode does nothing.
        /// </summary>
        public async Task getProductInfo(string barcode)
        {
            VariantControl = false;
            if (string.IsNullOrEmpty(barcode) == false)
            {
                // The loading indicator is hidden again after the lookup on both the success path
                // and the error path.
                loginLoadings.IsVisible = true;
                var getproductInfo = await service.GetProductInfo(barcode, CurrAccId, HeaderId);
                if (getproductInfo.IsSuccess)
                {
                    // A new item starts with no variants and no matrix save, whatever an unsaved
                    // earlier scan left behind.
                    UseVariantList = new List<GetProductVariant>();
                    VarinantSave = false;
                    ChangeLotQty = false;
                    StockControl = getproductInfo.Data.StockControl;
                    SelectItemId = getproductInfo.Data.RecId;
                    lblInventoryCode.Text = "Ürün Kodu :" + getproductInfo.Data.InventoryCode;
                    lblInventoryName.Text = "Ürün Adı :" + getproductInfo.Data.InventoryName;
                    // The "0.##" format drops trailing zeros, so 12.50 shows as 12.5 and 10.00
                    // shows as 10.
                    lblStock.Text = "Stok Miktarı :" + getproductInfo.Data.Stock.ToString("0.##");
                    ActiveStock = getproductInfo.Data.Stock;
                    lblColorName.Text = getproductInfo.Data.Colors;
                    lblSizeName.Text = getproductInfo.Data.Sizes;
                    txtPrice.Value = getproductInfo.Data.Price;
                    lblOrderQty.Text = "Siparişteki Miktar : " + getproductInfo.Data.OrderQty.ToString();
                    if (getproductInfo.Data.PsfPrice != 0)
                    {
                        PricePsfName.IsVisible = true;
                        PricePsf.IsVisible = true;
                        PricePsf.Text = getproductInfo.Data.PsfPrice.ToString("0.##");
                    }


                    if (string.IsNullOrEmpty(getproductInfo.Data.Images) == false)
                    {
                        // Images holds a base64 string, and it is decoded into a new stream each
                        // time the image source asks for one.
                        Picture.Source = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(getproductInfo.Data.Images)));
                    }

                    if (getproductInfo.Data.HasVariant == true)
                    {
                        VariantControl = true;
                        if (getproductInfo.Data.VariantList.Count() > 0)
                        {
                            // Matrix mode: the variants are shown as a colour-by-size grid in the
                            // drawer, and the whole matrix is posted together.
                            if (getproductInfo.Data.ItemCount != 1)
                            {
                                GridBody.IsVisible = true;
                                Picture.IsVisible = true;
                                UseVariantList = getproductInfo.Data.VariantList;
                                var list = ConverMatrisData(getproductInfo.Data.VariantList);
                                lblItemCode.Text = getproductInfo.Data.InventoryCode;
                                lbMiktar.Text = "Miktar";
                                txtPrice.Value = getproductInfo.Data.Price;
                                dataGrid.ItemsSource = list;
                                btnVariantSave.Text = "Kaydet";
                                VarinantSave = true;
                                LotQty.Value = 1;
                                // Each variant starts at its InLotQty times LotQty. With LotQty
                                // reset to 1, a variant with InLotQty 3 starts at 3.
                                foreach (var item in UseVariantList)
                                {
                                    item.Qty = item.InLotQty * Convert.ToDecimal(LotQty.Value);
                                }
                                var merge = ConverMatrisData(UseVariantList);
                                dataGrid.ItemsSource = merge;
                                ChangeLotQty = true;
                                dataGrid.EditorSelectionBehavior = EditorSelectionBehavior.SelectAll;

                                // Opens the drawer for editing. Because VarinantSave is set, the
                                // drawer's save button posts the order directly.
                                navigasyonDrawer.ToggleDrawer();
                            }
                            else if (getproductInfo.Data.ItemCount == 1)
                            {
                                // Single lot barcode: Qty counts lots and is written only to the
                                // variant whose colour and size names match the displayed labels.
                                LotBarcodeQtyControl = true;
                                GridBody.IsVisible = true;
                                Picture.IsVisible = true;
                                btnVariant.IsEnabled = true;
                                Qty.IsEnabled = true;
                                Qty.Value = 1;
                                UseVariantList = getproductInfo.Data.VariantList;
                                lbMiktar.Text = "Lot Miktar";
                                SingleBarcode = true;
                                btnKaydet.IsEnabled = true;
                                Qty.Focus();
                                string colorName = lblColorName.Text;
                                string size = lblSizeName.Text;
                                // If no variant matches both label names, no quantity is written
                                // and SendOrder posts the variant quantities exactly as the lookup
                                // returned them.
                                var item = UseVariantList.FirstOrDefault(x => x.Item1Name == colorName && x.Item2Name == size);
                                if (item != null) { item.Qty = Convert.ToDecimal(Qty.Value); }


                            }
                        }
                        else
                        {
                            // A variant product whose variant list is empty fills the labels
                            // without their prefixes and is posted as a plain quantity line,
                            // starting with the price field focused.
                            lblInventoryCode.Text = getproductInfo.Data.InventoryCode;
                            lblInventoryName.Text = getproductInfo.Data.InventoryName;
                            lblStock.Text = getproductInfo.Data.Stock.ToString();
                            lblColorName.Text = getproductInfo.Data.Colors;
                            lblSizeName.Text = getproductInfo.Data.Sizes;
                            txtPrice.Value = getproductInfo.Data.Price;
                            lbMiktar.Text = "Lot Miktar";
                            btnVariant.IsEnabled = false;
                            GridBody.IsVisible = true;
                            Picture.IsVisible = true;
                            btnKaydet.IsEnabled = true;
                            Qty.Value = 1;
                            txtPrice.Focus();
                        }
                    }
                    else
                    {
                        VariantControl = false;
                        lblInventoryCode.Text = "Ürün Kodu :" + getproductInfo.Data.InventoryCode;
                        lblInventoryName.Text = "Ürün Adı :" + getproductInfo.Data.InventoryName;
                        lblStock.Text = "Stok Miktarı :" + getproductInfo.Data.Stock.ToString("0.##");
                        lblColorName.Text = getproductInfo.Data.Colors;
                        lblSizeName.Text = getproductInfo.Data.Sizes;
                        txtPrice.Value = getproductInfo.Data.Price;
                        lblOrderQty.Text = "Siparişteki Miktar : " + getproductInfo.Data.OrderQty.ToString();

                        // A package quantity of 0 means the item is counted in units. Otherwise
                        // Qty counts packages, and SendOrder multiplies it by PackageQty.
                        if (getproductInfo.Data.PackageQty == 0)
                        {
                            lbMiktar.Text = "Miktar";
                            PackageQty = 1;
                        }
                        else
                        {
                            lbMiktar.Text = "Paket M.";
                            PackageQty = getproductInfo.Data.PackageQty;
                        }

                        btnVariant.IsEnabled = false;
                        GridBody.IsVisible = true;
                        Picture.IsVisible = true;
                        btnKaydet.IsEnabled = true;
                        Qty.Value = 1;
                        // When the price is locked, focus goes straight to the quantity. An
                        // editable price gets focus first only when the lookup returned 0.
                        if (getproductInfo.Data.ChangePrice == false)
                        {
                            txtPrice.IsEnabled = false;
                            Qty.Focus();
                        }
                        else
                        {
                            txtPrice.IsEnabled = true;
                            if (getproductInfo.Data.Price == 0)
                            {
                                txtPrice.Focus();
                            }
                            else
                            {
                                Qty.Focus();
                            }

                        }
                    }
                    // With fixed-quantity mode on, the line is posted right after the lookup, so
                    // each scan becomes a saved line without further input.
                    if (StaticOrder == true)
                    {
                        await SetStatic();
                    }
                }
                else
                {
                    await DisplayAlert("Hata", getproductInfo.ErrorMessage, "Tamam");
                    txtBarcode.Focus();
                }
                loginLoadings.IsVisible = false;
            }
        }
        /// <summary>
        /// The checks read the fixed quantity. Only after that is Qty replaced by the fixed
        /// quantity and the line sent.
        /// </summary>
        public async Task SetStatic()
        {
            // The value is turned into a string before it is parsed as an integer, so a fractional
            // entry such as 2.5 gives "2.5", fails to parse and raises the check alert.
            var parsed = int.TryParse(Convert.ToString(StaticQty.Value), out int staticQty);
            if (parsed)
            {
                if (staticQty != 0)
                {
                    Qty.Value = StaticQty.Value;
                    await SendOrder();
                }
                else
                {
                    await DisplayAlert("Hata", "Sabit Miktar Değeri 0 Olamaz", "Tamam");
                    txtBarcode.Focus();
                }
            }
            else
            {
                await DisplayAlert("Hata", "Lütfen Sabit Miktarı Kontrol Ediniz", "Tamam");
                txtBarcode.Focus();
            }
        }
        /// <summary>
        /// Column 0 holds the colour code and cannot be edited. Any other column's mapping name is
        /// a size code, and together with the row's "C" cell it finds the variant that receives the
        /// new value as an integer.
        /// </summary>
        private void dataGrid_CurrentCellEndEdit(object sender, GridCurrentCellEndEditEventArgs e)
        {
            if (e.RowColumnIndex.ColumnIndex == 0)
            {
                e.Cancel = true;
                return;
            }

            var columnName = dataGrid.Columns[e.RowColumnIndex.ColumnIndex].MappingName;

            object record = SelectionHelper.GetRecordAtRowIndex(dataGrid, e.RowColumnIndex.RowIndex);
            var getData = SfDataGridHelpers.GetCellValue(dataGrid, record, "C").ToString();

            var item = UseVariantList.FirstOrDefault(x => x.Item2Code == columnName && x.Item1Code == getData);
            if (item != null) { item.Qty = Convert.ToInt32(e.NewValue); }
        }
        /// <summary>
        /// Builds the matrix table from the variants. Column "C" holds the colour codes, and there
        /// is one integer column per distinct size code in order of first appearance. Each distinct
        /// colour gets one row, and each cell holds that colour and size's Qty, left empty where no
        /// variant exists. For example, (RED,S,2), (RED,M,1) and (BLUE,S,4) give rows RED 2 1 and
        /// BLUE 4 with an empty cell.
        /// </summary>
        public DataTable ConverMatrisData(List<GetProductVariant> getVariantList)
        {
            var distinctSize = getVariantList.GroupBy(x => x.Item2Code).Select(x => new { Size = x.Key.ToString() }).ToList();
            var distinctColor = getVariantList.GroupBy(x => x.Item1Code).Select(x => new { Color = x.Key.ToString() }).ToList();
            var tableData = new DataTable();
            tableData.Columns.Add("C");
            foreach (var item in distinctSize)
            {
                tableData.Columns.Add(item.Size, typeof(int));
            }

            foreach (var colorItem in distinctColor)
            {
                var Row = tableData.NewRow();
                Row[0] = colorItem.Color;
                tableData.Rows.Add(Row);
                var filterGetColor = getVariantList.Where(x => x.Item1Code == colorItem.Color).ToList();
                foreach (var s in filterGetColor)
                {
                    foreach (var sItem in distinctSize)
                    {
                        // If one colour has two variants with the same size code, only the first
                        // one's quantity reaches the cell.
                        var filtireQty = filterGetColor.FirstOrDefault(x => x.Item2Code == sItem.Size);
                        if (filtireQty != null)
                        {
                            Row[sItem.Size] = filtireQty.Qty;
                        }
                    }
                }
            }
            return tableData;
        }
        /// <summary>
        /// In matrix mode this closes the drawer and posts the line. Otherwise it closes the drawer
        /// and, if quantities came from LotQty, copies LotQty into Qty first.
        /// </summary>
        private async void btnVariantSave_Clicked(object sender, EventArgs e)
        {
            if (VarinantSave)
            {
                navigasyonDrawer.ToggleDrawer();
                await SendOrder();
            }
            else
            {
                Qty.Value = ChangeLotQty ? LotQty.Value : Qty.Value;
                navigasyonDrawer.ToggleDrawer();
            }
        }
        /// <summary>
        /// A LotQty of 0 is ignored. Otherwise every variant is recomputed as InLotQty times LotQty
        /// (InLotQty 2 with LotQty 5 gives 10), which overwrites any cell edits, and the grid is
        /// rebuilt.
        /// </summary>
        private void LotQty_Completed(object sender, EventArgs e)
        {
            if (Convert.ToDecimal(LotQty.Value) != 0)
            {
                foreach (var item in UseVariantList)
                {
                    item.Qty = item.InLotQty * Convert.ToDecimal(LotQty.Value);
                }
                var merge = ConverMatrisData(UseVariantList);
                dataGrid.ItemsSource = merge;
                ChangeLotQty = true;
            }
        }
        /// <summary>
        /// Rebuilds the grid from the current variant quantities before opening the drawer, so
        /// earlier edits are still shown.
        /// </summary>
        private void btnVariant_Clicked(object sender, EventArgs e)
        {
            var merge = ConverMatrisData(UseVariantList);
            dataGrid.ItemsSource = merge;
            navigasyonDrawer.ToggleDrawer();
        }
        /// <summary>
        /// A Qty of 0 is ignored. Otherwise the value goes to the variant matched by the colour and
        /// size labels, in the same way as the single lot branch.
        /// </summary>
        private void Qty_Completed(object sender, EventArgs e)
        {
            if (Convert.ToDecimal(Qty.Value) != 0)
            {
                string colorName = lblColorName.Text;
                string size = lblSizeName.Text;
                var item = UseVariantList.FirstOrDefault(x => x.Item1Name == colorName && x.Item2Name == size);
                if (item != null) { item.Qty = Convert.ToDecimal(Qty.Value); }
            }
        }
        private void navigasyonDrawer_Toggled(object sender, Syncfusion.SfNavigationDrawer.XForms.ToggledEventArgs e)
        {
            // Closes the drawer again as soon as it is toggled while there are no variants, so
            // only variant items can keep it open.
            if (UseVariantList.Count == 0)
            {
                navigasyonDrawer.IsOpen = false;
            }

        }
        private void swStatic_Toggled(object sender, ToggledEventArgs e)
        {
            // StaticOrder is what getProductInfo checks after each lookup to decide whether to
            // post at once with StaticQty.
            StaticOrder = e.Value;
            if (e.Value == true)
            {
                StaticQty.IsEnabled = true;
            }
            else
            {
                StaticQty.IsEnabled = false;
            }

        }
        /// <summary>
        /// Posts the current line, and needs a scanned item (SelectItemId not 0). Quantities follow
        /// three paths. If there are variants, one variant post is made per entry. If StockControl
        /// is on, Qty times PackageQty must not exceed ActiveStock. Otherwise Qty times PackageQty
        /// is sent unchecked. For example, Qty 3 with a package of 6 against a stock of 15 gives
        /// 18, and the post is refused.
        /// </summary>
        public async Task SendOrder()
        {
            if (SelectItemId != 0)
            {
                loginLoadings.IsVisible = true;
                OrderPost orderPost = new OrderPost();
                orderPost.CurrentId = CurrAccId;
                orderPost.ShipmentCurrentId = SubCurrAccId;
                orderPost.AdressId = CurrAccAdress;
                orderPost.ShipmentAdressId = SubCurrAccAdress;
                orderPost.WarehouseId = Warehouse;
                orderPost.OrderHeaderDesc = HeaderDesc;
                orderPost.HeaderRecId = HeaderId;
                orderPost.OrderLinePost.Price = txtPrice.Value != null ? Convert.ToDecimal(txtPrice.Value) : 0;
                // The barcode is sent empty, so the service identifies the item by ItemRecId.
                orderPost.OrderLinePost.Barcode = "";
                orderPost.OrderLinePost.ItemCode = lblInventoryCode.Text;
                orderPost.OrderLinePost.ItemRecId = SelectItemId;
                orderPost.OrderLinePost.LineDesc = txtDesc.Text;
                orderPost.OrderLinePost.ItemOrderNo = LineNumber;
                orderPost.ForexId = SelectForex;
                orderPost.ForexRate = SelectForexRate;
                orderPost.ProjectId = SelectProject;
                orderPost.UserId = User;
                orderPost.EmployeeId = SelectEmployeeId;
                // Starts as true so the variant path and the unchecked path post without a stock
                // check. Only the stock-controlled path can set it to false.
                var stockEnough = true;
                if (UseVariantList.Count != 0)
                {
                    foreach (var item in UseVariantList)
                    {
                        if (LotBarcodeQtyControl == false)
                        {
                            OrderLineVariantPost orderLineVariant = new OrderLineVariantPost();
                            orderLineVariant.VariantCard1Code = item.VariantCard1Code;
                            orderLineVariant.VariantCard2Code = item.VariantCard2Code;
                            orderLineVariant.VariantId = item.VariantRecId;
                            orderLineVariant.Qty = item.Qty;
                            orderPost.OrderLinePost.OrderLineVariantPosts.Add(orderLineVariant);
                        }
                        else
                        {
                            if (SingleBarcode == false)
                            {
                                var getqty = (decimal)Qty.Value;

                                OrderLineVariantPost orderLineVariant = new OrderLineVariantPost();
                                orderLineVariant.VariantCard1Code = item.VariantCard1Code;
                                orderLineVariant.VariantCard2Code = item.VariantCard2Code;
                                orderLineVariant.VariantId = item.VariantRecId;

                                // Every variant here receives the value of Qty, because when the
                                // two are equal, item.Qty is that same value.
                                orderLineVariant.Qty = getqty == item.Qty ? item.Qty : getqty;

                                orderPost.OrderLinePost.OrderLineVariantPosts.Add(orderLineVariant);
                            }
                            else
                            {
                                OrderLineVariantPost orderLineVariant = new OrderLineVariantPost();
                                orderLineVariant.VariantCard1Code = item.VariantCard1Code;
                                orderLineVariant.VariantCard2Code = item.VariantCard2Code;
                                orderLineVariant.VariantId = item.VariantRecId;
                                orderLineVariant.Qty = item.Qty;
                                orderPost.OrderLinePost.OrderLineVariantPosts.Add(orderLineVariant);
                            }

                        }


                    }
                }
                else if (StockControl == true)
                {
                    // An empty Qty counts as 0, and 0 passes the stock check.
                    var qty = Qty.Value == null ? 0 : Qty.Value;
                    var TotalQty = Convert.ToDecimal(qty) * PackageQty;
                    if (ActiveStock >= TotalQty)
                    {
                        orderPost.OrderLinePost.Qty = Convert.ToDecimal(qty) * PackageQty;
                        stockEnough = true;
                    }
                    else
                    {
                        stockEnough = false;
                    }
                }
                else
                {
                    var qty = Qty.Value == null ? 0 : Qty.Value;
                    orderPost.OrderLinePost.Qty = Convert.ToDecimal(qty) * PackageQty;
                }


                if (stockEnough == true)
                {
                    // On success the service returns running totals and the order's record id and
                    // number. The line fields are cleared for the next scan, while HeaderId,
                    // LineNumber and the title carry over to the next line.
                    var result = await service.InserVariantOrder(orderPost);
                    if (result.IsSuccess)
                    {
                        // The "#.##" format prints a total of 0 as nothing and 12.5 as 12.5,
                        // unlike the "N0" and "N" formats used by GetCalcTotal and DeleteItemMode.
                        txtTotalQty.Text = "Toplam Miktar:" + result.Data.TotalQty.ToString("#.##");
                        txtTotalPrice.Text = "Toplam Tutar:" + result.Data.TotalPrice.ToString("#.##") + " TL";
                        GridBody.IsVisible = false;
                        Picture.IsVisible = false;
                        Picture.Source = "noimage.png";
                        txtBarcode.Text = "";
                        SelectItemId = 0;
                        LineNumber++;
                        txtDesc.Text = "";
                        UseVariantList.Clear();
                        btnKaydet.IsEnabled = false;
                        HeaderId = result.Data.OrderRecId;
                        // Keeps the earlier order number when the response leaves it empty.
                        OrderNumber = string.IsNullOrEmpty(result.Data.OrderNumber) == false ? result.Data.OrderNumber : OrderNumber;
                        txtBarcode.Focus();
                        Qty.Value = 1;
                        LotQty.Value = 1;
                        PackageQty = 1;
                        LotBarcodeQtyControl = false;
                        SingleBarcode = false;
                        loginLoadings.IsVisible = false;
                        ActiveStock = 0;
                        lblInventoryCode.Text = "";
                        lblInventoryName.Text = "";
                        lblStock.Text = "";
                        lblOrderQty.Text = "";
                        Title = "Müşteri Siparişi-" + OrderNumber;
                    }
                    else
                    {
                        await DisplayAlert(result.Message, result.ErrorMessage, "Tamam");
                    }
                }
                else
                {
                    await DisplayAlert("Stok Kontrol", "Miktar Stok Miktarından Fazla Olamaz", "Tamam");

                }
                // Also hides the loading indicator after a rejected post or a stock refusal, which
                // the success branch does not reach.
                loginLoadings.IsVisible = false;


            }
            else
            {
                await DisplayAlert("Hata", "Bir Ürün Okutunuz", "Tamam");
            }

        }
        /// <summary>
        /// Returns true so the default back action is cancelled at once, and the dialogs run later
        /// on the main thread. With a started order, the user is asked, and a yes deletes the order
        /// and closes the page even if the delete failed, while a no keeps the page open. Without
        /// an order, the BackPage flag is set and the page closes.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (HeaderId > 0)
                {
                    var result = await DisplayAlert("Durum!", "Fişi Sonlandırmadan Çıkarsanız Yapılan İşlemler Silenecektir", "Evet", "Hayır");
                    if (result == true)
                    {
                        var delResult = await service.DeleteVariantOrder(HeaderId);
                        if (delResult.IsSuccess)
                        {
                            await DisplayAlert("Başarılı", "Fiş Başarıyla Silindi", "Tamam");
                        }
                        else
                        {
                            await DisplayAlert("Hata", delResult.ErrorMessage, "Tamam");
                        }
                        base.OnBackButtonPressed();
                        await Navigation.PopAsync();
                    }
                }
                else
                {
                    ordersPage.BackPage = true;
                    await Navigation.PopAsync();

                }
            });
            return true;
        }
        private void LotPrice_ValueChanged(object sender, Syncfusion.SfNumericTextBox.XForms.ValueEventArgs e)
        {
        }
        private void LotPrice_Completed(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Fetches the order totals and shows them. A failed call changes nothing on screen. "N0"
        /// rounds the quantity to a whole number with group separators.
        /// </summary>
        public async Task GetCalcTotal()
        {
            var result = await service.GetCalcTotals(HeaderId);
            if (result.IsSuccess)
            {
                txtTotalQty.Text = "Toplam Miktar : " + result.Data.TotalQty.ToString("N0");
                txtTotalPrice.Text = "Toplam Tutar :" + result.Data.TotalPrice.ToString("N") + " TL";
            }
        }
        private async void btnStockNote_Clicked(object sender, EventArgs e)
        {

            // Notes can be attached only to an order that already has a saved line.
            if (HeaderId != 0)
            {
                await Navigation.PushModalAsync(new OrderKartelaNote(HeaderId));
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Ürün Okutmadan Not Girimezsiniz", "Tamam");
            }
        }
        private async void deleteItem_Clicked(object sender, EventArgs e)
        {
            // The icon and the toast both show the new mode, so the user can tell which way the
            // next barcode entry will go.
            if (ItemDeleteMode == false)
            {
                ItemDeleteMode = true;
                deleteItem.IconImageSource = "deleteOn.png";
                await this.DisplayToastAsync("Silme İşlemi Açıldı");

            }
            else
            {
                ItemDeleteMode = false;
                deleteItem.IconImageSource = "deleteOff.png";
                await this.DisplayToastAsync("Silme İşlemi Kapatıldı");
            }


        }
        /// <summary>
        /// Removes the line matching the barcode from the saved order and shows the totals returned
        /// by the service. The field is cleared only on success, so a failed barcode stays in place
        /// to be corrected.
        /// </summary>
        public async Task DeleteItemMode(string barkod)
        {
            if (HeaderId != 0)
            {
                var result = await service.DeleteOrderVarianLine(HeaderId, barkod);
                if (result.IsSuccess)
                {
                    txtTotalQty.Text = "Toplam Miktar : " + result.Data.TotalQty.ToString("N0");
                    txtTotalPrice.Text = "Toplam Tutar :" + result.Data.TotalPrice.ToString("N") + " TL";
                    txtBarcode.Focus();
                    txtBarcode.Text = "";
                    await this.DisplayToastAsync("Silme İşlemi Başarılı");

                }
                else
                {
                    txtBarcode.Focus();
                    await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                }

            }
            else
            {
                await DisplayAlert("Hata", "Kayıt Edilmemiş Fişte Bu Mod Kullanılamaz", "Tamam");
            }
        }
    }


}
