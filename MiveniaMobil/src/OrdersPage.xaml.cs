/*
 * Sets up the order-start screen. The user picks an order type, and the page shows either the
 * kartela form or the variant form and fills its pickers from ManageService. Account codes come
 * either from typed entries or from an AccountSearchPage modal; the modal's result is sent to
 * Modal_Close, and ActiveSearch tells it which entry asked for the search. Each picker handler
 * stores the chosen record id in a property, with 0 meaning nothing is chosen. The continue
 * buttons check these ids and the account codes, then push OrderKartela or OrderVariantPage with
 * the collected values and a reference to this page.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.Data;
using Mivenia.Mobil.Model.Tool;
using Mivenia.Mobil.Service;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrdersPage : ContentPage
    {
        /// <summary>
        /// Stays 0 until a kartela warehouse is picked; kartelaContinueButton_Clicked will not
        /// navigate while it is 0.
        /// </summary>
        public int SelectKartelaWarehouse { get; set; } //seçilen kartela sipariş deposu.
        /// <summary>
        /// Holds "132", "136" or "136_1", set by the three search buttons just before their modal
        /// opens, and reset to "" once Modal_Close has used it.
        /// </summary>
        public string ActiveSearch { get; set; } //hangi form seçim yapıyorsa onun için set edilecek.
        /// <summary>
        /// The three search buttons set this to false before opening their modal, so the kartela
        /// fields keep their text when OnAppearing runs again on return.
        /// </summary>
        public bool BackPage { get; set; } //geriye dönülürse arama kinkleri temizlenecek.
        /// <summary>
        /// 0 means no warehouse is chosen; btnvariantConti_Clicked stops with an alert in that
        /// case.
        /// </summary>
        public int SelectVariantWarehouse { get; set; }  //variant sipariş deposu.
        public int SelectVarintAccountAdress { get; set; }  // Fatura adresi
        public int SelectVariantSubAccountAdress { get; set; } //Alt Fatura Adresi
        /// <summary>
        /// Set by _varintMoneyType_SelectedIndexChanged, either from the picker or when Modal_Close
        /// preselects the account's currency.
        /// </summary>
        public int SelectForexId { get; set; } //Para Birimi

        /// <summary>
        /// Copied from GetProjectControl when the customer order type is picked; when true,
        /// btnvariantConti_Clicked also requires SelectProject to be non-zero.
        /// </summary>
        public bool ProjectControl { get; set; } //Proje Var mı
        public bool SalesPersonControl { get; set; } //Satış Temsilcisi Var mı
        /// <summary>
        /// Holds the ProjectId, not a RecId, of the picked ProjectItem; it is passed to
        /// OrderVariantPage even when projects are not required.
        /// </summary>
        public int SelectProject { get; set; } //Seçilen Proje Id
        public int SelectEmployee { get; set; } //Seçilen Personel Id

        /// <summary>
        /// Backing list for the order type picker. It is rebuilt only when the picker has no items
        /// source yet.
        /// </summary>
        ObservableCollection<ReceiptType> Types = new ObservableCollection<ReceiptType>();
        /// <summary>
        /// One service instance is shared by every handler for all remote lookups.
        /// </summary>
        ManageService service = new ManageService(); //Manage Servici.
        public OrdersPage()
        {
            InitializeComponent();

        }

        protected async override void OnAppearing()
        {
            // OnAppearing also runs when the page comes back from a modal or a pushed page. This
            // check means the type list is built only on the first appearance and the current
            // selection is not reset.
            if (RecType.ItemsSource == null)
            {
                Types = new ObservableCollection<ReceiptType>();
              
                // The Type codes are what RecType_SelectedIndexChanged compares against. Only 90
                // and 136 have a branch there, so picking the other two entries leaves the frames
                // as they were.
                var Karte = new ReceiptType() { Type = 90, ReceiptName = "Kartela Siparişi" };
                var Varian = new ReceiptType() { Type = 136, ReceiptName = "Müşteri Siparişi" };
                var CatalogVariant = new ReceiptType() { Type = 137, ReceiptName = "Katalog Siparişi" };
                var FairCustomerOrder = new ReceiptType() { Type = 138, ReceiptName = "Proje(Fuar) Bazlı Müşteri Sipariş" };
                Types.Add(Karte);
                Types.Add(Varian);
                Types.Add(CatalogVariant);
                Types.Add(FairCustomerOrder);
                RecType.ItemsSource = Types;

            }
            // Clears only the kartela entries; the variant entries and the stored ids are left
            // untouched.
            if (BackPage)
            {
                kartelaDokuman.Text = "";
                _kartelaAccCode.Text = "";
                kartelaDesc.Text = "";
            }
        }

        //iş türüne göre gelen piker ile hangi sipariş türü seçildi öğreniyoruz.
        private async void RecType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item is the ReceiptType built in OnAppearing, so its Type decides which frame is
            // shown.
            ReceiptType selectType = (ReceiptType)(sender as Picker).SelectedItem;

            if (selectType.Type == 90) //Kartela Siparişi
            {
                //kartela siparişi  seçilirse kartela siparişinin gerekli bilgileirni işleyen frame görünür hale gelecek.
                frmKartela.IsVisible = true;
                frmVariant.IsVisible = false;
                // The warehouse list is fetched again each time this type is picked, replacing the
                // picker's items and therefore its selection.
                var getWarehouse = await service.GetWarehouse();
                kartelaWarehouse.ItemsSource = getWarehouse.Data;
            }
            else if (selectType.Type == 136) //Variant Siparişi
            {
                //variant siparişi seçilirse variant sipariş bilgilerini işleyen frame görünür hale gelecek.
                frmKartela.IsVisible = false;
                frmVariant.IsVisible = true;
                // These four calls run one after another; the warehouse and currency pickers are
                // filled only at the end, after the project and sales person sections are set up.
                var getWarehouse = await service.GetWarehouse(); //depo listesi
                var getForex = await service.GetForexList(); // Döviz listesi
                var projectControl = await service.GetProjectControl(); //Sipariş veri için proje var mı yok mu?
                var salesControl = await service.GetSalesControl(); //Sipariş veri için Personel Satış

                //Proje varsa proje bilgilerini görünür yapıyoruz.
                if (projectControl)
                {
                    projeName.IsVisible = true;
                    projectPic.IsVisible = true;
                    ProjectControl = true;

                    // If the project list call fails, the picker stays visible but keeps its
                    // previous items, and SelectProject stays 0 until a project is picked.
                    var getProjectList = await service.GetProjectList();
                    if (getProjectList.IsSuccess)
                    {
                        this.projectPic.ItemsSource = getProjectList.Data;
                    }
                }
                else
                {
                    ProjectControl = false;
                    projeName.IsVisible = false;
                    projectPic.IsVisible = false;
                }
                //Satış eleman varsa satışçı bilgisi görünür oluyoruz.
                if (salesControl)
                {
                    SalesPersonControl = true;
                    salesPersonName.IsVisible = true;
                    salesPersonPic.IsVisible = true;

                    var getSalesPerson = await service.GetSalesEmployeeList();

                    if (getSalesPerson.IsSuccess)
                    {
                        // Assigning ItemsSource first is needed so that setting SelectedItem below
                        // refers to an item the picker holds; that also fires
                        // salesPersonPic_SelectedIndexChanged, which stores SelectEmployee.
                        var getUser = await App.Database.GetDefaultUser();
                        this.salesPersonPic.ItemsSource = getSalesPerson.Data;

                        // The stored user's Employee value is converted to int and matched against
                        // RecId. For example, Employee "15" preselects the entry with RecId 15; if
                        // nothing matches, nothing is selected and SelectEmployee stays as it was.
                        var indexEmployee = getSalesPerson.Data.FirstOrDefault(x => x.RecId == Convert.ToInt32(getUser.Employee));
                        if (indexEmployee != null)
                        {
                            this.salesPersonPic.SelectedItem = indexEmployee;
                        }
                    }
                }
                else
                {
                    SalesPersonControl = false;
                    salesPersonName.IsVisible = false;
                    salesPersonPic.IsVisible = false;
                }
                _varintWarehouse.ItemsSource = getWarehouse.Data;
                _varintMoneyType.ItemsSource = getForex.Data;
            }
        }


        //eğer kartela siparişi seçilirse aşağıdaki cari kod seçmek için arama modalı pencersi açacak.
        private async void kartelaSearchButton_Clicked(object sender, EventArgs e)
        {
            // The current entry text is handed to the modal as its starting search value.
            var modal = new AccountSearchPage(this._kartelaAccCode.Text);
            this.ActiveSearch = "132";
            this.BackPage = false;
            // A new modal is created on every click, so Modal_Close is subscribed once per modal.
            modal.SearchValue += Modal_Close;
            await this.Navigation.PushModalAsync(modal);
        }
        //kartelada seçilen deponun Id'si kontrol ediliyor.
        private void kartelaWarehouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            var getWarehouse = (Warehouse)(sender as Picker).SelectedItem;
            // A cleared picker gives a null item, which maps to 0, the value the continue button
            // treats as "not chosen".
            this.SelectKartelaWarehouse = getWarehouse?.RecId ?? 0;
        }
        //iki component'da aynı modal olduğu için arama işlemi hangi componet ile yapıldı kontrol edilip stringe atama yapılmaktadır.
        public async void Modal_Close(object sender, string value)
        {
            // An empty result, such as a modal closed without a choice, leaves every entry and
            // ActiveSearch unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                // Each matching branch resets ActiveSearch to "", so none of the later checks can
                // match in the same call.
                if (this.ActiveSearch == "132") //kartela sipariş
                {
                    this._kartelaAccCode.Text = value;
                    this.ActiveSearch = "";
                }
                if (this.ActiveSearch == "136")
                {
                    this._variantAccCode.Text = value;
                    this.ActiveSearch = "";
                    // Loads the ship addresses for the chosen main account before its currency is
                    // looked up.
                    await _getVariantAdress(this._variantAccCode.Text,1);
                    var getAccount= await this.service.GetCurrAccControl(value);
                    if(getAccount.IsSuccess)
                    {
                        if(!string.IsNullOrEmpty(getAccount.Data.ForexId))
                        {
                         // The account's ForexId is a string. It is converted to int and looked up
                         // among the currencies already loaded in the picker, so a ForexId of "2"
                         // selects the Forex with RecId 2. Setting SelectedItem fires
                         // _varintMoneyType_SelectedIndexChanged, which fetches the rate.
                         var getMoneyType=   this._varintMoneyType.ItemsSource.Cast<Forex>().FirstOrDefault(x => x.RecId== Convert.ToInt32(getAccount.Data.ForexId));
                         if(getMoneyType!=null)
                            {
                                this._varintMoneyType.SelectedItem = getMoneyType;
                            }
                        }
                    }
                }//varaint sipariş
                // The sub-account search only fills the sub-account entry and its address picker;
                // the currency is not changed.
                if (this.ActiveSearch == "136_1")
                {
                    this._variantSubAccCode.Text = value;
                    this.ActiveSearch = "";
                    await _getVariantAdress(this._variantSubAccCode.Text, 2);
                }
            }
        }

        //kartela siparişi ilgili cari kodu modali yukarda açılıyor ondan sonra cari kod kontrol edilip sonra eğer hata yoksa kartela siparişini yapacak sayfaya gidiyor
        private async void kartelaContinueButton_Clicked(object sender, EventArgs e)
        {

            if (!string.IsNullOrEmpty(this._kartelaAccCode.Text))
            {
                // The code is checked on the server on every click, even when it came from the
                // search modal.
                var AccControl = await this.service.GetCurrAccControl(this._kartelaAccCode.Text);

                if (AccControl.IsSuccess)
                {
                    if (this.SelectKartelaWarehouse != 0)
                    {
                        // Passes this page so the next page can reach back to it, along with the
                        // warehouse id, account code, document text and description.
                        var page = new OrderKartela(this.SelectKartelaWarehouse, this._kartelaAccCode.Text, this.kartelaDokuman.Text, this, this.kartelaDesc.Text);
                        await this.Navigation.PushAsync(page);

                    }
                    else
                    {
                        await this.DisplayAlert("Eksik Bilgi", "Lütfen Bir Depo Seçiniz", "Tamam");
                    }
                }
                else
                {
                    await this.DisplayAlert("Yanlış Bilgi", "Cari Kodunu Kontrol Ediniz", "Tamam");
                }


            }
            else
            {
                await this.DisplayAlert("Eksik Bilgi", "Cari Kod Boş Olamaz", "Tamam");
            }

        }


        //variant siparişi için cari koduna arama modal penceresini açıyor.
        private async void bntVariantCurrAccSearch_Clicked(object sender, EventArgs e)
        {
            var modal = new AccountSearchPage(this._variantAccCode.Text);
            // Tells Modal_Close that the result goes to the main variant account entry.
            this.ActiveSearch = "136";
            this.BackPage = false;
            modal.SearchValue += Modal_Close;
            await this.Navigation.PushModalAsync(modal);
        }

        //varian fatura adresi seçili ise
        private void _varintShipAdress_SelectedIndexChanged(object sender, EventArgs e)
        {
            var getAdress = (AccountAdress)(sender as Picker).SelectedItem;
            // A null selection gives 0, and that 0 is passed to OrderVariantPage as the main
            // address id.
            this.SelectVarintAccountAdress = getAdress?.RecId ?? 0;
        }


        private void _varintSubCurrAcc_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        //variant alt cari kodu fatura bilgileri.
        private void _varintSubCurrAccAdress_SelectedIndexChanged(object sender, EventArgs e)
        {
            var getAdress = (AccountAdress)(sender as Picker).SelectedItem;
            // Like the main address: 0 when nothing is selected, and it is passed on as the
            // sub-account address.
            this.SelectVariantSubAccountAdress = getAdress?.RecId ?? 0;
        }

        private void _varintWarehouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            var getWarehouse = (Warehouse)(sender as Picker).SelectedItem;
            // 0 when nothing is selected, which blocks btnvariantConti_Clicked.
            this.SelectVariantWarehouse = getWarehouse?.RecId ?? 0;
        }

        private async void _varintMoneyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var getForex = (Forex)(sender as Picker).SelectedItem;
            // A cleared picker gives id 0, and the rate is still requested for it. The rate field
            // is enabled so the fetched value can be changed by hand before continuing.
            this.SelectForexId = getForex?.RecId ?? 0;
            this._txtForexRate.IsEnabled = true;
            var getForexRate = await this.service.GetForexRate(this.SelectForexId);

            // Whatever the rate call returns in Data is written to the field without checking
            // IsSuccess.
            this._txtForexRate.Value = getForexRate.Data;
        }

        //variant sipariş yapmak için siparişgen sayfasına gidiyor fakat cari kod ve depo seçimi seçili değil ise hata şeklinde döner
        private async void btnvariantConti_Clicked(object sender, EventArgs e)
        {

            if (!string.IsNullOrEmpty(this._variantAccCode.Text))
            {
                if (this.SelectVariantWarehouse != 0)
                {
                    // Without project control the order can go ahead without a project. With
                    // project control it needs SelectProject to be non-zero; otherwise the last
                    // branch shows an alert. The two branches that continue do the same steps.
                    if (!ProjectControl)
                    {
                        this._variantLoading.IsVisible = true;

                        var AccControl = await this.service.GetCurrAccControl(this._variantAccCode.Text);

                        if (AccControl.IsSuccess)
                        {
                            // The sub-account is optional: an empty or unknown sub code makes this
                            // check fail, and 0 is passed as its id.
                            var subCurrAcc = await this.service.GetCurrAccControl(this._variantSubAccCode.Text);
                            var subCurrAccId = (subCurrAcc.IsSuccess) ? subCurrAcc.Data.RecId : 0;

                            // The main account's RecId comes from the server check, not from the
                            // entry text. The rate is read from the rate field through
                            // Convert.ToDecimal, so a rate edited by hand is what gets sent.
                            var page = new OrderVariantPage(AccControl.Data.RecId, this.SelectVarintAccountAdress,
                                   subCurrAccId, this.SelectVariantSubAccountAdress, this.SelectVariantWarehouse,
                                     this._variantDesc.Text, this,this.SelectForexId,Convert.ToDecimal(this._txtForexRate.Value), this.SelectProject, this.SelectEmployee);
                            // The loading indicator is hidden before the push, so it is already
                            // hidden when this page shows again.
                            this._variantLoading.IsVisible = false;

                            await this.Navigation.PushAsync(page);

                        }
                        else
                        {
                            await this.DisplayAlert("Yanlış Bilgi", "Seçtiğiniz Cari Kart Kodu Bulunamadı", "Tamam");
                            this._variantLoading.IsVisible = false;
                        }
                    }else if(SelectProject!=0)
                    {
                        this._variantLoading.IsVisible = true;

                        var AccControl = await this.service.GetCurrAccControl(this._variantAccCode.Text);

                        if (AccControl.IsSuccess)
                        {
                            var subCurrAcc = await this.service.GetCurrAccControl(this._variantSubAccCode.Text);
                            var subCurrAccId = (subCurrAcc.IsSuccess) ? subCurrAcc.Data.RecId : 0;

                            var page = new OrderVariantPage(AccControl.Data.RecId, this.SelectVarintAccountAdress,
                                   subCurrAccId, this.SelectVariantSubAccountAdress, this.SelectVariantWarehouse,
                                     this._variantDesc.Text, this, this.SelectForexId, Convert.ToDecimal(this._txtForexRate.Value), this.SelectProject, this.SelectEmployee);
                            this._variantLoading.IsVisible = false;

                            await this.Navigation.PushAsync(page);

                        }
                        else
                        {
                            await this.DisplayAlert("Yanlış Bilgi", "Seçtiğiniz Cari Kart Kodu Bulunamadı", "Tamam");
                            this._variantLoading.IsVisible = false;
                        }
                    }
                    else
                    {
                        await this.DisplayAlert("Eksik Bilgi", "Lütfen Bir Proje Seçiniz", "Tamam");
                        this._variantLoading.IsVisible = false;
                    }
                }
                else
                {
                    await this.DisplayAlert("Eksik Bilgi", "Lütfen Bir Sevk Deposu Seçiniz", "Tamam");
                    this._variantLoading.IsVisible = false;
                }
            }
            else
            {
               await this.DisplayAlert("Eksik Bilgi", "Lütfen Bir Cari Seçiniz", "Tamam");
                this._variantLoading.IsVisible = false;
                // Puts the cursor back in the empty account entry so the user can type a code.
                this._variantAccCode.Focus();
            }
        }

        private async void bntVariantSubCurrAccSearch_Clicked(object sender, EventArgs e)
        {
            var modal = new AccountSearchPage(this._variantSubAccCode.Text);
            // Tells Modal_Close that the result goes to the sub-account entry.
            this.ActiveSearch = "136_1";
            this.BackPage = false;
            modal.SearchValue += Modal_Close;
            await this.Navigation.PushModalAsync(modal);
            // PushModalAsync completes once the modal is shown, so this loads addresses for
            // whatever sub code is already in the entry. Modal_Close loads them again for the code
            // the user picks.
            await _getVariantAdress(this._variantSubAccCode.Text, 2);
        }

        private void _variantAccCode_Completed(object sender, EventArgs e)
        {
            
        }

        private async void _variantAccCode_Unfocused(object sender, FocusEventArgs e)
        {
            // Leaving the main account entry reloads its ship addresses, just as _getVariantAdress
            // does with main set to 1. An empty entry leaves the picker as it was.
            if (!string.IsNullOrEmpty(this._variantAccCode.Text))
            {
                var AccControl = await this.service.GetCurrAccControl(this._variantAccCode.Text);

                if (AccControl.IsSuccess)
                {
                  var getAccAdress= await this.service.GetAccountAdress(AccControl.Data.RecId); //cari koda ait ship adresi 
                    if(getAccAdress.IsSuccess)
                    {
                        this._varintShipAdress.ItemsSource = getAccAdress.Data;
                    }
                    else
                    {
                        // Clearing the items source also removes any selected address.
                        this._varintShipAdress.ItemsSource = null;
                    }
                   
                }
                else
                {
                    this._varintShipAdress.ItemsSource = null;
                }
            }
        }

        //eğer modal penceresi ile sipariş ekranına dönülürse adress kısımları set edilecek.
        //cari kod ve alt carinin adresi getiriliyor.
        public async Task _getVariantAdress(string accCode, int main)
        {
            // main picks the target: 1 fills the ship address picker from the main account entry,
            // 2 fills the sub-account address picker from the sub-account entry, and any other
            // value does nothing. Both branches read the entry text directly. Each one resolves
            // the code to a RecId first and then loads that account's addresses, and it clears the
            // picker when either call fails.
            if (main == 1)
            {
                if (!string.IsNullOrEmpty(this._variantAccCode.Text))
                {
                    var AccControl = await this.service.GetCurrAccControl(this._variantAccCode.Text);

                    if (AccControl.IsSuccess)
                    {
                        var getAccAdress = await this.service.GetAccountAdress(AccControl.Data.RecId); //cari koda ait ship adresi 
                        if (getAccAdress.IsSuccess)
                        {
                            this._varintShipAdress.ItemsSource = getAccAdress.Data;
                        }
                        else
                        {
                            this._varintShipAdress.ItemsSource = null;
                        }

                    }
                    else
                    {
                        this._varintShipAdress.ItemsSource = null;
                    }
                }
            }
            if (main == 2)
            {
                if (!string.IsNullOrEmpty(this._variantSubAccCode.Text))
                {
                    var SubAccControl = await this.service.GetCurrAccControl(this._variantSubAccCode.Text);
                    if (SubAccControl.IsSuccess)
                    {
                        var getAccAdress = await this.service.GetAccountAdress(SubAccControl.Data.RecId); //cari koda ait ship adresi 
                        if (getAccAdress.IsSuccess)
                        {
                            this._varintSubCurrAccAdress.ItemsSource = getAccAdress.Data;
                        }
                        else
                        {
                            this._varintSubCurrAccAdress.ItemsSource = null;
                        }

                    }
                    else
                    {
                        this._varintSubCurrAccAdress.ItemsSource = null;
                    }
                }
            }
        }




        private async void bntOrderConti_Clicked(object sender, EventArgs e)
        {
            // Opens the wait page and passes this page to it; no order values are checked first.
            await this.Navigation.PushAsync(new OrderWaitPage(this));
        }

        private void projectPic_SelectedIndexChanged(object sender, EventArgs e)
        {
            var getProject = (ProjectItem)(sender as Picker).SelectedItem;
            // Stores ProjectId; 0 when the selection is cleared, which blocks continuing while
            // projects are required.
            this.SelectProject = getProject?.ProjectId ?? 0;
        }

        private void salesPersonPic_SelectedIndexChanged(object sender, EventArgs e)
        {
            var getEmployee = (SalesEmployee)(sender as Picker).SelectedItem;
            // Also fires when the default sales person is preselected in
            // RecType_SelectedIndexChanged.
            this.SelectEmployee = getEmployee?.RecId ?? 0;
        }

        private async void bntOrderComplate_Clicked(object sender, EventArgs e)
        {
            // Opens the completion page and passes this page to it, with no checks.
            await this.Navigation.PushAsync(new OrderPageComplate(this));
        }
    
    }
}
