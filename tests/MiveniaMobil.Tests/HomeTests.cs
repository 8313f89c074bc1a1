/*
 * Tests of the home flow: saving server settings, signing in, the six shortcut slots with their
 * task badges, the settings drawer and confirming exit. Most run against a Session and read its
 * Screen text or, for settings, the stored record through App.Database. The exit test also starts
 * Device.dll as its own process, feeds it the same command strings on standard input and treats
 * its output as the screen.
 */
using Mivenia.Mobil;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace MiveniaMobil.Tests
{
    public class HomeTests
    {
        [Fact]
        public void ServerSettings_NeedProtocolAndAddress_ThenAreStored()
        {
            using var s = new Session();
            // Saving checks the protocol before the address, so each warning is dismissed with
            // Tamam before the next field is filled.
            s.Do("tap btnSetting", "tap Kaydet");
            Assert.Contains("Lütfen Bir Protocol Seçiniz", s.Screen);
            s.Do("Tamam", "pick picProtocol Http", "tap Kaydet");
            Assert.Contains("Lütfen Bir Adres Giriniz", s.Screen);
            s.Do("Tamam", "type txtAdress 127.0.0.1", $"type txtPort {s.Port}", "tap Kaydet");
            Assert.Contains("Server Bilgileri Kaydedilmiştir", s.Screen);
            var set = s.Phone.OnUi(() => App.Database.GetServerSet().Result);
            // The saved record keeps the address in SetValue, the port as text in SpecialValue,
            // and Group 1.
            Assert.Equal(("127.0.0.1", s.Port.ToString(), 1), (set.SetValue, set.SpecialValue, set.Group));
        }

        [Fact]
        public void SignIn_NeedsServer_RefusesWrongPassword_AndRemembersTheUser()
        {
            using var s = new Session();
            s.Do("type UserName ali", "type Password 1234", "tap Giriş");
            Assert.Contains("Server Bilgilerini Giriniz", s.Screen);
            s.Do("Tamam");
            s.PointAtServer();
            // Only the password is typed again, so this relies on the user name field keeping its
            // text through the alert and PointAtServer.
            s.Do("type Password yanlis", "tap Giriş");
            Assert.Contains("UYARI: Hata", s.Screen);
            Assert.Contains("Kullanıcı adı veya şifre hatalı", s.Screen);
            s.Do("Tamam", "type Password 1234", "tap Giriş", "tap drawerToggle");
            Assert.Contains("ali", s.Screen);
            Assert.Contains("Kısayollar", s.Screen);
            s.Restart();
            // After Restart the login form comes back filled with the user name and password that
            // signed in.
            Assert.Contains("[UserName: ali]", s.Screen);
            Assert.Contains("[Password: 1234]", s.Screen);
        }

        [Fact]
        public void Home_ShowsSixPlaceholders_TaskBadges_DrawerPages_AndAsksBeforeLeaving()
        {
            using var s = new Session();
            s.PointAtServer().SignIn();
            Assert.Equal(6, System.Text.RegularExpressions.Regex.Matches(s.Screen, "<Kısayol Ekle>").Count);
            s.Do("tap Kısayol Ekle", "pick picMenuList Numune Gp Görevleri", "pick picMenuOrder 0", "tap Kaydet");
            // The badge counts open sample tasks; LookupTests finishes two of these three and then
            // sees (1).
            Assert.Contains("<Numune Gp Görevleri> (3)", s.Screen);
            s.Do("tap drawerToggle", "tap Ayarlar");
            Assert.Contains("Kısayol Düzenleme", s.Screen);
            // The first back leaves the settings page; the second, on home, asks to confirm
            // leaving.
            s.Do("back", "back");
            Assert.Contains("Uygulamadan Çıkmak İstiyor Musunuz?", s.Screen);
        }

        [Fact]
        public void Exit_ConfirmedOnHome_EndsTheApp()
        {
            using var s = new Session();
            // The phone as its own process (README's start), since leaving the app ends that process.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Device.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
            using var phone = Process.Start(start);
            var screen = new StringBuilder();
            phone.OutputDataReceived += (_, e) => { lock (screen) screen.AppendLine(e.Data); };
            phone.BeginOutputReadLine();
            foreach (var command in new[] { "tap btnSetting", "pick picProtocol Http", "type txtAdress 127.0.0.1", $"type txtPort {s.Port}", "tap Kaydet", "Tamam",
                "type UserName ali", "type Password 1234", "tap Giriş", "back", "Evet" })
                phone.StandardInput.WriteLine(command);
            // Flushing hands every queued command to the process before the wait begins; the
            // output handler runs on another thread, hence the lock around screen.
            phone.StandardInput.Flush();
            var ended = phone.WaitForExit(60000);
            if (!ended) phone.Kill();
            // The test passes only if the process ended within 60000 ms and its output showed the
            // exit question; otherwise the process is killed and the collected output becomes the
            // failure message.
            lock (screen) Assert.True(ended && screen.ToString().Contains("Uygulamadan Çıkmak İstiyor Musunuz?"), screen.ToString());
        }

        [Fact]
        public void ShortcutEditor_ChecksChoices_SavesASlot_AndClearsAll()
        {
            using var s = new Session();
            s.PointAtServer().SignIn();
            s.Do("tap Kısayol Ekle", "tap Kaydet");
            Assert.Contains("Lütfen Menu Seçiniz", s.Screen);
            s.Do("Tamam", "pick picMenuList Ürün Sorgula", "tap Kaydet");
            Assert.Contains("Lütfen Kısayol Sırasını Seçiniz", s.Screen);
            s.Do("Tamam", "pick picMenuOrder 5", "tap Kaydet");
            Assert.Contains("<Ürün Sorgula>", s.Screen);
            s.Do("tap Kısayol Ekle", "tap Kısayolları Temizle");
            // Clearing removes every saved shortcut, leaving the six empty placeholders again.
            Assert.DoesNotContain("<Ürün Sorgula>", s.Screen);
            Assert.Equal(6, System.Text.RegularExpressions.Regex.Matches(s.Screen, "<Kısayol Ekle>").Count);
        }
    }
}
