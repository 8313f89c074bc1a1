/*
 * Scans a serial barcode and shows the matching product details, using the access code, incoming
 * and outgoing warehouse ids and shelf-control flag copied from the WarehouseCountSetPage passed
 * in. Shelf entry and button appear only when shelf control is on. Finishing the barcode entry
 * runs GetSerialBarcode, which asks ManageService for the serial and fills the labels. Turning the
 * fix switch on is undone when no shelf id is selected.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Service;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _17SerialPage : ContentPage
    {
        /// <summary>
        /// Setup page whose selections seed this page; it is read only in the constructor.
        /// </summary>
        private readonly WarehouseCountSetPage _warehousePage;

        public int SelectWarehouseIn { get; set; }
        public int SelectWarehouseOut { get; set; }
        public string SelectAccess { get; set; }
        public bool ShelfControl { get; set; }
        public bool ShelfFix { get; set; }
        public string SelectShelfId { get; set; }
        public ManageService _service { get; set; } = new ManageService();

        public _17SerialPage(WarehouseCountSetPage warehousePage)
        {
            _warehousePage = warehousePage;
            // Values are copied once here, so later changes on the setup page do not reach this
            // page.
            SelectAccess = _warehousePage._SelectAccCode;
            SelectWarehouseIn = _warehousePage._SelectWarehouseIn;
            SelectWarehouseOut = _warehousePage._SelectWarehouseOut;
            ShelfControl = _warehousePage._ShelfControl;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Runs on every appearance, so the shelf controls follow ShelfControl each time the
            // page is shown again.
            if (ShelfControl)
            {
                txtShelfIn.IsVisible = true;
                btnShelf.IsVisible = true;
            }
            else
            {
                txtShelfIn.IsVisible = false;
                btnShelf.IsVisible = false;
            }
        }

        private async void txtSerialBarcode_Completed(object sender, EventArgs e)
        {
            await GetSerialBarcode();
        }

        private void txtSerialBarcode_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void btnSerialBarcode_Clicked(object sender, EventArgs e)
        {

        }
        private void txtShelfIn_Completed(object sender, EventArgs e)
        {

        }
        private void btnShelf_Clicked(object sender, EventArgs e)
        {

        }
        private async void SwFix_Toggled(object sender, ToggledEventArgs e)
        {
            // Only turning the switch on is checked. With SelectShelfId null and the switch turned
            // on, the alert shows and the switch is set back to false; the Toggled event that this
            // raises passes the check because IsToggled is then false.
            if (string.IsNullOrEmpty(SelectShelfId) && SwFix.IsToggled == true)
            {
                await DisplayAlert("Eksik Bilgi", "Raf Seçimi Yapmadan Raf Sabitlenmez", "Tamam");
                SwFix.IsToggled = false;
            }
        }
        public async Task GetSerialBarcode()
        {
            // Null or empty text shows the missing-info alert and never calls the service.
            if (!string.IsNullOrEmpty(txtSerialBarcode.Text))
            {
                // Stores are passed as out then in; a failed result only shows ErrorMessage,
                // success shows the found serial in the labels.
                SerialProductInfoWithSelfResult model = await _service.Get17SerialBarcode(SelectWarehouseOut, SelectWarehouseIn, txtSerialBarcode.Text, SelectAccess);
                if (model.IsSuccess == false)
                {
                    await DisplayAlert("Barkod Okunamadı", model.ErrorMessage, "Tamam");
                }
                else
                {
                    // Labels change only on success, so after a failed scan the previous serial's
                    // details stay visible.
                    lblSerialCode.Text = model.Data.SerialCode;
                    lblInventroyCode.Text = model.Data.InventoryCode;
                    lblInventroyName.Text = model.Data.InventoryName;
                    lblColor.Text = model.Data.ColorName;
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Barkod Okutunuz", "Tamam");
            }
        }
    }
}
