/*
 * Collects the data for a new account and sends it through ManageService. Two fixed company types
 * fill the company-type picker, and cities load when the page appears. Districts load for each
 * chosen city, and tax offices load the first time company type 1 is chosen. The picker handlers
 * store the chosen ids in int properties, which btnSave_Clicked reads into an AddAccount after
 * checking the required fields. A captured photo is kept as bytes and sets TakePhoto, which stops
 * later appearances from reloading the city list.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewAccountPage : ContentPage
    {
        /// <summary>
        /// One service instance serves the city, district and tax-office loads and the insert.
        /// </summary>
        public ManageService service;
        public NewAccountPage()
        {
            InitializeComponent();
            service = new ManageService();

            accountType = new ObservableCollection<AccountType>
            {
                new AccountType{
                     TypeId=1,
                     TypeName="Müşteri"
                },
                new AccountType{
                     TypeId=2,
                     TypeName="Tedarikçi"
                },
            };
            // TypeId 1 and 2 are the values the handlers and the save branch on: 1 turns on the
            // tax fields, 2 turns on the identity number.
            companyTypes = new ObservableCollection<CompanyType>
            {
                new CompanyType{
                     TypeId=1,
                     TypeName="Şirket"
                },
                new CompanyType{
                     TypeId=2,
                     TypeName="Şahıs"
                },
            };
            picCompanyType.ItemsSource = companyTypes;
        }
        public ObservableCollection<AccountType> accountType { get; set; }
        public ObservableCollection<CompanyType> companyTypes { get; set; }
        /// <summary>
        /// These ids stay 0 until a picker sets them, so the save sends 0 for any choice not made.
        /// </summary>
        public int SelectCompanyType { get; set; }
        public int SelectCity { get; set; }
        public int SelectDistrinct { get; set; }
        public int SelectTaxOffice { get; set; }
        /// <summary>
        /// Starts empty, and a count of 0 is what tells the company-type handler that tax offices
        /// have not been loaded yet.
        /// </summary>
        public List<TaxOffice> taxOffices { get; set; } = new List<TaxOffice>();
        public class AccountType
        {
            public int TypeId { get; set; }
            public string TypeName { get; set; }
        }
        public class CompanyType
        {
            public int TypeId { get; set; }
            public string TypeName { get; set; }
        }
        public byte[] TakeBusinessCard { get; set; }
        public bool TakePhoto { get; set; }
        protected override async void OnAppearing()
        {
            // Once a photo has been captured, later appearances skip the reload, so the city list
            // and its selection stay in place.
            if (!TakePhoto)
            {
                CityListResult cityList = await service.GetCitys();
                if (cityList.IsSuccess)
                {
                    picCity.ItemsSource = cityList.Data;
                }
            }
        }
        private async void picCompanyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectType = (sender as Picker).SelectedItem as CompanyType;
            SelectCompanyType = selectType.TypeId;
            if (selectType.TypeId == 1)
            {
                txtIdentityNo.IsEnabled = false;
                txtTaxNo.IsEnabled = true;
                txtTaxNo.Focus();
                // If the call fails, the list stays empty and is still bound, so choosing type 1
                // again retries the load.
                if (taxOffices.Count == 0)
                {
                    TaxOfficeListResult result = await service.GetTaxOffice();
                    if (result.IsSuccess)
                    {
                        taxOffices = result.Data;
                    }
                    picTaxOffice.ItemsSource = taxOffices;

                }
                // Runs on every switch to type 1, re-enabling the picker even when the offices are
                // already cached.
                picTaxOffice.IsEnabled = true;
            }
            else if (selectType.TypeId == 2)
            {
                txtIdentityNo.IsEnabled = true;
                txtIdentityNo.Focus();
                txtTaxNo.IsEnabled = false;
                // Switching to type 2 disables the tax fields but keeps their text and
                // SelectTaxOffice, and the save still sends both.
                picTaxOffice.IsEnabled = false;
            }
        }

        private async void picCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectCity = (sender as Picker).SelectedItem as City;
            // A reload of the city list clears the choice; no city means no district list.
            SelectCity = selectCity == null ? 0 : selectCity.RecId;
            if (selectCity == null) return;
            // If the call fails, the district picker keeps the list of the previous city.
            DistrinctListResult result = await service.GetDistrinct(selectCity.RecId);
            if (result.IsSuccess)
            {
                picDistrinct.ItemsSource = result.Data;
            }
        }

        private async void btnSave_Clicked(object sender, EventArgs e)
        {
            bool conti = false;
            // A missing name is checked first, then a company type of 0, then an empty identity
            // number for type 2 only; type 1 needs no tax number here. conti becomes true only
            // when every check passes, and each failure shows just one alert.
            if (!string.IsNullOrEmpty(txtAccountNamet.Text))
            {
                if (SelectCompanyType != 0)
                {
                    if (SelectCompanyType == 1)
                    {
                        conti = true;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(txtIdentityNo.Text))
                        {
                            conti = true;
                        }
                        else
                        {
                            await DisplayAlert("Eksik Bilgi", "Lütfen TC Kimlik No Giriniz", "Tamam");
                        }
                    }

                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Lütfen Bir Şirket Tipi Seçiniz", "Tamam");
                    picCompanyType.Focus();
                }
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Cari Adını Giriniz", "Tamam");
                txtAccountNamet.Focus();
            }
            if (conti)
            {
                // The indicator is hidden while the request runs and shown again after either
                // outcome.
                loginLoadings.IsVisible = false;
                DefaultUser user = await App.Database.GetDefaultUser();
                AddAccount account = new AddAccount();
                account.Adress1 = txtAdress1t.Text;
                account.Adress2 = txtAdress2t.Text;
                account.AccountCode = "";
                account.AccountName = txtAccountNamet.Text;
                account.AccountType = 1;
                account.CityId = SelectCity;
                account.DistrincId = SelectDistrinct;
                account.Email = txtMailt.Text;
                account.TaxNo = txtTaxNo.Text;
                account.TaxOfficeId = SelectTaxOffice;
                account.IdentityNo = txtIdentityNo.Text;
                account.GroupId = 0;
                // Carries the company type id, so this value is 1 or 2 by the time the save gets
                // here.
                account.IsIndival = (byte)SelectCompanyType;
                account.TelNo = txtTelt.Text;
                account.UserId = user.DefultID;
                // Both a missing photo and a zero-length array are sent as null; for example, new
                // byte[0] becomes null.
                account.BusinessCard = TakeBusinessCard == null ? null : (TakeBusinessCard.Length == 0 ? null : TakeBusinessCard);
                stringResult result = await service.InsertAccount(account);
                if (result.IsSuccess)
                {
                    // The returned Data is shown to the user as the new account number.
                    await DisplayAlert("Kayıt Başarılı", "Cari Hesap Numarası:" + result.Data, "Tamam");
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Kayıt Başarısız", result.ErrorMessage, "Tamam");
                }
                loginLoadings.IsVisible = true;
            }

        }

        private void picTaxOffice_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectTaxOffice = (sender as Picker).SelectedItem as TaxOffice;
            // Stores the RecId of the chosen office for the save to send as TaxOfficeId.
            SelectTaxOffice = selectTaxOffice.RecId;
        }

        private void picDistrinct_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectDistrinct = (sender as Picker).SelectedItem as Distrinct;
            // Binding a new district list clears the selection, which is stored here as 0.
            SelectDistrinct = selectDistrinct == null ? 0 : selectDistrinct.RecId;
        }

        private async void btnTakePhoto_Clicked(object sender, EventArgs e)
        {
            try
            {
                var photo = await MediaPicker.CapturePhotoAsync();
                if (photo != null)
                {
                    using var stream = await photo.OpenReadAsync();
                    // The whole photo is read, however many reads the stream needs.
                    var memory = new System.IO.MemoryStream();
                    // Copying into memory first gives one byte array of the whole photo, whatever
                    // size it is.
                    await stream.CopyToAsync(memory);
                    byte[] byteArray = memory.ToArray();
                    TakeBusinessCard = byteArray;
                    TakePhoto = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure while capturing or reading is shown as an alert, and TakePhoto and
                // TakeBusinessCard are left as they were.
                await DisplayAlert("Hata", ex.Message, "Tamam");
            }
        }
    }
}
