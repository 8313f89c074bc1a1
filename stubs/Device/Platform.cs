// The platform's part for Xamarin.Forms on the console device: one UI thread that runs posted work
// and async continuations, and the platform services Forms asks for (a phone running Android).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ConsoleDevice
{
    /// <summary>The UI thread: a queue of work and the count of async void handlers still running.</summary>
    sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Thread _thread;
        int _running;
        int _busy;

        public UiThread()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>True while queued work waits or a handler awaits something other than the user.</summary>
        public bool Busy => _queue.Count > 0 || Volatile.Read(ref _busy) > 0 || Volatile.Read(ref _running) > 0;

        public Exception Failure { get; set; }

        void Loop()
        {
            // The phone is set up in Turkish: numbers, dates and upper case follow tr-TR.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("tr-TR");
            SetSynchronizationContext(this);
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref _busy);
                try { action(); }
                catch (Exception ex) { Failure = ex; }
                finally { Interlocked.Decrement(ref _busy); }
            }
        }

        public override void Post(SendOrPostCallback d, object state) => _queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) d(state);
            else Invoke(() => { d(state); return 0; });
        }

        public override void OperationStarted() => Interlocked.Increment(ref _running);
        public override void OperationCompleted() => Interlocked.Decrement(ref _running);

        /// <summary>Handlers that wait on the user (an open alert) do not keep the phone busy.</summary>
        public void Waiting(int delta) => Interlocked.Add(ref _running, -delta);

        public T Invoke<T>(Func<T> func)
        {
            if (IsCurrent) return func();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            _queue.Add(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception ex) { done.SetException(ex); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Stop() => _queue.CompleteAdding();
    }

    sealed class PhonePlatform : IPlatformServices
    {
        readonly UiThread _ui;

        public PhonePlatform(UiThread ui) { _ui = ui; }

        public bool IsInvokeRequired => !_ui.IsCurrent;
        public string RuntimePlatform => Xamarin.Forms.Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _ui.Post(_ => action(), null);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Large => 22,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Every view measures as 100 by 20 here, whatever its content and the constraints; on
        /// Android the renderer measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using var client = new HttpClient();
            return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
        }

        /// <summary>
        /// Asking for isolated storage throws here, whereas Android's platform services hand out
        /// the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Nothing is opened here; the address is only passed to Phone.Note, while Android starts
        /// an activity to view it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Phone.Current?.Note("Açılan adres: " + uri);

        public void QuitApplication() => Phone.Current?.Close();

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            var timer = default(Timer);
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback()) timer.Dispose();
            }), null, interval, interval);
        }

        sealed class PhoneTicker : Ticker
        {
            /// <summary>
            /// Both timer hooks are empty, so this ticker never sends signals and Forms animations
            /// driven by it do not advance; on Android they are driven frame by frame.
            /// </summary>
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }
    }

    sealed class PhoneResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 2400);
        public override Size ScaledScreenSize => new Size(392.7, 872.7);
        public override double ScalingFactor => 2.75;
    }
}
