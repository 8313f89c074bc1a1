using Xunit;

namespace MiveniaMobil.Tests
{
    /// <summary>Warehouse slips by lot and by serial, shelf moves, transfers and serial counts.</summary>
    public class WarehouseTests
    {
        /// <summary>
        /// Opens the lot-based issue slip menu with the given record type picked, on a fresh
        /// signed-in Session that the caller must dispose.
        /// </summary>
        static Session LotSlip(string type)
        {
            var s = new Session();
            s.PointAtServer().SignIn();
            s.Do("tap drawerToggle", "tap Depo Yönetimi", "tap Depo Çıkış İşlemleri", $"pick RecType {type}");
            return s;
        }

        [Fact]
        public void Slip140ByLot_ChecksSetup_SavesLines_EditsDetail_AndFinishes()
        {
            using var s = LotSlip("140 - Üretime Çıkış Fişi");
            // Searching for the account and swiping Seç on the result fills the account field with
            // its code.
            s.Do("tap search.png", "type AccSearch atlas", "enter AccSearch", "swipe ATLAS TEKSTİL Seç");
            s.Sees("[_140AccCode: 120.001]");
            // The warehouse is picked before the record type is switched away and back; the
            // warehouse alert that follows shows the test expects the switch to clear that pick.
            s.Do("pick _140Warehouse Merkez Depo", "pick RecType 134 - Fason Çıkış İrsaliyesi", "pick RecType 140 - Üretime Çıkış Fişi", "tap Devam");
            s.Sees("Lütfen Bir Malzeme Türü Seçiniz");
            s.Do("Tamam", "pick _140AccesCode Kumaş", "tap Devam");
            s.Sees("Lütfen Bir Depo Seçiniz");
            // With type and warehouse set, an unknown account code is the last setup check to
            // fail.
            s.Do("Tamam", "pick _140Warehouse Merkez Depo", "type _140AccCode 999", "tap Devam");
            s.Sees("Cari Hesap Kodunu Kontrol Ediniz");
            s.Do("Tamam", "type _140AccCode 120.001", "tap Devam", "type txtBarcode IMRI401", "enter txtBarcode");
            // Scanning lot IMRI401 shows its fabric, its lot number and 250,00 kilos available.
            s.Sees("Pamuk Poplin Kumaş", "P-2401", "[txtKilo: 250,00]");
            // Asking for more kilos than the 250,00 available is refused.
            s.Do("type txtKilo 300", "tap Kaydet");
            s.Sees("Miktar Yetersiz");
            // A piece count of 1,5 next to 20 kilos must be refused with a single alert.
            s.Do("Tamam", "type txtKilo 20", "type txtMiktar 1,5", "tap Kaydet");
            s.SeesOnce("Lütfen Girilen Miktarı Kontrol Ediniz");
            s.Do("type txtBarcode IMRI401", "enter txtBarcode", "type txtKilo 20,5", "type txtMiktar 1", "tap Kaydet",
                "type txtBarcode IMRI402", "enter txtBarcode", "type txtKilo 10", "type txtMiktar 1", "tap Kaydet", "tap İşlem Detayı");
            s.Sees("Kod:KMS-100", "Kod:KMS-200", "[20,5]");
            // Row commands prefixed with an item code act on that row: KMS-100 is lowered from
            // 20,5 to 15 and KMS-200 is deleted, and a search afterwards must neither show a
            // delete error nor list KMS-200.
            s.Do("type KMS-100/txtKioQty 15", "tap KMS-100/btnUpdate", "swipe KMS-200 Sil", "type SeachItem KMS", "enter SeachItem");
            Assert.DoesNotContain("Silme İşleminde Hata", s.Screen);
            Assert.DoesNotContain("KMS-200", s.Screen);
            // Rescanning shows what is left: 250,00 − 15 = 235,00 for IMRI401 after its line was
            // lowered to 15.
            s.Do("tap X", "type txtBarcode IMRI401", "enter txtBarcode");
            s.Sees("[txtKilo: 235,00]");
            // IMRI402 is scanned again after its line was deleted.
            s.Do("type txtBarcode IMRI402", "enter txtBarcode");
            s.Sees("[txtKilo: 180,00]");
            s.Do("tap İşlemi Sonlandır");
            s.Sees("Fiş No:140-000001");
        }

