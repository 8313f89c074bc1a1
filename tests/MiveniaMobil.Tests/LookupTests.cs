/*
 * Tests of product look-up, new accounts, the sales-person report, the report menu and the sample
 * and order task lists. Each signs in through a fresh Session, opens the page from a shortcut or
 * the drawer, and checks texts that come from the server's data.
 */
using Xunit;

namespace MiveniaMobil.Tests
{
    /// <summary>Product look-up, new accounts, the sales-person report, the report menu and the task lists.</summary>
    public class LookupTests
    {
        [Fact]
        public void ProductLookUp_ByBarcodeAndByCode_UnknownRefused()
        {
            using var s = new Session();
            s.PointAtServer().SignIn().OpenShortcut("Ürün Sorgula");
            // Enter on txtBarcode runs the look-up; the same field takes a barcode here and an
            // item code next.
            s.Do("type txtBarcode 8690000000101", "enter txtBarcode");
            Assert.Contains("Ürün Kodu:KMS-100", s.Screen);
            Assert.Contains("Toptan Fiyatı:85", s.Screen);
            Assert.Contains("Stok Miktarı:500", s.Screen);
            s.Do("type txtBarcode AKS-010", "enter txtBarcode");
            Assert.Contains("Paket İçi Miktarı:12", s.Screen);
            Assert.Contains("PSF Fiyatı:3", s.Screen);
            s.Do("type txtBarcode YOK-1", "enter txtBarcode");
            Assert.Contains("UYARI: Sonuç Bulunamadı", s.Screen);
        }

        [Fact]
        public void NewAccount_ChecksRequiredFields_SavesAndIsFoundBySearch()
        {
            using var s = new Session();
            s.PointAtServer().SignIn().OpenShortcut("Yeni Cari");
            s.Do("tap Kaydet");
            Assert.Contains("Lütfen Cari Adını Giriniz", s.Screen);
            s.Do("Tamam", "type txtAccountNamet Yıldız Konfeksiyon", "tap Kaydet");
            Assert.Contains("Lütfen Bir Şirket Tipi Seçiniz", s.Screen);
            // The company type is switched back and forth, with a tax office picked while Şirket
            // is chosen, so saving as Şahıs must then ask for the TC identity number.
            s.Do("Tamam", "pick picCompanyType Şirket", "pick picCompanyType Şahıs", "pick picCompanyType Şirket", "pick picTaxOffice Kadıköy VD",
                "pick picCompanyType Şahıs", "tap Kaydet");
            Assert.Contains("Lütfen TC Kimlik No Giriniz", s.Screen);
            // The district is picked again after the city is changed to İzmir and back to
            // İstanbul.
            s.Do("Tamam", "type txtIdentityNo 12345678901", "pick picCity İstanbul", "pick picDistrinct Kadıköy", "pick picCity İzmir",
                "pick picCity İstanbul", "pick picDistrinct Kadıköy", "type txtAdress1t Moda Cad. 5", "tap Kaydet");
            // The new account code is read from the success message; an empty match means the
            // message did not appear.
            var code = System.Text.RegularExpressions.Regex.Match(s.Screen, @"Cari Hesap Numarası:(\S+)").Groups[1].Value;
            Assert.NotEmpty(code);
            s.Do("Tamam", "tap Kısayol Ekle", "pick picMenuList Depo Çıkış İşlemleri", "pick picMenuOrder 1", "tap Kaydet", "tap Depo Çıkış İşlemleri",
                "pick RecType 0", "tap search.png", "type AccSearch YILDIZ", "enter AccSearch");
            // The search text is upper case while the name was typed in mixed case; the result
            // shows the new code and the district and city as Kadıköy/İstanbul.
            Assert.Contains(code, s.Screen);
            Assert.Contains("Kadıköy/İstanbul", s.Screen);
        }

