/*
 * Runs the login screen: each time the page appears it loads the protocol choices, fills in any
 * stored default user's credentials and shrinks the logo, padding and drawer on small screens. The
 * login button requires stored server settings before calling ManageService, and on success
 * replaces the stored default user and opens MainPage. The settings drawer saves an address, port
 * and protocol type, inserting a new record when SetInsertControl is 0 and otherwise updating the
 * record with that id.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.Tool;
using Mivenia.Mobil.Service;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        /// <summary>
        /// Assigned from GetTopMargin each time the page appears.
        /// </summary>
        public double PanViewTopMargin { get; set; }
        /// <summary>
        /// Zero makes the settings save delete the stored service URL and insert a new one; any
        /// other value is passed to UpdateSet as the id of the record to update.
        /// </summary>
        public int SetInsertControl { get; set; }
        ManageService _service = new ManageService();

        public Login()
        {
            InitializeComponent();
            // The page is its own binding source, so XAML bindings resolve against properties such
            // as PanViewTopMargin and IsBusy.
            this.BindingContext = this;
            this.IsBusy = false;
            
        }
        protected async override void OnAppearing()
        {
            double TopMargin = GetTopMargin();
            PanViewTopMargin = TopMargin;
            
            List<ServiceProtocol> Items = GetProtocol();
            picProtocol.ItemsSource = Items;
                // When a default user was stored by an earlier successful login, its name and
                // password are shown so the user can log in again without typing.
                DefaultUser CheckDfltUser = await App.Database.GetDefaultUser();
                
                if (CheckDfltUser != null)
                {
                    UserName.Text = CheckDfltUser.UserName;
                    Password.Text = CheckDfltUser.Password;
                }
            
            // Dividing pixel size by Density gives density-independent units, and sqrt(w²+h²)/160
            // turns that into an approximate diagonal in inches. For example, 1080×1920 at density
            // 3 gives 360×640, a diagonal of about 734, or 4.59 inches, which is just above the
            // 4.5 cutoff, so the layout is left unchanged.
            var w = (DeviceDisplay.MainDisplayInfo.Width)/ DeviceDisplay.MainDisplayInfo.Density;
            var h = (DeviceDisplay.MainDisplayInfo.Height) / DeviceDisplay.MainDisplayInfo.Density;

            var screenInches = Math.Sqrt(Math.Pow(w, 2) + Math.Pow(h, 2)) / 160d;

            if (screenInches<=4.5)
            {
                imgLogo.WidthRequest = 80;
                imgLogo.HeightRequest = 80;
                loginPanel.Padding = 10;

                navigasyonDrawer.DrawerHeight = 350;
                navigasyonDrawer.DrawerWidth = 300;
                
            }
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            IsBusy = true;
            try
            {
                // Logging in requires a stored server setting; without one the user is told to
                // enter the server details and the page stays enabled.
                if (await App.Database.GetServerSet() != null)
                {
                    // Disables the page while the request runs so the user cannot send it twice;
                    // it is enabled again only on failure, because success navigates away.
                    this.IsEnabled = false;
                    LoginResult getLogin = await _service.GetUser(UserName.Text, Password.Text);
                    if (getLogin.IsSuccess)
                    {
                        // The old default user is cleared before the new one is inserted, so only
                        // the latest successful login is filled in on the next visit.
                        await App.Database.ClearDefaultUser();
                        await App.Database.InsertDefaultUser(getLogin.Data.UserId, getLogin.Data.UserName, Password.Text, getLogin.Data.UserCode, getLogin.Data.EmployeeId);
                        await Navigation.PushAsync(new MainPage());
                    }
                    else
                    {
                        await DisplayAlert("Hata", getLogin.MessageDetail, "Tamam");
                        this.IsEnabled = true;
                    }
                }
                else
                {
                    await DisplayAlert("Hata", "Server Bilgilerini Giriniz", "Tamam");
                }

            }
            catch (Exception ex)
            {
                this.IsEnabled = true;
                await DisplayAlert("Hata", ex.Message, "Tamam");
            }
            
            // Exceptions are caught above, so the busy flag is reset on every path.
            this.IsBusy = false;
        }

        private void btnSetting_Clicked(object sender, EventArgs e)
        {
            navigasyonDrawer.ToggleDrawer();
        }

        private void btnSetClose_Clicked(object sender, EventArgs e)
        {
            
        }

        public double GetTopMargin()
        {
            DisplayInfo DisplayStats = DeviceDisplay.MainDisplayInfo;
            double Height = DisplayStats.Height;
            double TopMargin = 0.00;

            // Matches the raw pixel height exactly; any height not listed gets a margin of 100.
            switch (Height)
            {
                case 2400:
                    TopMargin = -200;
                    break;
                case 1920:
                    TopMargin = 0;
                    break;
                case 2560:
                    TopMargin = -250;
                    break;
                case 2408:
                    TopMargin = -200;
                    break;
                default:
                    TopMargin = 100;
                    break;
            }

            return TopMargin;
        }
        public List<ServiceProtocol> GetProtocol()
        {
            List<ServiceProtocol> HostApis = new List<ServiceProtocol>();
            ServiceProtocol HostApi = new ServiceProtocol();
            HostApi.Name = "Http://";
            HostApi.Code = "Http";
            HostApi.Type = 1;

            ServiceProtocol HostApi2 = new ServiceProtocol();
            HostApi2.Name = "Https://";
            HostApi2.Code = "Https";
            HostApi2.Type = 2;

            HostApis.Add(HostApi);
            HostApis.Add(HostApi2);

            return HostApis;
        }
        /// <summary>
        /// Builds the same entries as the list overload for type 1 or 2, and returns null for any
        /// other type.
        /// </summary>
        public ServiceProtocol GetProtocol(int type)
        {
            if (type==1)
            {
                ServiceProtocol HostApi = new ServiceProtocol();
                HostApi.Name = "Http://";
                HostApi.Code = "Http";
                HostApi.Type = 1;
                return HostApi;
            }
            else if (type==2)
            {
                ServiceProtocol HostApi = new ServiceProtocol();
                HostApi.Name = "Https://";
                HostApi.Code = "Https";
                HostApi.Type = 2;
                return HostApi;
            }
            return null;
        }

        private async void btnSetSave_Clicked(object sender, EventArgs e)
        {
            ServiceProtocol GetSelectProtocol = (ServiceProtocol)picProtocol.SelectedItem;

            // A missing selection or a protocol type of 0 counts as no protocol chosen.
            if (GetSelectProtocol != null && GetSelectProtocol.Type != 0)
            {
                // Only the address is checked; the port text is saved as it is, even when empty.
                if (!String.IsNullOrEmpty(txtAdress.Text))
                {
                    if (SetInsertControl == 0)
                    {
                        // The existing service URL is deleted first, so the insert leaves a single
                        // stored server setting.
                        await App.Database.DeleteServisUrl();
                        int SetControl = await App.Database.InsertSetting("ServiceUrl", txtAdress.Text, txtPort.Text, GetSelectProtocol.Type);
                        // InsertSetting returning 0 is treated as a failed save; any other value
                        // counts as success.
                        if (SetControl != 0)
                        {
                            await DisplayAlert("Kayıt Başarılı", "Server Bilgileri Kaydedilmiştir", "Tamam");
                        }
                        else
                        {
                            await DisplayAlert("Kayıt Başarız", "Kaydetme Sırasında Hata Meydana Geldi", "Tamam");
                        }
                        // The drawer is closed after a save attempt whether it succeeded or
                        // failed, but it stays open when a validation check above fails.
                        navigasyonDrawer.ToggleDrawer();
                    }
                    else
                    {
                        // UpdateSet returning 0 counts as failure, as on the insert path.
                        if (await App.Database.UpdateSet(SetInsertControl, "ServiceUrl", txtAdress.Text, txtPort.Text, GetSelectProtocol.Type) != 0)
                        {
                            await DisplayAlert("Güncelleme Başarılı", "Server Bilgileri Kaydedilmiştir", "Tamam");
                        }
                        else
                        {
                            await DisplayAlert("Güncelleme Başarısız", "Kaydetme Sırasında Hata Meydana Geldi", "Tamam");
                        }
                        navigasyonDrawer.ToggleDrawer();
                    }
                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Lütfen Bir Adres Giriniz", "Tamam");
                }

            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Bir Protocol Seçiniz", "Tamam");
            }

        }

        private void navigasyonDrawer_Toggled(object sender, Syncfusion.SfNavigationDrawer.XForms.ToggledEventArgs e)
        {

        }

        private void btnDemo_Clicked(object sender, EventArgs e)
        {
            
        }
    }
}
