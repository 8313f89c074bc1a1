/*
 * Collects the user's choices for one of three warehouse operations, identified by receipt types
 * 17, 200 and 0, and then opens the page for that operation. OnAppearing fills the type picker.
 * Choosing a type loads warehouse data from ManageService into that type's pickers and shows only
 * that type's frame. Each picker handler stores its selection in a public property, with 0, empty
 * or null meaning nothing is chosen. Each continue button checks those properties in a fixed order
 * before pushing the next page.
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
    public partial class WarehouseCountSetPage : ContentPage
    {
        /// <summary>
        /// These properties are the page's shared selection state. Picker handlers write them, the
        /// loaders reset them, and the continue buttons read them. A warehouse or count id of 0
        /// means no choice has been made.
        /// </summary>
        public int _SelectWarehouseOut { get; set; }
        public int _SelectWarehouseIn { get; set; }
        public string _SelectAccCode { get; set; }
        public bool _ShelfControl { get; set; }
        public int _SelectWarehouseCount { get; set; }
        public string _SelectWarehouseCountCode { get; set; }
        public int _SelectActiveCount { get; set; }
        public string _SelectActiveCountWarehouse { get; set; }
        /// <summary>
        /// Rebuilt on every OnAppearing, so the constructor's assignment only guards against use
        /// before the page first appears.
        /// </summary>
        List<ReceiptType> Types = new List<ReceiptType>();
        ManageService service = new ManageService();
        List<AccessCode> accessList = new List<AccessCode>();
        public WarehouseCountSetPage()
        {
            InitializeComponent();
            Types = new List<ReceiptType>();
        }

        /// <summary>
        /// Clear runs before the adds, so the picker keeps exactly three entries when the page
        /// appears again, for example after returning from a pushed page. The picker order is 17,
        /// 200, 0, which is the order of the Add calls and not the order of declaration.
        /// </summary>
        protected override void OnAppearing()
        {
            var serTrans = new ReceiptType { Type = 200, ReceiptName = "200 - Depo Dolaşım Fişi (Seri)" };
            var depoTrans = new ReceiptType { Type = 17, ReceiptName = "17 - Depolar Arası Transfer Fişi (Seri)" };
            var depoCount = new ReceiptType { Type = 0, ReceiptName = "Depo Sayım İşlemi (Seri)" };
            Types.Clear();
            Types.Add(depoTrans);
            Types.Add(serTrans);
            Types.Add(depoCount);
            RecType.ItemsSource = Types;
            base.OnAppearing();
        }

        /// <summary>
        /// Each branch awaits its loader before switching frames, so the pickers are filled before
        /// the frame is shown. Type values differ, so at most one branch runs. A loader that fails
        /// shows its alert, and the frame is still made visible afterwards.
        /// </summary>
        private async void RecType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var rc = sender as Picker;
            var select = (ReceiptType)rc.SelectedItem;

            if (select.Type == 200)
            {
                 await Get200Elemnts();
                _Frame200.IsVisible = true;
                _Frame17.IsVisible = false;
                _Frame0.IsVisible = false;
            }
            if (select.Type == 17)
            {
                 await Get17Elements();
                _Frame200.IsVisible = false;
                _Frame17.IsVisible = true;
                _Frame0.IsVisible = false;
            }
            if (select.Type == 0)
            {
                await Get0Elements();
                _Frame200.IsVisible = false;
                _Frame17.IsVisible = false;
                _Frame0.IsVisible = true;
            }
           
        }

        /// <summary>
        /// Only the out warehouse is reset here. When the load fails, the picker keeps whatever
        /// items it had before.
        /// </summary>
        public async Task Get200Elemnts()
        {
            var resultWarehouse = await service.GetWarehouse();
            _SelectWarehouseOut = 0;
            if (resultWarehouse.IsSuccess)
            {
                _200WarehouseOut.ItemsSource = resultWarehouse.Data;
               
            }
            else
            {
                await DisplayAlert("Hata", "Depo Bilgileri Çekilemedi", "Tamam");
            }
        }

        /// <summary>
        /// All three 17-flow selections are reset before loading. This matters because
        /// _SelectWarehouseOut is shared with the 200 flow, and a value chosen there must not carry
        /// over.
        /// </summary>
        public async Task Get17Elements()
        {
            var resultWarehouse = await service.GetWarehouse();
            _SelectWarehouseIn = 0;
            _SelectWarehouseOut = 0;
            _SelectAccCode = "";
            if (resultWarehouse.IsSuccess)
            {
                // Both pickers use the same Data list, so the in and out warehouse can be the same
                // record. btn17Conti_Clicked rejects that case.
                _17WarehouseIn.ItemsSource = resultWarehouse.Data;
                _17WarehouseOut.ItemsSource = resultWarehouse.Data;

                var fabric = new AccessCode { Code = "FABRIC", Name = "Kumaş" };
                var trim = new AccessCode { Code = "TRIM", Name = "Aksesuar" };
                var yarn = new AccessCode { Code = "YARN", Name = "İplik" };
                // A new list is built on each call, so the picker gets a fresh source with exactly
                // the three fixed material codes.
                accessList = new List<AccessCode>();
                accessList.Add(fabric);
                accessList.Add(trim);
                accessList.Add(yarn);
                _17AccesCode.ItemsSource = accessList;
            }
            else
            {
                await DisplayAlert("Hata", "Depo Bilgileri Çekilemedi", "Tamam");
            }
        }

        public async Task Get0Elements()
        {
            var resultWarehouse = await service.GetWarehouse();
            // The warehouse is reset here; the chosen count is reset when its list is reloaded.
            _SelectWarehouseCount = 0;
            if (resultWarehouse.IsSuccess)
            {
                _0Warehouse.ItemsSource = resultWarehouse.Data;

                // Active counts are requested only after the warehouse call succeeds.
                var getActives = await service.GetActiveSerialCount();
                if(getActives.IsSuccess)
                {
                    _0ActiveCount.ItemsSource = getActives.Data;
                }
                
            }
            else
            {
                await DisplayAlert("Hata", "Depo Bilgileri Çekilemedi", "Tamam");
            }
        }

        private void _200WarehouseOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            var _selectWareHouse = (Warehouse)(sender as Picker).SelectedItem;
            // The item is null when a reload of the list clears the choice; that is stored as 0.
            _SelectWarehouseOut = _selectWareHouse == null ? 0 : _selectWareHouse.RecId;

        }

        /// <summary>
        /// The 200 flow needs only the out warehouse, and its RecId is passed to the next page's
        /// constructor.
        /// </summary>
        private async void btn200Conti_Clicked(object sender, EventArgs e)
        {
            if (_SelectWarehouseOut != 0)
            {
                
                _200SetPage page = new _200SetPage(_SelectWarehouseOut);
                await Navigation.PushAsync(page);
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Çıkış Depo Seçiniz", "Tamam");
            }
        }

        /// <summary>
        /// Writes the same field as the 200 out-warehouse picker, which is why both loaders reset
        /// it.
        /// </summary>
        private void _17WarehouseOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            var _selectWareHouse = (Warehouse)(sender as Picker).SelectedItem;
            _SelectWarehouseOut = _selectWareHouse == null ? 0 : _selectWareHouse.RecId;
        }

        private void _17WarehouseIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            var _selectWareHouse = (Warehouse)(sender as Picker).SelectedItem;
            _SelectWarehouseIn = _selectWareHouse == null ? 0 : _selectWareHouse.RecId;
        }

        /// <summary>
        /// Stores the Code value, not the display Name, so the button's empty-string test means no
        /// material type is chosen.
        /// </summary>
        private void _17AccesCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            var _code = (AccessCode)(sender as Picker).SelectedItem;
            _SelectAccCode = _code == null ? "" : _code.Code;
        }

        /// <summary>
        /// The checks run in this order: in warehouse, out warehouse, material type, then distinct
        /// warehouses. The first check that fails shows its alert and stops. For example, in=5,
        /// out=5 and code "YARN" pass the first three checks and end at the same-warehouse alert.
        /// </summary>
        private async void btn17Conti_Clicked(object sender, EventArgs e)
        {
            if (_SelectWarehouseIn != 0)
            {
                if (_SelectWarehouseOut != 0)
                {
                    if (!String.IsNullOrEmpty(_SelectAccCode))
                    {
                        if (_SelectWarehouseIn != _SelectWarehouseOut)
                        {
                            // The shelf-control setting is fetched only after every selection
                            // passes. It is stored on this page before the next page is built.
                            var shelfCont = await service.GetShelfControl();
                            // Without the setting the page is not opened.
                            if (!shelfCont.IsSuccess)
                            {
                                await DisplayAlert("Hata", shelfCont.ErrorMessage, "Tamam");
                                return;
                            }
                            _ShelfControl = shelfCont.Data;
                            // The next page receives this page instance rather than individual
                            // values.
                            _17SerialPage page = new _17SerialPage(this);
                            await Navigation.PushAsync(page);
                        }
                        else
                        {
                            await DisplayAlert("Hatalı Seçim", "Giriş Deposu İle Çıkış Deposu Aynı Olamaz", "Tamam");
                        }
                    }
                    else
                    {
                        await DisplayAlert("Eksik Bilgi", "Lütfen Malzeme Türünü Seçiniz", "Tamam");
                    }
                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Lütfen Çıkış Deposunu Seçiniz", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Giriş Deposunu Seçiniz", "Tamam");
            }
        }

        /// <summary>
        /// Both the RecId and the Code are kept. The RecId goes to the next page, and the Code is
        /// compared against the chosen count's warehouse.
        /// </summary>
        private void _0Warehouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            var _selectWareHouse = (Warehouse)(sender as Picker).SelectedItem;
            _SelectWarehouseCount = _selectWareHouse == null ? 0 : _selectWareHouse.RecId;
            _SelectWarehouseCountCode = _selectWareHouse == null ? null : _selectWareHouse.Code;
        }

        /// <summary>
        /// Besides the two ids, the warehouse code must equal the count's WarehouseCode. For
        /// example, a warehouse with code "A1" and a count set up for "A1" proceed, while a count
        /// set up for "B2" shows the mismatch alert.
        /// </summary>
        private async void btn0Conti_Clicked(object sender, EventArgs e)
        {
            if (_SelectWarehouseCount != 0)
            {
                if (_SelectActiveCount != 0)
                {
                    if(_SelectWarehouseCountCode == _SelectActiveCountWarehouse)
                    {
                        // The page receives the warehouse RecId and the count header's Id.
                        WarehouseSerialCountPage page = new WarehouseSerialCountPage(_SelectWarehouseCount,_SelectActiveCount);
                        await Navigation.PushAsync(page);
                    }
                    else
                    {
                        await DisplayAlert("Yanlış Bilgi", "Seçilen Depo İle Ayarlanan Sayım Depoları Farklı", "Tamam");
                    }
                    
                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Lütfen Bir Sayım Seçiniz", "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Bir Depo Seçiniz", "Tamam");
            }
        }

        private void _0ActiveCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item is a SerialCountHeader, and both its Id and WarehouseCode are kept for the
            // check in btn0Conti_Clicked.
            var _selectWareHouse = (SerialCountHeader)(sender as Picker).SelectedItem;
            // A reload of the count list clears the choice, which is stored as 0.
            _SelectActiveCount = _selectWareHouse == null ? 0 : _selectWareHouse.Id;
            _SelectActiveCountWarehouse = _selectWareHouse == null ? null : _selectWareHouse.WarehouseCode;
        }
    }
}
