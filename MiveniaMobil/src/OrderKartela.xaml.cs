/*
 * Page that builds one order entry line by line through ManageService. An item code typed into
 * txtBarcode, or passed back from the OrderKartelaBarcode scanner page, goes to ProductInfo, which
 * fetches the item, shows its fields and prepares PostInfo; btnKaydet then adds that line with the
 * entered quantity. The first successful add returns an id stored in HeaderId, which every later
 * line reuses and which unlocks the detail, note, photo and finish actions. Finishing calls
 * UpdateOrderKartelaComplate, while backing out with saved lines offers to delete the whole header
 * with DeleteOrderKartela; both paths set ordersPage.BackPage before popping.
 */
using Mivenia.Mobil.Model;
using Mivenia.Mobil.Model.PostModel;
using Mivenia.Mobil.Service;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mivenia.Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderKartela : ContentPage
    {
        /// <summary>
        /// Set to true on each path that pops this page, after finishing or on back navigation, and
        /// not when a modal page is pushed.
        /// </summary>
        public OrdersPage ordersPage { get; set; }
        /// <summary>
        /// Replaced by a new instance on each successful ProductInfo; btnKaydet only fills in Qty
        /// and LineDesc before posting it, so every other line value comes from the last lookup.
        /// </summary>
        public AddKartelaOrder PostInfo { get; set; }
        /// <summary>
        /// The new modifier hides Page.IsBusy, so assigning it here does not change the page's own
        /// busy state; progress is shown through loginLoadings instead.
        /// </summary>
        public new bool IsBusy { get; set; }
        public int WarehouseId { get; set; }
        public string CurrAccCode { get; set; }
        public string DocumentNo { get; set; }
        public string Desc { get; set; }
        /// <summary>
        /// Zero until the first line is saved, then the id returned by AddLineOrderKartela;
        /// ProductInfo copies it into PostInfo so each later line carries it.
        /// </summary>
        public int HeaderId { get; set; }
        /// <summary>
        /// Set to 1 in OnAppearing while no line is saved yet; OnAppearing also runs on return from
        /// the modal detail, note and scanner pages, where the numbering goes on.
        /// </summary>
        public int ItemOrderNo { get; set; }
        public ManageService service { get; set; } = new ManageService();

        /// <summary>
        /// The warehouse, account code, document number and description are kept for ProductInfo,
        /// which copies them into every line it prepares.
        /// </summary>
        public OrderKartela(int warehouseId, string currAccCode, string documentNo, OrdersPage ordersPage, string desc)
        {
            this.WarehouseId = warehouseId;
            this.CurrAccCode = currAccCode;
            this.DocumentNo = documentNo;
            this.Desc = desc;
            InitializeComponent();
            this.ordersPage = ordersPage;
        }

        protected override void OnAppearing()
        {
            // Resetting IsBusy here does not touch loginLoadings, which each handler starts and
            // stops itself.
            IsBusy = false;
            if (HeaderId == 0) ItemOrderNo = 1;
        }

        private async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Before the first saved line there is no header to show, so an alert is displayed
            // instead of the detail page.
            if (HeaderId != 0)
            {
                var detailPage = new OrderKartelaDetail(HeaderId);
                await this.Navigation.PushModalAsync(detailPage);
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Detay Kayıdı Bulunamadı", "Tamam");
            }
        }

        private async void btnFinish_Clicked(object sender, EventArgs e)
        {
            if (HeaderId != 0)
            {
                // On success result.Data is put into the message text; on failure the page stays
                // open with its header, so the user can press finish again.
                var result = await service.UpdateOrderKartelaComplate(HeaderId);
                if (result.IsSuccess)
                {
                    await DisplayAlert("İşlem Başarılı", "Fişiniz :" + result.Data + " No ile Kaydedilmiştir", "Tamam");
                    ordersPage.BackPage = true;
                    await this.Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                }
            }
            else
            {
                await DisplayAlert("Hata", "Fiş Oluştrulmadan İşlemi Sonlandırmazsınız.", "Tamam");
            }
        }

        private async void barcodeRead_Clicked(object sender, EventArgs e)
        {
            // Passes this page to the scanner so the scanned text is handed to ProductInfo here
            // before the modal closes.
            var barcodePage = new OrderKartelaBarcode(this);
            await this.Navigation.PushModalAsync(barcodePage);
        }

        private void txtBarcode_Focused(object sender, FocusEventArgs e)
        {
            // Queued on the main thread so the selection is applied after the focus change has
            // been handled; selecting all the text lets the next typed or scanned code replace the
            // old one, and an empty box gets a selection length of 0.
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                txtBarcode.CursorPosition = 0;
                txtBarcode.SelectionLength = !String.IsNullOrEmpty(txtBarcode.Text) ? txtBarcode.Text.Length : 0;
            });
        }

        private async void txtBarcode_Completed(object sender, EventArgs e)
        {
            // Pressing enter on an empty box only shows an alert and makes no service call.
            if (!String.IsNullOrEmpty(txtBarcode.Text))
            {
                await ProductInfo(txtBarcode.Text);
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Lütfen Kod veya Barkod Giriniz", "Tamam");
            }
        }

        public async Task ProductInfo(string barcode)
        {
            // Example: FPus "12" becomes 12m in PostInfo and "Pus :12" on screen, while a null or
            // empty FPus becomes decimal.Zero in PostInfo and the label shows only its prefix.
            loginLoadings.IsRunning = true;
            var result = await service.GetOrderKartela(barcode);
            if (result.IsSuccess)
            {
                PostInfo = new AddKartelaOrder();
                // Convert.ToDecimal parses with the current culture's number format, so the
                // decimal separator in the backend text is read by the device culture's rules.
                PostInfo.FPus = !String.IsNullOrEmpty(result.Data.FPus) ? Convert.ToDecimal(result.Data.FPus) : decimal.Zero;
                PostInfo.DocumnentNo = DocumentNo;
                PostInfo.AccCode = CurrAccCode;
                PostInfo.CompanyId = 1;
                PostInfo.FComposition = !String.IsNullOrEmpty(result.Data.FComposition) ? result.Data.FComposition : "";
                PostInfo.FFine = !String.IsNullOrEmpty(result.Data.FFine) ? Convert.ToDecimal(result.Data.FFine) : decimal.Zero;
                PostInfo.WarehouseCode = WarehouseId;
                PostInfo.HeaderId = HeaderId;
                PostInfo.FRawWeight = !String.IsNullOrEmpty(result.Data.FRawWeight) ? Convert.ToDecimal(result.Data.FRawWeight) : decimal.Zero;
                PostInfo.FRawWidth = !String.IsNullOrEmpty(result.Data.FRawWidth) ? Convert.ToDecimal(result.Data.FRawWidth) : decimal.Zero;
                PostInfo.FWeight = !String.IsNullOrEmpty(result.Data.FWeight) ? Convert.ToDecimal(result.Data.FWeight) : decimal.Zero;
                PostInfo.FWidth = !String.IsNullOrEmpty(result.Data.FWidth) ? Convert.ToDecimal(result.Data.FWidth) : decimal.Zero;
                PostInfo.SpecialCode = result.Data.SpecialCode;
                // Zero here is only a placeholder; btnKaydet sets the real quantity from the Qty
                // box, which is prefilled with "1" and focused below.
                PostInfo.Qty = decimal.Zero;
                PostInfo.ItemOrderNo = ItemOrderNo;
                PostInfo.InventoryId = result.Data.RecId;
                PostInfo.Desc = Desc;
                InventoryCode.Text = "Stok Kodu :" + result.Data.InventoryCode;
                InventroyName.Text = "Açıklama :" + result.Data.InventoryName;
                Kumas.Text = "Kumaş Özelliği :" + result.Data.FComposition;
                HamEn.Text = "Ham En :" + result.Data.FRawWidth;
                HamGr.Text = "Ham Gr:" + result.Data.FRawWeight;
                KumasEn.Text = "Kumaş En :" + result.Data.FWidth;
                KumasGr.Text = "Kumaş Gr :" + result.Data.FWeight;
                Pus.Text = "Pus :" + result.Data.FPus;
                Fayn.Text = "Fyan :" + result.Data.FFine;
                Specils.Text = "Özel Alan :" + result.Data.SpecialCode;
                frmBorder.IsVisible = true;
                txtAciklama.IsVisible = true;
                txtAciklama.Text = "";
                Qty.Text = "1";
                Qty.Focus();
                btnKaydet.IsEnabled = true;
                if (!String.IsNullOrEmpty(result.Data.Image))
                {
                    // The bytes are decoded once, and the factory returns a new stream over them
                    // each time the image loads its source.
                    byte[] imageBytes = Convert.FromBase64String(result.Data.Image);
                    ImageSource imageSource = ImageSource.FromStream(() => new MemoryStream(imageBytes));
                    Picture.Source = imageSource;
                }
                else
                {
                    Picture.Source = "noimage.png";
                }
            }
            else
            {
                // On failure PostInfo, the labels and btnKaydet keep whatever the previous lookup
                // left.
                await DisplayAlert("Başarısız", "İşlem Başarısız", "Tamam");
            }
            loginLoadings.IsRunning = false;
        }

        private async void btnKaydet_Clicked(object sender, EventArgs e)
        {
            loginLoadings.IsRunning = true;
            // Parsed with the current culture, like the values in ProductInfo.
            if (decimal.TryParse(Qty.Text, out decimal qty))
            {
                // Empty or non-numeric text is refused below; a quantity of "0" passes this check.
                PostInfo.Qty = qty;
                PostInfo.LineDesc = txtAciklama.Text;
                var result = await service.AddLineOrderKartela(PostInfo);
                if (result.IsSuccess)
                {
                    // Each successful save returns the header id; the first one turns HeaderId
                    // from 0 into that id, which enables the actions guarded by HeaderId and is
                    // sent with every later line.
                    HeaderId = result.Data;
                    ItemOrderNo++;
                    // Clears the item display and disables btnKaydet so a further save needs a new
                    // lookup, with focus back on the barcode box for the next code.
                    txtBarcode.Text = "";
                    txtBarcode.Focus();
                    InventoryCode.Text = "";
                    InventroyName.Text = "";
                    Kumas.Text = "";
                    HamEn.Text = "";
                    HamGr.Text = "";
                    KumasEn.Text = "";
                    KumasGr.Text = "";
                    Pus.Text = "";
                    Fayn.Text = "";
                    Specils.Text = "";
                    Picture.Source = null;
                    frmBorder.IsVisible = false;
                    btnKaydet.IsEnabled = false;
                    txtAciklama.IsVisible = false;
                    txtAciklama.Text = "";
                }
                else
                {
                    await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                    // After a failed save the item stays on screen with PostInfo intact, so
                    // pressing save again posts the same line.
                    txtBarcode.Focus();
                }
            }
            else
            {
                await DisplayAlert("Hatalı Bilgi", "Lütfen Miktar Giriniz", "Tamam");
                Qty.Focus();
            }
            loginLoadings.IsRunning = false;
        }

        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Leaving with saved lines asks the user first; confirming deletes the whole order
                // on the backend and then pops the page, even if the delete failed, whose error is
                // shown first.
                if (HeaderId > 0)
                {
                    var answer = await DisplayAlert("Durum!", "Fişi Sonlandırmadan Çıkarsanız Yapılan İşlemler Silenecektir", "Evet", "Hayır");
                    if (answer)
                    {
                        var result = await service.DeleteOrderKartela(HeaderId);
                        if (result.IsSuccess)
                        {
                            await DisplayAlert("Başarılı", "Fiş Başarıyla Silindi", "Tamam");
                        }
                        else
                        {
                            await DisplayAlert("Hata", result.ErrorMessage, "Tamam");
                        }
                        ordersPage.BackPage = true;
                        // The base result is ignored; the page is removed by the PopAsync call
                        // that follows.
                        base.OnBackButtonPressed();
                        await this.Navigation.PopAsync();
                    }
                }
                else
                {
                    ordersPage.BackPage = true;
                    await this.Navigation.PopAsync();
                }
            });
            // Returning true stops the default back navigation at once; the dialog and the pop run
            // later in the queued block, and answering No leaves the page open.
            return true;
        }

        private void Qty_Focused(object sender, FocusEventArgs e)
        {
            // Same whole-text selection as txtBarcode_Focused, so a typed quantity replaces the
            // prefilled value.
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                Qty.CursorPosition = 0;
                Qty.SelectionLength = Qty.Text.Length;
            });
        }

        private async void btnPhotoUpdate_Clicked(object sender, EventArgs e)
        {
            try
            {
                loginLoadings.IsRunning = true;
                // A photo needs an existing header; it is sent with HeaderId and the default
                // user's DefultID.
                if (HeaderId != 0)
                {
                    var photo = await Xamarin.Essentials.MediaPicker.CapturePhotoAsync();
                    // A cancelled capture yields null, and nothing is posted.
                    if (photo != null)
                    {
                        using Stream stream = await photo.OpenReadAsync();
                        // The whole picked image is read into memory, however many reads the
                        // stream needs.
                        var memory = new MemoryStream();
                        await stream.CopyToAsync(memory);
                        byte[] byteArray = memory.ToArray();
                        var user = await App.Database.GetDefaultUser();
                        var attachment = new OrderAttachment();
                        attachment.UserId = user.DefultID;
                        attachment.HeaderId = HeaderId;
                        attachment.Photo = byteArray;
                        var result = await service.OrderPhotoInsert(attachment);
                        if (result.IsSuccess)
                        {
                            // The second argument is the toast's duration in milliseconds.
                            await this.DisplayToastAsync("Güncelleme Başarılı", 3000);
                        }
                        else
                        {
                            await DisplayAlert("Hata", "Fotograf Yükleme Sırasında Hata Meydana Geldi", "Tamam");
                        }
                    }
                }
                else
                {
                    await DisplayAlert("Eksik Bilgi", "Ürün Okutmadan Resim Yükleyemezsiniz", "Tamam");
                }
                // Stopped here on a normal exit and again in the catch, because an exception skips
                // this line.
                loginLoadings.IsRunning = false;
            }
            catch (Exception ex)
            {
                // Errors from the camera, the stream read, the database lookup or the service call
                // all end here and are shown as an alert.
                loginLoadings.IsRunning = false;
                await DisplayAlert("Hata", ex.Message, "Tamam");
            }
        }

        private async void bntNote_Clicked(object sender, EventArgs e)
        {
            // Notes, like photos and details, need a saved header.
            if (HeaderId != 0)
            {
                await this.Navigation.PushModalAsync(new OrderKartelaNote(HeaderId));
            }
            else
            {
                await DisplayAlert("Eksik Bilgi", "Ürün Okutmadan Not Girimezsiniz", "Tamam");
            }
        }
    }
}
