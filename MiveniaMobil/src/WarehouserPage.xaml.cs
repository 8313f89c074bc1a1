/*
 * Lets the user pick one of three receipt types (17, 140 or 134), fills the pickers in that type's
 * frame from ManageService, and checks the entries before pushing the matching detail page. The
 * picker change handlers copy each choice into the _140, _134 and _17 properties as a RecId, a
 * code or 0, and the Next handlers read only those properties plus the text fields. Any of the
 * three account code fields can be filled from an account-search modal; ActiveSearch, set just
 * before the modal opens, tells Modal_Close which field to write. The 140 and 134 location pickers
 * reload whenever their warehouse changes, and only while the matching WarehouseLocal flag is
 * true.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Tool;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarehouserPage : ContentPage
    {
        /// <summary>
        /// When true, the 140 location picker and its label are shown, and picking a warehouse
        /// reloads its locations; OnAppearing and _140GetWarehouseParam set it to true.
        /// </summary>
        public bool _140WarehouseLocal { get; set; }
        /// <summary>
        /// Same role as _140WarehouseLocal for the 134 section; it stays false until
        /// _134GetWarehouserParam runs, which happens the first time type 134 is chosen.
        /// </summary>
        public bool _134WarehouseLocal { get; set; }
        /// <summary>
        /// Holds "140", "134" or "17" while an account-search modal is open, so Modal_Close knows
        /// which account code field gets the result; it goes back to "" once a value is written.
        /// </summary>
        public string ActiveSearch { get; set; }

        //140
        public string _140SelectAccessCode { get; set; }
        /// <summary>
        /// RecId of the chosen warehouse, 0 when none is chosen; _140Next_Clicked uses 0 to mean
        /// that no warehouse was picked.
        /// </summary>
        public int _140SelectWarehouse { get; set; }
        /// <summary>
        /// RecId of the chosen location, 0 when none is chosen; 0 is passed on to _140Page as is,
        /// because no check requires a location.
        /// </summary>
        public int _140SelectWarehouseLocation { get; set; }

        //134
        public int _134SelectWarehouse { get; set; }
        public string _134SelectAccessCode { get; set; }
        /// <summary>
        /// Sub type of the chosen 134 sub receipt as a short, 0 when none is chosen.
        /// </summary>
        public short _134SelectSubType { get; set; }
        public int _134SelectWarehouseLocation { get; set; }

        //17
        public string _17SelectAccessCode { get; set; }
        public int _17SelectWarehouseIn { get; set; }
        public int _17SelectWarehouseOut { get; set; }
        /// <summary>
        /// Items for the receipt type picker; they are rebuilt on each OnAppearing.
        /// </summary>
        List<ReceiptType> Types = new List<ReceiptType>();
        /// <summary>
        /// A single list instance shared by the 140 and 134 access code pickers; Get140Elements and
        /// Get134Elements both clear and refill it with the same two codes.
        /// </summary>
        List<AccessCode> accessList = new List<AccessCode>();
        ManageService service = new ManageService();
        public WarehouserPage()
        {
            InitializeComponent();
            Types = new List<ReceiptType>();
            accessList = new List<AccessCode>();
        }

        /// <summary>
        /// Runs each time the page becomes visible, including on return from a pushed page, so the
        /// type list is cleared before the three entries are added; otherwise each return would add
        /// them again.
        /// </summary>
        protected override void OnAppearing()
        {
            _140WarehouseLocal = true;
            ReceiptType t17 = new ReceiptType
            {
                Type = 17,
                ReceiptName = "17 - Depo Transfer Fişi",
            };

            ReceiptType t140 = new ReceiptType
            {
                Type = 140,
                ReceiptName = "140 - Üretime Çıkış Fişi",
            };

            ReceiptType t134 = new ReceiptType
            {
                Type = 134,
                ReceiptName = "134 - Fason Çıkış İrsaliyesi",
            };

            Types.Clear();
            Types.Add(t17);
            Types.Add(t140);
            Types.Add(t134);
            RecType.ItemsSource = Types;
        }

        /// <summary>
        /// Shows only the frame of the chosen type and loads that frame's picker data from the
        /// service, so the warehouse list is fetched again each time a type is chosen.
        /// </summary>
        private async void RecType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var receipt = (ReceiptType)picker.SelectedItem;
            if (receipt.Type == 140)
            {
                _140Frame.IsVisible = true;
                // The flag must be set before the next two lines read it, or the location picker
                // could stay hidden.
                _140GetWarehouseParam();
                _140WarehouseLocalx.IsVisible = _140WarehouseLocal;
                _140WarehouseLocalText.IsVisible = _140WarehouseLocal;
                _134Frame.IsVisible = false;
                _17Frame.IsVisible = false;
                await Get140Elements();
            }
            else if (receipt.Type == 134)
            {
                _140Frame.IsVisible = false;
                _17Frame.IsVisible = false;
                _134Frame.IsVisible = true;
                // As in the 140 branch, this sets _134WarehouseLocal before the location controls
                // read it.
                _134GetWarehouserParam();
                _134WarehouseLocalx.IsVisible = _134WarehouseLocal;
                _134WarehouseLocalText.IsVisible = _134WarehouseLocal;
                await Get134Elements();
            }
            else if (receipt.Type == 17)
            {
                _140Frame.IsVisible = false;
                _134Frame.IsVisible = false;
                _17Frame.IsVisible = true;
                await Get17Elements();
            }
            else
            {
                _140Frame.IsVisible = false;
                _134Frame.IsVisible = false;
                _17Frame.IsVisible = false;
            }
        }

        /// <summary>
        /// Loads the warehouses into the 140 warehouse picker; the two access codes are fixed
        /// values and are added only when the warehouse call succeeds.
        /// </summary>
        public async Task Get140Elements()
        {
            var warehouseList = await service.GetWarehouse();
            if (warehouseList.IsSuccess)
            {
                _140Warehouse.ItemsSource = warehouseList.Data;
                accessList.Clear();
                AccessCode fabric = new AccessCode
                {
                    Code = "FABRIC",
                    Name = "Kumaş"
                };

                AccessCode trim = new AccessCode
                {
                    Code = "TRIM",
                    Name = "Aksesuar"
                };

                accessList.Add(fabric);
                accessList.Add(trim);
                _140AccesCode.ItemsSource = accessList;
            }
            else
            {
                await DisplayAlert("Hata", "Depo Bilgileri Getirilemedi", "Tamam");
            }
        }

        /// <summary>
        /// Loads warehouses and access codes as Get140Elements does, then sub receipt types; sub
        /// types are fetched only after the warehouse call succeeds, and each failure shows its own
        /// alert.
        /// </summary>
        public async Task Get134Elements()
        {
            var warehouseList = await service.GetWarehouse();
            if (warehouseList.IsSuccess)
            {
                _134Warehouse.ItemsSource = warehouseList.Data;
                accessList.Clear();
                AccessCode fabric = new AccessCode
                {
                    Code = "FABRIC",
                    Name = "Kumaş"
                };

                AccessCode trim = new AccessCode
                {
                    Code = "TRIM",
                    Name = "Aksesuar"
                };

                accessList.Add(fabric);
                accessList.Add(trim);
                _134AccesCode.ItemsSource = accessList;

                var subTypeList = await service.Get134SubTypes();
                if (subTypeList.IsSuccess)
                {
                    _134SubRecipt.ItemsSource = subTypeList.Data;
                }
                else
                {
                    await DisplayAlert("Hata", "Alt Fiş Numaraları Yüklenemedi", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Hata", "Depo Bilgileri Getirilemedi", "Tamam");
            }
        }

        /// <summary>
        /// Both the in and out pickers are given the same warehouse data, so they offer the same
        /// choices.
        /// </summary>
        public async Task Get17Elements()
        {
            var warehouseList = await service.GetWarehouse();
            if (warehouseList.IsSuccess)
            {
                _17WarehouseIn.ItemsSource = warehouseList.Data;
                _17WarehouseOut.ItemsSource = warehouseList.Data;
            }
            else
            {
                await DisplayAlert("Hata", "Depo Bilgileri Getirilemedi", "Tamam");
            }
        }

        /// <summary>
        /// Checks in this order: access code, then warehouse, then the account code if one was
        /// typed; the first missing item stops the flow with an alert.
        /// </summary>
        private async void _140Next_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_140SelectAccessCode))
            {
                if (_140SelectWarehouse != 0)
                {
                    // An empty account code skips the service check, and _140Page still opens with
                    // the empty or null text.
                    if (!string.IsNullOrEmpty(_140AccCode.Text))
                    {
                        var control140 = await service.GetCurrAccControl(_140AccCode.Text);
                        if (control140.IsSuccess)
                        {
                            // An empty document number is sent as "."; for example, a blank field
                            // reaches _140Page as ".".
                            var document = string.IsNullOrEmpty(_140Document.Text) ? "." : _140Document.Text;
                            _140Page page = new _140Page(_140SelectWarehouse, _140SelectAccessCode, document, _140AccCode.Text, _140SelectWarehouseLocation);
                            await Navigation.PushAsync(page);
                        }
                        else
                        {
                            await DisplayAlert("Hatalı Bilgi", "Cari Hesap Kodunu Kontrol Ediniz", "Tamam");
                        }
                    }
                    else
                    {
                        var document = string.IsNullOrEmpty(_140Document.Text) ? "." : _140Document.Text;
                        _140Page page = new _140Page(_140SelectWarehouse, _140SelectAccessCode, document, _140AccCode.Text, _140SelectWarehouseLocation);
                        await Navigation.PushAsync(page);
                    }
                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Lütfen Bir Depo Seçiniz", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Bir Malzeme Türü Seçiniz", "Tamam");
            }
        }

        private void _140AccesCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var access = (AccessCode)picker.SelectedItem;
            _140SelectAccessCode = access.Code;
        }

        /// <summary>
        /// Stores the warehouse choice and, when locations are enabled, reloads the location picker
        /// for that warehouse.
        /// </summary>
        private async void _140Warehouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var warehouse = (Warehouse)picker.SelectedItem;
            // The item is null when a reload of the list clears the choice; that is stored as 0.
            _140SelectWarehouse = warehouse == null ? 0 : warehouse.RecId;
            if (_140WarehouseLocal)
            {
                // Clearing the source first means the previous warehouse's locations are not shown
                // while the new ones load; if the request fails, the picker stays empty.
                _140WarehouseLocalx.ItemsSource = null;
                var locations = await service.GetWarehouseLocation(_140SelectWarehouse);
                if (locations.IsSuccess)
                {
                    _140WarehouseLocalx.ItemsSource = locations.Data;
                }
            }
        }

        /// <summary>
        /// A new modal is built each time, so each subscription to SearchValue is on a fresh
        /// instance; the current field text is handed to the search page as its starting value.
        /// </summary>
        private async void _140BtnAccSearch_Clicked(object sender, EventArgs e)
        {
            AccountSearchPage modalPage = new AccountSearchPage(_140AccCode.Text);
            ActiveSearch = "140";
            modalPage.SearchValue += Modal_Close;
            await Navigation.PushModalAsync(modalPage);
        }

        /// <summary>
        /// Writes the chosen account code into the field of the section that opened the search; a
        /// null or empty value changes nothing and leaves ActiveSearch as it was.
        /// </summary>
        public void Modal_Close(Object sender, String value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (ActiveSearch == "140")
                {
                    _140AccCode.Text = value;
                    ActiveSearch = "";
                }
                else if (ActiveSearch == "134")
                {
                    _134AccCode.Text = value;
                    ActiveSearch = "";
                }
                else if (ActiveSearch == "17")
                {
                    _17AccCode.Text = value;
                    ActiveSearch = "";
                }
            }
        }

        public void _140GetWarehouseParam()
        {
            _140WarehouseLocal = true;
        }

        public void _134GetWarehouserParam()
        {
            _134WarehouseLocal = true;
        }

        /// <summary>
        /// The location is read back as its RecId, or 0 when the selection is cleared, for example
        /// by the reload in the warehouse handler.
        /// </summary>
        private void _140WarehouseLocalx_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var warehouse = (WarehouseLocation)picker.SelectedItem;
            _140SelectWarehouseLocation = warehouse == null ? 0 : warehouse.RecId;
        }

        private async void _134BtnAccSearch_Clicked(object sender, EventArgs e)
        {
            AccountSearchPage modalPage = new AccountSearchPage(_134AccCode.Text);
            ActiveSearch = "134";
            modalPage.SearchValue += Modal_Close;
            await Navigation.PushModalAsync(modalPage);
        }

        /// <summary>
        /// Same reload as the 140 warehouse handler, driven by _134WarehouseLocal and writing to
        /// the 134 location picker.
        /// </summary>
        private async void _134Warehouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var warehouse = (Warehouse)picker.SelectedItem;
            _134SelectWarehouse = warehouse == null ? 0 : warehouse.RecId;
            if (_134WarehouseLocal)
            {
                _134WarehouseLocalx.ItemsSource = null;
                var locations = await service.GetWarehouseLocation(_134SelectWarehouse);
                if (locations.IsSuccess)
                {
                    _134WarehouseLocalx.ItemsSource = locations.Data;
                }
            }
        }

        private void _134WarehouseLocalx_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var warehouse = (WarehouseLocation)picker.SelectedItem;
            _134SelectWarehouseLocation = warehouse == null ? 0 : warehouse.RecId;
        }

        private void _134AccesCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var access = (AccessCode)picker.SelectedItem;
            _134SelectAccessCode = access.Code;
        }

        /// <summary>
        /// Unlike 140, the warehouse is checked before the access code, and an account code is
        /// required: an empty field shows an alert instead of opening the page.
        /// </summary>
        private async void _134Next_Clicked(object sender, EventArgs e)
        {
            if (_134SelectWarehouse != 0)
            {
                if (!string.IsNullOrEmpty(_134SelectAccessCode))
                {
                    if (!string.IsNullOrEmpty(_134AccCode.Text))
                    {
                        var control134 = await service.GetCurrAccControl(_134AccCode.Text);
                        if (control134.IsSuccess)
                        {
                            // An empty document number is sent as "" here, not as "." as in the
                            // 140 flow.
                            var document = string.IsNullOrEmpty(_134Document.Text) ? "" : _134Document.Text;
                            _134Page page = new _134Page(_134SelectWarehouse, _134SelectAccessCode, document, _134AccCode.Text, _134SelectWarehouseLocation, _134SelectSubType);
                            await Navigation.PushAsync(page);
                        }
                        else
                        {
                            await DisplayAlert("Hatalı Bilgi", "Cari Hesap Kodunu Kontrol Ediniz", "Tamam");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Eksik Bilgi", "Lütfen Bir Cari Seçiniz", "Tamam");
                    }
                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Lütfen Bir Malzeme Türü Seçiniz", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Bir Depo Seçiniz", "Tamam");
            }
        }

        /// <summary>
        /// Converts the chosen item's SubType to a short, so a sub type of 3 is stored as 3; a
        /// cleared choice stores 0.
        /// </summary>
        private void _134SubRecipt_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var subType = (_134SubType)picker.SelectedItem;
            _134SelectSubType = subType == null ? (short)0 : Convert.ToInt16(subType.SubType);
        }

        private async void _17BtnAccSearch_Clicked(object sender, EventArgs e)
        {
            AccountSearchPage modalPage = new AccountSearchPage(_17AccCode.Text);
            ActiveSearch = "17";
            modalPage.SearchValue += Modal_Close;
            await Navigation.PushModalAsync(modalPage);
        }

        private void _17WarehouseIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var warehouse = (Warehouse)picker.SelectedItem;
            _17SelectWarehouseIn = warehouse == null ? 0 : warehouse.RecId;
        }

        private void _17WarehouseOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            var warehouse = (Warehouse)picker.SelectedItem;
            _17SelectWarehouseOut = warehouse == null ? 0 : warehouse.RecId;
        }

        /// <summary>
        /// The in warehouse is checked first, then the out warehouse; the account code goes to the
        /// service check only when one was typed.
        /// </summary>
        private async void _17Next_Clicked(object sender, EventArgs e)
        {
            if (_17SelectWarehouseIn != 0)
            {
                if (_17SelectWarehouseOut != 0)
                {
                    if (!string.IsNullOrEmpty(_17AccCode.Text))
                    {
                        var control17 = await service.GetCurrAccControl(_17AccCode.Text);
                        if (control17.IsSuccess)
                        {
                            // The document text is passed on unchanged, so it may be null or
                            // empty, with no "." default as in the 140 flow.
                            _17Page page = new _17Page(_17AccCode.Text, _17Document.Text, _17SelectWarehouseIn, _17SelectWarehouseOut);
                            await Navigation.PushAsync(page);
                        }
                        else
                        {
                            await DisplayAlert("Hatalı Bilgi", "Cari Hesap Kodunu Kontrol Ediniz", "Tamam");
                        }
                    }
                    else
                    {
                        _17Page page = new _17Page(_17AccCode.Text, _17Document.Text, _17SelectWarehouseIn, _17SelectWarehouseOut);
                        await Navigation.PushAsync(page);
                    }
                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Lütfen Bir Çıkış Deposu Seçiniz", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Bir Giriş Deposu Seçiniz", "Tamam");
            }
        }
    }
}
