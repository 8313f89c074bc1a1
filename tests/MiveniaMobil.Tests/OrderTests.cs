using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace MiveniaMobil.Tests
{
    /// <summary>Swatch-card orders, customer orders, on-hold and completed orders, order notes.</summary>
    public class OrderTests
    {
        /// <summary>
        /// Starts a new Session, points the login settings at its API port, signs in, opens order
        /// management from the drawer and picks the given record type; the caller must dispose the
        /// result.
        /// </summary>
        static Session Orders(string type)
        {
            var s = new Session();
            s.PointAtServer().SignIn();
            s.Do("tap drawerToggle", "tap Sipariş Yönetimi", $"pick RecType {type}");
            return s;
        }

        /// <summary>
        /// Returns a swatch-card order already past setup, with account 120.001 and the central
        /// warehouse, so the next screen is barcode entry.
        /// </summary>
        static Session Kartela()
        {
            var s = Orders("Kartela Siparişi");
            s.Do("type _kartelaAccCode 120.001", "pick kartelaWarehouse Merkez Depo", "tap Devam");
            return s;
        }

        static Session CustomerOrder()
        {
            var s = Orders("Müşteri Siparişi");
            // Fills each field that the customer-order setup checks in the next tests ask for,
            // then continues to the scanning screen.
            s.Do("type _variantAccCode 120.001", "pick _varintShipAdress Sevkiyat - Nilüfer/Bursa", "pick _varintWarehouse Merkez Depo",
                "pick _varintMoneyType USD", "pick projectPic Yaz 2027 Koleksiyonu", "tap Devam");
            return s;
        }

        [Fact]
        public void KartelaOrder_ChecksSetup_SavesLines_EditsDetail_PhotoAndFinish()
        {
            using var s = Orders("Kartela Siparişi");
            // The warehouse is picked before the record type is switched away and back; the
            // warehouse alert that follows shows the test expects that switch to clear the pick.
            s.Do("pick kartelaWarehouse Merkez Depo", "pick RecType Müşteri Siparişi", "pick RecType Kartela Siparişi", "type _kartelaAccCode YOK", "tap Devam");
            s.Sees("Cari Kodunu Kontrol Ediniz");
            s.Do("Tamam", "type _kartelaAccCode 120.001", "tap Devam");
            s.Sees("Lütfen Bir Depo Seçiniz");
            s.Do("Tamam", "pick kartelaWarehouse Merkez Depo", "tap Devam", "type txtBarcode KMS-100", "enter txtBarcode");
            s.Sees("Kumaş Özelliği :%100 Pamuk", "Pus :40");
            // A non-numeric quantity must raise exactly one alert, and no loading indicator may
            // remain once it is answered.
            s.Do("type Qty 3x", "tap Kaydet");
            s.SeesOnce("Lütfen Miktar Giriniz");
            Assert.DoesNotContain("(yükleniyor…)", s.Screen);
            s.Do("type Qty 3", "tap Kaydet", "tap İşlem Detayı", "back", "type txtBarcode 8690000000202", "enter txtBarcode", "type Qty 2", "tap Kaydet");
            // Reads HeaderId from the topmost page on the UI thread; the cast throws if that page
            // is not the swatch-card order page.
            var headerId = s.Phone.OnUi(() => ((Mivenia.Mobil.OrderKartela)Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack[^1]).HeaderId);
            using (var http = new HttpClient())
            {
                var pdf = UglyToad.PdfPig.PdfDocument.Open(http.GetByteArrayAsync($"http://127.0.0.1:{s.Port}/pdf/{headerId}.pdf").GetAwaiter().GetResult());
                // Joins the letters of page one and drops spaces, so the numbered codes match
                // whatever spacing the PDF layout used.
                var lines = string.Concat(pdf.GetPage(1).Letters.Select(l => l.Value)).Replace(" ", "");
                Assert.Contains("1.KMS-100", lines);
                // The second scan, done by barcode rather than by code, is expected to appear as
                // KMS-200.
                Assert.Contains("2.KMS-200", lines);
            }
            s.Do("tap İşlem Detayı");
            s.Sees("KMS-100", "KMS-200");
            // A command prefixed with an item code acts on that row's controls; a quantity of zero
            // is refused and five is accepted.
            s.Do("type KMS-100/SfNumericTextBox 0", "tap KMS-100/btnLineUpdate");
            s.Sees("Miktar 0 Olamaz");
            s.Do("Tamam", "type KMS-100/SfNumericTextBox 5", "tap KMS-100/btnLineUpdate");
            s.Sees("Güncelleme Başarılı");
            s.Do("swipe KMS-200 Sil");
            Assert.DoesNotContain("KMS-200", s.Screen);
            var photo = Path.Combine(Path.GetTempPath(), "mivenia-photo.jpg");
            // Writes a tiny file for the photo command; the second upload names a path that does
            // not exist and must end in a single error alert.
            File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            s.Do("back", $"photo {photo}", "tap Fotograf Yükle");
            s.Sees("Güncelleme Başarılı");
            s.Do($"photo {photo}.yok", "tap Fotograf Yükle");
            s.SeesOnce("UYARI: Hata");
            Assert.DoesNotContain("(yükleniyor…)", s.Screen);
            s.Do("tap İşlemi Sonlandır");
            s.Sees("Fişiniz :90-000001 No ile Kaydedilmiştir");
        }

        [Fact]
        public void KartelaOrder_BackWithLines_DeletesIt()
        {
            using var s = Kartela();
            // Going back with a saved line asks for confirmation, and confirming must report that
            // the slip was deleted.
            s.Do("type txtBarcode KMS-100", "enter txtBarcode", "type Qty 3", "tap Kaydet", "back");
            s.Sees("Fişi Sonlandırmadan Çıkarsanız Yapılan İşlemler Silenecektir");
            s.Do("Evet");
            s.Sees("Fiş Başarıyla Silindi");
        }

        [Fact]
        public void OrderNotes_EmptyRefused_SavedNotesListedOnBothOrderKinds()
        {
            using var s = Kartela();
            // Saving a note with nothing typed is refused.
            s.Do("type txtBarcode KMS-100", "enter txtBarcode", "type Qty 1", "tap Kaydet", "tap Not", "tap Kaydet");
            s.Sees("Lütfen Bir Not Giriniz");
            s.Do("Tamam", "type txtNote Renk kartı ayrıca gönderilecek", "tap Kaydet", "tap Not");
            s.Sees("Renk kartı ayrıca gönderilecek");
            // Finishing the swatch-card order returns to setup, where the same session switches to
            // a customer order to check that notes are listed there too.
            s.Do("back", "tap İşlemi Sonlandır", "Tamam", "pick RecType Müşteri Siparişi", "type _variantAccCode 120.002", "pick _varintWarehouse Merkez Depo",
                "pick projectPic Yaz 2027 Koleksiyonu", "tap Devam", "type txtBarcode AKS-010", "enter txtBarcode", "tap btnKaydet",
                "tap Sipariş Not", "type txtNote Acil sevk", "tap Kaydet", "tap Sipariş Not");
            s.Sees("Acil sevk");
        }

        [Fact]
        public void CustomerOrder_ChecksSetup_ScansInThreeModes_RefusesStock_AndFinishesWithPdf()
        {
            using var s = Orders("Müşteri Siparişi");
            // The setup checks come in order: account first, then shipping warehouse, then
            // project.
            s.Do("tap Devam");
            s.Sees("Lütfen Bir Cari Seçiniz");
            s.Do("Tamam", "type _variantAccCode 120.001", "tap Devam");
            s.Sees("Lütfen Bir Sevk Deposu Seçiniz");
            s.Do("Tamam", "pick _varintWarehouse Merkez Depo", "tap Devam");
            s.Sees("Lütfen Bir Proje Seçiniz");
            s.Do("Tamam", "pick _varintMoneyType USD");
            s.Sees("[_txtForexRate: 34,5]");
            s.Do("pick projectPic Yaz 2027 Koleksiyonu", "tap Devam", "type txtBarcode TSH-001", "enter txtBarcode");
            s.Sees("1 | BYZ | 1 | 2 | 1");
            // Sets one grid cell to 5 and saves the variant grid, giving 11 pieces for 1540 TL, an
            // average of 1540 / 11 = 140 TL a piece.
            s.Do("cell dataGrid 1 2 5", "tap btnVariantSave");
            s.Sees("Toplam Miktar:11", "Toplam Tutar:1540 TL");
            // Saving the variant grid with nothing changed must not raise the total to 12; only
            // the plain save of quantity 3 that follows does.
            s.Do("type txtBarcode 869000040351", "enter txtBarcode", "tap btnVariant", "tap btnVariantSave");
            Assert.DoesNotContain("Toplam Miktar:12", s.Screen);
            s.Do("type Qty 3", "tap btnKaydet");
            s.Sees("Toplam Miktar:12");
            // Toggling the drawer switch changes the scan mode before the accessory line, after
            // which the totals must reach 36 pieces and 1728 TL.
            s.Do("type txtBarcode TSH-001", "enter txtBarcode", "toggle navigasyonDrawer", "type txtBarcode AKS-010", "enter txtBarcode", "type Qty 2", "tap btnKaydet");
            s.Sees("Toplam Miktar:36", "Toplam Tutar:1728 TL");
            s.Do("type txtBarcode TSH-002", "enter txtBarcode", "type Qty 10", "tap btnKaydet");
            // A quantity above the item's stock is refused, and no loading indicator may remain
            // once the alert is answered.
            s.Sees("Miktar Stok Miktarından Fazla Olamaz");
            s.Do("Tamam");
            Assert.DoesNotContain("(yükleniyor…)", s.Screen);
            // The scan made between the two deleteItem taps removes the accessory line; the second
            // tap turns the mode off before the detail opens.
            s.Do("tap deleteItem", "type txtBarcode AKS-010", "enter txtBarcode", "tap deleteItem", "tap İşlem Detayı");
            // The general total is the subtotal plus a tenth: 1.680,0 × 1.1 = 1.848,0.
            s.Sees("Ara Toplam  |  1.680,0", "Genel Toplam  |  1.848,0");
            s.Do("type #2/SfNumericTextBox 7", "tap #2/btnLineUpdate");
            s.Sees("Güncelleme Başarılı");
            // The row addressed as #2 is set to 7 and the row addressed as #7 is swiped away, and
            // the totals shown afterwards must be 13 pieces and 1.820,0.
            s.Do("swipe #7 Sil", "back");
            s.Sees("Toplam Miktar : 13", "Toplam Tutar :1.820,0");
            s.Do("tap İşlemi Sonlandır");
            s.Sees("Sipariş Başarıyla Sonlandırıldı :136-000003");
            s.Do("Evet");
            // Takes the share link that follows the share label, up to the next whitespace; with
            // no match the value is empty and the download below fails.
            var link = Regex.Match(s.Screen, @"Paylaş: Siparişi Paylaş (\S+)").Groups[1].Value;
            using var http = new HttpClient();
            var pdf = http.GetByteArrayAsync(link).GetAwaiter().GetResult();
            // Only the first four bytes are checked, against the PDF header.
            Assert.StartsWith("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
        }

        [Fact]
        public void CustomerOrder_Held_IsListedAndReopens_WithItsAddress_AndBackDeletes()
        {
            using var s = CustomerOrder();
            // An unknown camera scan gives exactly one error alert.
            s.Do("tap barcodeRead", "scan YOK-1");
            s.SeesOnce("UYARI: Hata");
            s.Do("tap barcodeRead", "scan AKS-010", "type Qty 2", "tap btnKaydet", "tap İşlem Beklemeye Al", "tap Sipariş Devam");
            s.Sees("136-000003");
            using var http = new HttpClient();
            Assert.Contains("\"CurrAccAdress\":202", http.GetStringAsync($"http://127.0.0.1:{s.Port}/api/Order/Wait/List?userId=1").GetAwaiter().GetResult());
            s.Do("swipe 136-000003 Fişi Aç");
            // Reopening the held order must bring back its saved lines and totals.
            s.Sees("Toplam Miktar : 24", "Toplam Tutar :48");
            // Backing out of the reopened order and confirming deletes it, so it must vanish from
            // the held-orders list.
            s.Do("back", "Evet");
            s.Sees("Fiş Başarıyla Silindi");
            s.Do("Tamam");
            s.Sees("══ Bekleyen Siparişler ══");
            Assert.DoesNotContain("136-000003", s.Screen);
        }

        [Fact]
        public void CompletedOrders_Listed_SearchedByCustomer_SharedAndReopened()
        {
            using var s = Orders("Müşteri Siparişi");
            s.Do("tap Tamamlanan Siparişler");
            // Both seeded completed orders are listed; searching for the customer text keeps only
            // the second.
            s.Sees("136-000001", "136-000002");
            s.Do("type search deniz", "enter search");
            s.Sees("136-000002");
            Assert.DoesNotContain("136-000001", s.Screen);
            s.Do("swipe 136-000002 Pdf");
            // Swiping Pdf must show the server path of that order's document.
            s.Sees("/pdf/702.pdf");
            s.Do("swipe 136-000002 Fişi Aç");
            s.Sees("Toplam Miktar : 24");
        }
    }
}