        [Fact]
        public void Slip140ByLot_BackWithLines_DeletesTheSlip()
        {
            using var s = LotSlip("140 - Üretime Çıkış Fişi");
            // One line of 50 kilos is saved through the camera path, and then the slip is
            // abandoned with back.
            s.Do("pick _140AccesCode Kumaş", "pick _140Warehouse Merkez Depo", "tap Devam", "tap barcodeRead", "scan IMRI401", "type txtKilo 50", "tap Kaydet", "back");
            s.Sees("Fişi Sonlandırmadan Çıkarsanız Yapılan İşlemler Silenecektir");
            // After the slip is deleted, a fresh setup scan must show the full 250,00 again, so
            // the 50 kilos from the deleted line no longer count.
            s.Do("Evet", "tap Devam", "type txtBarcode IMRI401", "enter txtBarcode");
            s.Sees("[txtKilo: 250,00]");
        }

        [Fact]
        public void WorkOrders_TakePartOfALine_MoreThanTheLineRefused()
        {
            using var s = LotSlip("140 - Üretime Çıkış Fişi");
            // Seç opens the work orders for the 30 kilos entered on this line.
            s.Do("pick _140AccesCode Kumaş", "pick _140Warehouse Merkez Depo", "tap Devam", "type txtBarcode IMRI401", "enter txtBarcode", "type txtKilo 30", "tap Seç");
            s.Sees("İE-1001", "İE-1002");
            // 40 is more than the line's 30 kilos and must be refused.
            s.Do("type İE-1001/EntryQty 40", "tap İE-1001/btnOrderQty");
            s.Sees("Fiş in Toplam Miktarından Fazla Miktar Giremezsiniz");
            s.Do("Tamam", "type İE-1001/EntryQty 20", "tap İE-1001/btnOrderQty");
            s.Sees("Ekleme İşlemi Başarılı");
            // The add button is pressed a second time without changing the amount, and must again
            // report success.
            s.Do("Tamam", "tap İE-1001/btnOrderQty");
            s.Sees("Ekleme İşlemi Başarılı");
            s.Do("Tamam", "tap Kaydet", "tap Kaydet", "type txtBarcode IMRI401", "enter txtBarcode", "tap Seç");
            // Reopening the work orders after saving must show IE-1001 with an order quantity of
            // 40,0.
            s.Sees("İE-1001 · ModelBasic Tişört · Renk :Beyaz · Beden :M · Order Miktar:40,0");
            // Adds a 2,5-kilo line tied to IE-1002 and a 10-kilo line with no work order, then
            // reopens the work orders to check how they changed.
            s.Do("back", "type txtKilo 2,5", "tap Seç", "type İE-1002/EntryQty 2,5", "tap İE-1002/btnOrderQty", "tap Kaydet",
                "type txtBarcode IMRI401", "enter txtBarcode", "type txtKilo 10", "tap Kaydet", "type txtBarcode IMRI401", "enter txtBarcode", "tap Seç");
            s.Sees("İE-1001 · ModelBasic Tişört · Renk :Beyaz · Beden :M · Order Miktar:40,0", "Order Miktar:37,5");
        }

        [Fact]
        public void Slip134ByLot_ChecksSetup_SavesAndFinishes()
        {
            using var s = LotSlip("134 - Fason Çıkış İrsaliyesi");
            // Warehouse and subcontract receipt are picked, the type is switched away and back,
            // and the warehouse and material type are picked again; continuing must then stop at
            // the missing account.
            s.Do("pick _134Warehouse Merkez Depo", "pick _134SubRecipt Fason Dikim", "pick RecType 17 - Depo Transfer Fişi", "pick RecType 134 - Fason Çıkış İrsaliyesi",
                "pick _134Warehouse Merkez Depo", "pick _134AccesCode Aksesuar", "tap Devam");
            s.Sees("Lütfen Bir Cari Seçiniz");
            s.Do("Tamam", "pick _134SubRecipt Fason Dikim", "type _134AccCode 320.001", "tap Devam", "type txtBarcode IMRI403", "enter txtBarcode");
            s.Sees("Metal Düğme");
            // Lot IMRI403 must be refused a piece count of 2,5.
            s.Do("type txtMiktar 2,5", "tap Kaydet");
            s.SeesOnce("Lütfen Girilen Miktarı Kontrol Ediniz");
            // Saves one line, abandons the slip with back and confirmation, reopens setup and
            // scans an unknown code with the camera, which must give one error alert.
            s.Do("type txtKilo 100", "type txtMiktar 2", "tap Kaydet", "back", "Evet", "tap Devam", "tap barcodeRead", "scan YOK-1");
            s.SeesOnce("UYARI: Hata");
            s.Do("type txtBarcode IMRI403", "enter txtBarcode");
            // After the abandoned slip, IMRI403 must show 500,00 kilos.
            s.Sees("[txtKilo: 500,00]");
            s.Do("type txtKilo 100", "type txtMiktar 2", "tap Kaydet", "tap İşlemi Sonlandır");
            s.Sees("Fiş No:134-000002");
        }

