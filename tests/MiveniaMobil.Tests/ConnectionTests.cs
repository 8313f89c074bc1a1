/*
 * Each test drives the app through a Session's scripted taps, picks and typing, then checks the
 * base URL ManageService builds from the saved server settings or the alert shown when sign-in
 * fails.
 */
using Mivenia.Mobil.Service;
using System.Threading.Tasks;
using Xunit;

namespace MiveniaMobil.Tests
{
    /// <summary>How the app reaches its server: the address it builds and what the user sees when the server fails.</summary>
    public class ConnectionTests
    {
        [Fact]
        public void BaseAddress_IsHttpsWithoutPortUnlessHttpIsChosen()
        {
            using var s = new Session();
            s.Do("tap btnSetting", "pick picProtocol Https", "type txtAdress erp.example.test/mobil", "tap Kaydet", "Tamam");
            Assert.Equal("https://erp.example.test/mobil/", s.Phone.OnUi(() => Task.Run(() => new ManageService().getBaseUrl()).Result));
            s.PointAtServer();
            Assert.Equal($"http://127.0.0.1:{s.Port}/", s.Phone.OnUi(() => Task.Run(() => new ManageService().getBaseUrl()).Result));
        }

        [Fact]
        public void SignIn_ShowsTheFailure_WhenTheServerAnswersAnErrorOrIsDown()
        {
            using var s = new Session();
            s.Do("tap btnSetting", "pick picProtocol Http", $"type txtAdress 127.0.0.1:{s.Port}/yok", "tap Kaydet", "Tamam",
                "type UserName ali", "type Password 1234", "tap Giriş");
            s.Sees("UYARI: Hata", "Servise Bağlanılamadı");
            // Port 1 on the loopback host is expected to refuse the connection, so the alert
            // carries that error rather than a server answer.
            s.Do("Tamam", "tap btnSetting", "pick picProtocol Http", "type txtAdress 127.0.0.1", "type txtPort 1", "tap Kaydet", "Tamam", "tap Giriş");
            s.Sees("UYARI: Hata", "Connection refused");
            s.Do("Tamam");
            s.PointAtServer().SignIn();
        }
    }
}
