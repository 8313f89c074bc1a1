// The phone: a console device that starts the head's launcher activity the way Android would, shows
// the page on top as text and takes a user's taps and typing as commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ConsoleDevice
{
    public sealed partial class Phone : IDisposable
    {
        static readonly PropertyInfo PlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly BindablePropertyKey IsFocusedKey = (BindablePropertyKey)typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        readonly UiThread _ui = new UiThread();
        readonly List<string> _notes = new List<string>();
        readonly List<Dialog> _dialogs = new List<Dialog>();
        Application _app;
        Page _top;

        public static Phone Current { get; private set; }

        /// <summary>True once the app has been closed (back on the first page, or the app asked).</summary>
        public bool Closed { get; private set; }

        /// <summary>How long a command may run before the screen is shown anyway.</summary>
        public TimeSpan Patience { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>Starts the launcher activity of the head (the assembly named MiveniaMobilDroid).</summary>
        public static Phone Start(string head = "MiveniaMobilDroid")
        {
            var phone = new Phone();
            Current = phone;
            Xamarin.Forms.Device.PlatformServices = new PhonePlatform(phone._ui);
            Xamarin.Forms.Device.Info = new PhoneDeviceInfo();
            Xamarin.Forms.Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneResources>();
            MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (p, a) => phone.Open(new Dialog(a)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(phone, Page.ActionSheetSignalName, (p, a) => phone.Open(new Dialog(a)));
            Xamarin.CommunityToolkit.Extensions.VisualElementExtension.ToastShown = (message, duration) =>
            {
                // A toast becomes a text note in the console output instead of showing on screen
                // as it would on Android, and its duration argument is ignored.
                phone.Note("Bildirim: " + message);
                return Task.CompletedTask;
            };
            Xamarin.Essentials.Share.Shown = request =>
            {
                // A share request becomes one text note, with doubled spaces cut and ends trimmed,
                // instead of opening the system share sheet as Xamarin.Essentials does on a phone;
                // the task completes at once.
                phone.Note($"Paylaş: {request.Title} {request.Text} {request.Uri}".Replace("  ", " ").Trim());
                return Task.CompletedTask;
            };
            phone._ui.Invoke(() =>
            {
                var activityType = Assembly.Load(head).GetTypes().First(t =>
                    t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
                var activity = (Xamarin.Forms.Platform.Android.FormsAppCompatActivity)Activator.CreateInstance(activityType);
                activityType.GetMethod("OnCreate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(activity, new object[] { null });
                phone._app = activity.Application;
                return 0;
            });
            phone.Settle();
            return phone;
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            _ui.Stop();
            if (Current == this) Current = null;
        }

        internal void Note(string text)
        {
            lock (_notes) _notes.Add(text);
        }

        internal void Close() => Closed = true;

        /// <summary>Runs a function on the UI thread, for a look at what the app holds.</summary>
        public T OnUi<T>(Func<T> func) => _ui.Invoke(func);

        /// <summary>The page on top: the last modal if one is open, else the navigation's current page.</summary>
        Page FindTop()
        {
            var main = _app.MainPage;
            Page page = main.Navigation.ModalStack.LastOrDefault() ?? main;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            return page;
        }

        void Open(Dialog dialog)
        {
            lock (_dialogs) _dialogs.Add(dialog);
            _ui.Waiting(1);
        }

        Dialog OpenDialog
        {
            get { lock (_dialogs) return _dialogs.FirstOrDefault(); }
        }

        /// <summary>Waits until the app has nothing left to do but wait for the user, then shows the page on top.</summary>
        void Settle()
        {
            var watch = Stopwatch.StartNew();
            int quiet = 0;
            while (watch.Elapsed < Patience)
            {
                Thread.Sleep(15);
                if (_ui.Busy) { quiet = 0; continue; }
                var top = _ui.Invoke(FindTop);
                if (top != _top)
                {
                    var old = _top;
                    _top = top;
                    _ui.Invoke(() =>
                    {
                        if (old != null) ((IPageController)old).SendDisappearing();
                        PlatformEnabled.SetValue(top, true);
                        ((IPageController)top).SendAppearing();
                        return 0;
                    });
                    quiet = 0;
                    continue;
                }
                if (++quiet >= 4) break;
            }
            if (_ui.Failure != null)
            {
                var failure = _ui.Failure;
                _ui.Failure = null;
                Note("Uygulama hatası: " + failure.GetType().Name + ": " + failure.Message);
            }
        }

        /// <summary>Carries out one command (a tap, typing, an answer to an alert…) and returns the screen after it.</summary>
        public string Do(string command)
        {
            try
            {
                var dialog = OpenDialog;
                if (dialog != null)
                    Answer(dialog, command.StartsWith("tap ", StringComparison.OrdinalIgnoreCase) ? command.Substring(4) : command);
                else
                    _ui.Invoke(() => { Run(command); return 0; });
            }
            catch (Exception ex)
            {
                var inner = ex is TargetInvocationException t ? t.InnerException : ex;
                Note("Komut yapılamadı: " + inner.Message);
            }
            Settle();
            return Screen();
        }

        void Answer(Dialog dialog, string answer)
        {
            answer = answer.Trim();
            // Unlike a real alert, which only takes a tap on a button, the answer is matched to a
            // button by its text, ignoring case in the current culture; no match throws before the
            // dialog is removed, so it stays open for the next command.
            var choice = dialog.Buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.CurrentCultureIgnoreCase));
            if (choice == null)
                throw new InvalidOperationException($"Uyarıda '{answer}' düğmesi yok: " + string.Join(", ", dialog.Buttons));
            lock (_dialogs) _dialogs.Remove(dialog);
            _ui.Waiting(-1);
            _ui.Invoke(() => { dialog.Choose(choice); return 0; });
        }

        /// <summary>An alert or action sheet waiting for the user.</summary>
        sealed class Dialog
        {
            readonly AlertArguments _alert;
            readonly ActionSheetArguments _sheet;

            public Dialog(AlertArguments alert) { _alert = alert; }
            public Dialog(ActionSheetArguments sheet) { _sheet = sheet; }

            public IEnumerable<string> Buttons => _alert != null
                ? new[] { _alert.Accept, _alert.Cancel }.Where(b => b != null)
                : new[] { _sheet.Destruction, _sheet.Cancel }.Concat(_sheet.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null);

            public void Choose(string button)
            {
                if (_alert != null) _alert.SetResult(button == _alert.Accept);
                else _sheet.SetResult(button);
            }

            public override string ToString()
            {
                var title = _alert?.Title ?? _sheet.Title;
                var text = new StringBuilder();
                text.AppendLine("┌─ " + (_alert != null ? "UYARI" : "SEÇİM") + ": " + title);
                if (!string.IsNullOrEmpty(_alert?.Message)) text.AppendLine("│ " + _alert.Message);
                text.Append("└─ " + string.Join("  ", Buttons.Select(b => "[" + b + "]")));
                return text.ToString();
            }
        }
    }
}