        [Fact]
        public void Transfer17_ChecksWarehousesAndAccount_ThenOpens()
        {
            using var s = LotSlip("17 - Depo Transfer Fişi");
            // Both warehouses are picked before the type is switched away and back; the alerts
            // that follow show the test expects that switch to clear them, with the entry
            // warehouse checked first, then the exit warehouse, then the account.
            s.Do("pick _17WarehouseIn Merkez Depo", "pick _17WarehouseOut Kumaş Depo", "pick RecType 140 - Üretime Çıkış Fişi", "pick RecType 17 - Depo Transfer Fişi", "tap Devam");
            s.Sees("Lütfen Bir Giriş Deposu Seçiniz");
            s.Do("Tamam", "pick _17WarehouseIn Merkez Depo", "tap Devam");
            s.Sees("Lütfen Bir Çıkış Deposu Seçiniz");
            s.Do("Tamam", "pick _17WarehouseOut Kumaş Depo", "type _17AccCode YOK", "tap Devam");
            s.Sees("Cari Hesap Kodunu Kontrol Ediniz");
            s.Do("Tamam", "type _17AccCode 120.002", "tap Devam");
            s.Sees("══ Depo Transfer Fişi ══");
        }

        [Fact]
        public void Slip140BySerial_ScanDeleteUpdateDetailAndFinish()
        {
            using var s = new Session();
            s.PointAtServer().SignIn();
            // Opens the serial-based issue slip menu directly; continuing without a material type
            // must be refused.
            s.Do("tap drawerToggle", "tap Depo Yönetimi", "tap Depo Çıkış İşlemleri (Seri)", "pick RecType 0", "pick _140Warehouse Merkez Depo", "tap Devam");
            s.Sees("Lütfen Bir Malzeme Türü Seçiniz");
            s.Do("Tamam", "pick _140AccesCode Kumaş", "tap Devam", "type txtSerialBarcode SR000001", "enter txtSerialBarcode");
            // One serial of quantity 50 has been read.
            s.Sees("Okutulan Seri  |  1", "Okutulan Miktar  |  50");
            Assert.DoesNotContain("UYARI", s.Screen);
            // These two serials are typed without enter, yet the count must reach 3, so typing in
            // this field is expected to trigger the lookup.
            s.Do("type txtSerialBarcode SR000002", "type txtSerialBarcode SR000003");
            s.Sees("Okutulan Seri  |  3");
            // A serial that is already on an open slip is refused, and the field must not keep its
            // text after the alert.
            s.Do("type txtSerialBarcode SR000001");
            s.Sees("Seri açık bir fişte zaten var");
            s.Do("Tamam");
            Assert.DoesNotContain("[txtSerialBarcode: SR000001]", s.Screen);
            // An unknown serial is refused and must not stay on screen.
            s.Do("type txtSerialBarcode SR999999");
            s.Sees("Seri bulunamadı");
            s.Do("Tamam");
            Assert.DoesNotContain("SR999999", s.Screen);
            // While deleteItem is on, reading SR000002 removes it from the list instead of adding
            // it.
            s.Do("tap deleteItem", "type txtSerialBarcode SR000002");
            s.Sees("SR000002 Başarıyla Listeden Silindi");
            // The first tap turns delete mode off; updateQty then opens quantity entry, and the
            // second tap applies 12,5, after which the screen must read 62,5 in total.
            s.Do("tap deleteItem", "tap updateQty", "type EntryQty 12,5", "tap updateQty");
            s.Sees("Miktar Güncellendi", "Okutulan Miktar  |  62,5");
            s.Do("tap Fiş Detayı");
            s.Sees("SR000001", "SR000003");
            s.Do("back");
            // After returning from the detail, two serials and 62,5 must still be shown.
            s.Sees("Okutulan Seri  |  2", "Okutulan Miktar  |  62,5");
            // Confirming with an empty quantity must raise the alert saying the quantity cannot
            // exceed the serial's quantity; this alert is answered with Ok rather than Tamam.
            s.Do("tap updateQty", "type EntryQty", "tap updateQty");
            s.Sees("Miktar seri miktarından büyük olamaz");
            // SR000001 is deleted from the detail before finishing, and the slip must still finish
            // under a 140S number.
            s.Do("Ok", "tap Fiş Detayı", "swipe SR000001 Sil", "back", "tap Fişi Sonlandır");
            s.Sees("Başarıyla Fişiniz Sonladırıldı. Fiş No:140S-000001");
        }

