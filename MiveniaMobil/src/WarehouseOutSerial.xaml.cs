/*
 * A page for starting a serial-based receipt of type 140. Appearing offers that single receipt
 * type, and selecting it shows Frame140 and loads the warehouse list from ManageService plus a
 * fixed list of three access codes. The user picks a warehouse and an access code, and can fill
 * the account code through AccountSearchPage, whose result returns via Modal_Close. The continue
 * button checks the selections, verifies any entered account code with the service, then opens
 * _140SerialPage with the chosen values.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mivenia.Mobil.Service;
using Mivenia.Mobil.Model;
 



namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WarehouseOutSerial : ContentPage
    {
        /// <summary>
        /// Rebuilt on every OnAppearing and bound to the RecType picker.
        /// </summary>
        List<Model.Tool.ReceiptType> Types;
        ManageService service = new ManageService();

        /// <summary>
        /// Records which search opened the modal page, so Modal_Close applies a result only when it
        /// holds "140".
        /// </summary>
        public string ActiveSearch { get; set; }
        /// <summary>
        /// Zero means no warehouse has been chosen, and the continue handler rejects it.
        /// </summary>
        public int _140SelectWarehouse { get; set; }
        public string _140SelectAccessCode { get; set; }
        public WarehouseOutSerial()
        {
            InitializeComponent();
            Types = new List<Model.Tool.ReceiptType>();
        }

        List<Model.Tool.AccessCode> accessList = new List<Model.Tool.AccessCode>();

        protected override void OnAppearing()
        {
            Model.Tool.ReceiptType t140 = new Model.Tool.ReceiptType();
            t140.Type = 140;
            t140.ReceiptName = "140 - Üretime Çıkış Fişi (Seri)";
            // Clearing first keeps one entry when the page appears again after returning from a
            // pushed page.
            Types.Clear();
            Types.Add(t140);

            RecType.ItemsSource = Types;
        }

        private void RecType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only type 140 is handled, and other values leave the frame hidden.
            var _type = ((Model.Tool.ReceiptType)RecType.SelectedItem).Type;
            if (_type == 140)
            {
                Frame140.IsVisible = true;
                _140GetElement();
            }
        }

        private async void _140SearchAcc_Clicked(object sender, EventArgs e)
        {
            AccountSearchPage modalPage = new AccountSearchPage(_140AccCode.Text);
            ActiveSearch = "140";
            // A handler is added on every click, but ActiveSearch lets only a pending "140" search
            // fill the field.
            modalPage.SearchValue += Modal_Close;
            await Navigation.PushModalAsync(modalPage);
        }

        private void _140Warehouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            var s = (Warehouse)_140Warehouse.SelectedItem;
            _140SelectWarehouse = s.RecId;
        }

        private void _140AccesCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            var s = (Model.Tool.AccessCode)_140AccesCode.SelectedItem;
            _140SelectAccessCode = s.Code;
        }

        private void _140Warehouse_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }

        private async void _140BtnConti_Clicked(object sender, EventArgs e)
        {
            if (_140SelectWarehouse != 0)
            {
                if (!string.IsNullOrEmpty(_140SelectAccessCode))
                {
                    // The account code is optional: an empty field skips the service check and
                    // passes as valid.
                    bool accountControl = true;
                    if (!string.IsNullOrEmpty(_140AccCode.Text))
                    {
                        var control = await service.GetCurrAccControl(_140AccCode.Text);
                        if (!control.IsSuccess)
                        {
                            accountControl = false;
                        }
                    }
                    if (accountControl)
                    {
                        // The document text is passed as entered, even when empty.
                        _140SerialPage serialPage = new _140SerialPage(_140SelectWarehouse, _140AccCode.Text, _140Document.Text, _140SelectAccessCode);
                        await Navigation.PushAsync(serialPage);
                    }
                    else
                    {
                        await DisplayAlert("Hatalı Bilgi", "Seçilen Cari Kod Bulunamadı", "Tamam");
                        _140AccCode.Focus();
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
                _140Warehouse.Focus();
            }
        }

        public void Modal_Close(object sender, string value)
        {
            // An empty value leaves the account field unchanged.
            if (!string.IsNullOrEmpty(value) && ActiveSearch == "140")
            {
                _140AccCode.Text = value;
                // Resetting the marker stops a later callback from overwriting the code.
                ActiveSearch = "";
                _140Document.Focus();
            }
        }

        /// <summary>
        /// Access codes are filled only if the warehouse fetch succeeds, so a failed call leaves
        /// both pickers empty.
        /// </summary>
        public async void _140GetElement()
        {
            var result = await service.GetWarehouse();
            if (result.IsSuccess)
            {
                _140Warehouse.ItemsSource = result.Data;
                var fabric = new Model.Tool.AccessCode() { Code = "FABRIC", Name = "Kumaş" };
                var trim = new Model.Tool.AccessCode() { Code = "TRIM", Name = "Aksesuar" };
                var yarn = new Model.Tool.AccessCode() { Code = "YARN", Name = "İplik" };
                // Clearing keeps the list at three entries when type 140 is selected again.
                accessList.Clear();
                accessList.Add(fabric);
                accessList.Add(trim);
                accessList.Add(yarn);

                _140AccesCode.ItemsSource = accessList;
            }
        }
    }
}