        [Fact]
        public void SalesReport_TotalsForDatesAndProject_DetailListsOrders()
        {
            using var s = new Session();
            s.PointAtServer().SignIn().OpenShortcut("Satış Temsilci Raporu");
            s.Do("date picStartDate 2026-11-01", "date picEndDate 2026-12-31", "pick picForex TL", "tap Çalıştır");
            Assert.Contains("2048,00", s.Screen);
            Assert.Contains("2257,60", s.Screen);
            s.Do("swipe #1 Detay");
            // Order numbers follow the pattern NextNumber in the store builds: kind 136 with
            // counter 1 gives 136-000001.
            Assert.Contains("136-000001", s.Screen);
            Assert.Contains("136-000002", s.Screen);
            s.Do("back", "tap Çalıştır");
            Assert.Contains("2257,60", s.Screen);
            s.Do("toggle filterDrawer", "pick picProject Yaz 2027 Koleksiyonu", "pick picForex TL", "tap Çalıştır");
            Assert.Contains("Proje Adı: Yaz 2027 Koleksiyonu", s.Screen);
            Assert.Contains("2200,00", s.Screen);
            // With the project filter the total narrows to 2200,00 and the unfiltered 2257,60 no
            // longer appears.
            Assert.DoesNotContain("2257,60", s.Screen);
        }

        [Fact]
        public void SampleTasks_StartOnce_Finish_FinishUnstarted_AndList()
        {
            using var s = new Session();
            s.PointAtServer().SignIn().OpenShortcut("Numune Gp Görevleri");
            s.Do("swipe NMN-001 Başla");
            Assert.Contains("Görev Başarıyla Başlatıldı", s.Screen);
            s.Do("Tamam", "swipe NMN-001 Başla");
            Assert.Contains("Bu Görev Zaten Başlatılmış", s.Screen);
            s.Do("Tamam", "swipe NMN-001 Sonlandır");
            Assert.Contains("Görev Başarıyla Tamamlandı", s.Screen);
            s.Do("Tamam", "swipe NMN-002 Sonlandır");
            Assert.Contains("Bu Görev Başlatılmamıştır", s.Screen);
            // Finishing an unstarted task warns first; Devam goes on and finishes it, so NMN-002
            // leaves the open list and later shows among finished tasks.
            s.Do("Devam", "Tamam");
            Assert.DoesNotContain("NMN-002", s.Screen);
            s.Do("type SearchSample NMN-003", "enter SearchSample");
            Assert.Contains("NMN-003", s.Screen);
            s.Do("tap Bitmiş Görevler");
            Assert.Contains("NMN-001", s.Screen);
            Assert.Contains("NMN-002", s.Screen);
            s.Do("back", "back");
            // Two of the three open sample tasks were finished, so the home badge drops from (3)
            // to (1).
            Assert.Contains("<Numune Gp Görevleri> (1)", s.Screen);
        }

        [Fact]
        public void OrderTasks_AfterFinishStillListOrderTasks()
        {
            using var s = new Session();
            s.PointAtServer().SignIn().OpenShortcut("Order Gp Görevleri");
            s.Do("swipe MDL-100 Başla", "Tamam", "swipe MDL-100 Sonlandır");
            Assert.Contains("Görev Başarıyla Tamamlandı", s.Screen);
            s.Do("Tamam");
            Assert.Contains("MDL-101", s.Screen);
            // After finishing, the reloaded list still holds order tasks such as MDL-101 and no
            // NMN- sample tasks.
            Assert.DoesNotContain("NMN-", s.Screen);
            // The finished list can be searched by order number: ORD-5001 finds MDL-100.
            s.Do("tap Bitmiş Görevler", "type SearchSample ORD-5001", "enter SearchSample");
            Assert.Contains("MDL-100", s.Screen);
        }

        [Fact]
        public void ReportMenu_OpensTheStockReport()
        {
            using var s = new Session();
            s.PointAtServer().SignIn();
            // The report menu is opened, left with back and opened again before its first entry is
            // chosen, whose page header is checked.
            s.Do("tap drawerToggle", "tap Rapor İşlemleri", "back", "tap Rapor İşlemleri", "tap #1");
            Assert.Contains("══ RrpStockPage ══", s.Screen);
        }
    }
}