        static Session InWarehouse(string type, System.Func<string, string> seedChange = null)
        {
            var s = new Session(seedChange);
            s.PointAtServer().SignIn();
            s.Do("tap drawerToggle", "tap Depo Yönetimi", "tap Depo İçi İşlemler (Seri)", $"pick RecType {type}");
            return s;
        }

        [Fact]
        public void ShelfMove200_ByTypingListAndCamera_DetailFinish()
        {
            using var s = InWarehouse("200 - Depo Dolaşım Fişi (Seri)");
            // The exit warehouse is picked before the type is switched away and back; the alert
            // after continuing shows the test expects that pick to be cleared.
            s.Do("pick _200WarehouseOut Merkez Depo", "pick RecType 17 - Depolar Arası Transfer Fişi (Seri)", "pick RecType 200 - Depo Dolaşım Fişi (Seri)", "tap Devam");
            s.Sees("Lütfen Çıkış Depo Seçiniz");
            // Sets A-02 as the target shelf and reads SR000001, which must be shown with its
            // current shelf A-01.
            s.Do("Tamam", "pick _200WarehouseOut Merkez Depo", "tap Devam", "type txtShelf A-02", "enter txtShelf", "type txtBarcode SR000001");
            s.Sees("SR000001", "A-01");
            // Picks shelf B-01 from the shelf search list, then moves SR000002 onto it.
            s.Do("tap Raf Değiştir", "tap searchSelf", "swipe B-01 Seç", "type txtBarcode SR000002");
            s.Sees("SR000002");
            // Picks the shelf with the camera, then scans a serial that is already on that shelf;
            // the alert must appear exactly once, not repeated.
            s.Do("tap Raf Değiştir", "tap shelfbarcodeRead", "scan A-02", "tap barcodeRead", "scan SR000003");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s.Screen, "Seri zaten bu rafta"));
            s.Do("tap İşlem Detayı");
            s.Sees("SR000001", "SR000002");
            // After SR000002 is deleted, searching for it must show no delete action for any row.
            s.Do("swipe SR000002 Sil", "type SearchSerial SR000002", "enter SearchSerial");
            Assert.DoesNotContain("«Sil»", s.Screen);
            s.Do("back", "tap İşlemi Sonlandır");
            s.Sees("Fiş Başarıyla Sonlandırıldı");
            s.Do("Tamam");
            using var check = new System.Net.Http.HttpClient();
            // Once the slip is finished, the counter serial-info endpoint for warehouse 1 is read
            // directly and must mention SR000001.
            var shelf = check.GetStringAsync($"http://127.0.0.1:{s.Port}/api/Warehouse/Counter/Serial/Info?serialCode=SR000001&warehouseId=1").Result;
            Assert.Contains("SR000001", shelf);
        }

        [Fact]
        public void ShelfMove200_BackDeletes_AndShelfControlOffRefused()
        {
            // The block disposes this Session before the second one starts, so the two never
            // overlap in the same process and its environment.
            using (var s = InWarehouse("200 - Depo Dolaşım Fişi (Seri)"))
            {
                s.Do("pick _200WarehouseOut Merkez Depo", "tap Devam", "type txtShelf A-02", "enter txtShelf", "type txtBarcode SR000001", "back");
                s.Do("Evet");
                s.Sees("Fiş Başarıyla Silindi");
            }
            // Turns shelf control off in the seed; the replace matches only this exact spacing,
            // and if the seed text differs nothing changes and the check below fails.
            using var off = InWarehouse("200 - Depo Dolaşım Fişi (Seri)", seed => seed.Replace("\"ShelfControl\": true", "\"ShelfControl\": false"));
            off.Do("pick _200WarehouseOut Merkez Depo", "tap Devam");
            off.Sees("Raf Uygulaması Devrede Değil");
        }

        [Fact]
        public void Transfer17BySerial_ChecksWarehouses_LooksUpASerial()
        {
            using var s = InWarehouse("17 - Depolar Arası Transfer Fişi (Seri)");
            // The same warehouse for entry and exit must be refused.
            s.Do("pick _17WarehouseIn Merkez Depo", "pick _17WarehouseOut Merkez Depo", "pick _17AccesCode Kumaş", "tap Devam");
            s.Sees("Giriş Deposu İle Çıkış Deposu Aynı Olamaz");
            // SR000005 must not be found, while SR000001 must then show its product code, name and
            // colour.
            s.Do("Tamam", "pick _17WarehouseIn Kumaş Depo", "tap Devam", "type txtSerialBarcode SR000005", "enter txtSerialBarcode");
            s.Sees("Barkod Okunamadı");
            s.Do("Tamam", "type txtSerialBarcode SR000001", "enter txtSerialBarcode");
            Assert.DoesNotContain("Barkod Okunamadı", s.Screen);
            s.Sees("Seri Barkod:  |  SR000001", "Ürün Kodu:  |  KMS-100", "Ürün Adı:  |  Pamuk Poplin Kumaş", "Renk:  |  Beyaz");
        }

        [Fact]
        public void SerialCount_ChoosesCount_ScansCountsDeletesAndLists()
        {
            using var s = InWarehouse("Depo Sayım İşlemi (Seri)");
            // Warehouse and active count are picked before the type is switched away and back; the
            // warehouse alert after continuing shows the test expects both picks to be cleared.
            s.Do("pick _0Warehouse Kumaş Depo", "pick _0ActiveCount SYM-2026-01", "pick RecType 17 - Depolar Arası Transfer Fişi (Seri)", "pick RecType Depo Sayım İşlemi (Seri)", "tap Devam");
            s.Sees("Lütfen Bir Depo Seçiniz");
            s.Do("Tamam", "pick _0Warehouse Kumaş Depo", "pick _0ActiveCount SYM-2026-01", "tap Devam");
            // Kumaş Depo does not match the warehouses set for count SYM-2026-01, so only Merkez
            // Depo is accepted.
            s.Sees("Seçilen Depo İle Ayarlanan Sayım Depoları Farklı");
            s.Do("Tamam", "pick _0Warehouse Merkez Depo", "pick _0ActiveCount SYM-2026-01", "tap Devam", "tap btnBarcodeRead", "scan SR999999");
            s.SeesOnce("UYARI: Hata");
            // Sayım Okut records the typed serial, raising the count to 1; reading the same serial
            // again in this count is refused.
            s.Do("type txtBarcode SR000001", "enter txtBarcode", "tap Sayım Okut");
            s.Sees("Toplam Sayım Miktarı  |  1");
            s.Do("type txtBarcode SR000001", "enter txtBarcode", "tap Sayım Okut");
            s.Sees("Seri bu sayımda zaten okutuldu");
            s.Do("Tamam");
            // With serialItem on, reading SR000002 counts it straight away, with no Sayım Okut
            // press.
            s.Do("tap serialItem", "type txtBarcode SR000002", "enter txtBarcode");
            s.Sees("Toplam Sayım Miktarı  |  2");
            // serialItem is turned off and delete mode turned on, so reading SR000001 removes it
            // from the count.
            s.Do("tap serialItem", "tap deleteItem", "type txtBarcode SR000001", "enter txtBarcode");
            s.Sees("Silme İşlemi Başarılı");
            // The tap turns delete mode off, and the detail must then list only SR000002, which is
            // swiped away last.
            s.Do("tap deleteItem", "tap İşlem Detayı");
            s.Sees("SR000002");
            s.Do("swipe SR000002 Sil");
            Assert.DoesNotContain("SR000002", s.Screen);
        }
    }
}
