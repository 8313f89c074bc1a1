using System;
using System.IO;
using System.Linq;
using ConsoleDevice;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MiveniaMobil.Tests
{
    /// <summary>One test's world: the API stand-in on a free loopback port, a fresh phone data folder
    /// and the app started through MainActivity on the console device.</summary>
    public sealed class Session : IDisposable
    {
        readonly WebApplication _api;
        readonly string _home = Path.Combine(Path.GetTempPath(), "mivenia-" + Guid.NewGuid().ToString("N"));

        public Phone Phone { get; private set; }
        public int Port { get; }
        public string Screen { get; private set; }

        /// <param name="seedChange">Changes the seed file's text before the server loads it.</param>
        public Session(Func<string, string> seedChange = null)
        {
            Directory.CreateDirectory(_home);
            string seed = null;
            if (seedChange != null)
            {
                seed = Path.Combine(_home, "seed.json");
                File.WriteAllText(seed, seedChange(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))));
            }
            Environment.SetEnvironmentVariable("HOME", _home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_home, "data"));
            _api = MiveniaApi.Program.Create(new[] { "--urls", "http://127.0.0.1:0" }, seed);
            _api.StartAsync().GetAwaiter().GetResult();
            var address = _api.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            Port = new Uri(address).Port;
            Phone = Phone.Start();
            Screen = Phone.Screen();
        }

        /// <summary>Runs commands as the user would, one a line; returns the screen after the last.
        /// A command after which the app crashed or that the phone could not carry out fails the test.</summary>
        public string Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Screen = Phone.Do(command);
                Assert.False(Screen.Contains("» Uygulama hatası") || Screen.Contains("» Komut yapılamadı"), $"'{command}' sonrası:\n{Screen}");
            }
            return Screen;
        }

        /// <summary>Checks that an alert with this text shows, and that answering it leaves no second one.</summary>
        public void SeesOnce(string text)
        {
            Sees(text);
            Do("Tamam");
            Assert.DoesNotContain("UYARI", Screen);
        }

        /// <summary>Checks that the screen shows each text, showing the screen when it does not.</summary>
        public void Sees(params string[] texts)
        {
            foreach (var text in texts)
                Assert.True(Screen.Contains(text), $"Ekranda '{text}' yok:\n{Screen}");
        }

        /// <summary>The Login drawer's server settings pointing at the API stand-in.</summary>
        public Session PointAtServer() 
        {
            Do("tap btnSetting", "pick picProtocol Http", "type txtAdress 127.0.0.1", $"type txtPort {Port}", "tap Kaydet", "Tamam");
            return this;
        }

        public Session SignIn(string user = "ali", string password = "1234")
        {
            Do($"type UserName {user}", $"type Password {password}", "tap Giriş");
            Assert.Contains("Kısayollar", Screen);
            return this;
        }

        /// <summary>Puts a page on a free home shortcut slot (1 to 6) and opens it.</summary>
        public string OpenShortcut(string title, int slot = 1)
        {
            Do("tap Kısayol Ekle", $"pick picMenuList {title}", $"pick picMenuOrder {slot}", "tap Kaydet");
            return Do($"tap {title}");
        }

        /// <summary>Closes the app and starts it again on the same phone data.</summary>
        public void Restart()
        {
            Phone.Dispose();
            Phone = Phone.Start();
            Screen = Phone.Screen();
        }

        public void Dispose()
        {
            Phone.Dispose();
            _api.StopAsync().GetAwaiter().GetResult();
            try { Directory.Delete(_home, true); } catch (IOException) { }
        }
    }
}
