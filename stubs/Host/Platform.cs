// The platform side that a phone gives Xamarin.Forms, as a stand-in without a screen: one UI
// thread with its own queue, timers, named sizes and the links the app opens.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>The UI thread's queue: what the app posts to the main thread runs when the phone pumps it.</summary>
    public sealed class UiContext : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback, object, int)> _queue = new BlockingCollection<(SendOrPostCallback, object, int)>();
        public int UiThread = Environment.CurrentManagedThreadId;
        /// <summary>async void methods still running (a command's handler, say).</summary>
        public int Operations;
        public Action<Exception> OnError;
        /// <summary>Taken when an item is posted and handed back when it runs.</summary>
        public Func<int> Stamp = () => 0;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state, Stamp()));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Environment.CurrentManagedThreadId == UiThread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Post(_ => { try { d(state); } finally { done.Set(); } }, null);
            done.Wait();
        }

        public override void OperationStarted() => Interlocked.Increment(ref Operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref Operations);
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs one queued item, waiting up to the timeout for one; false when none came.</summary>
        public bool RunOne(int timeoutMs, out int stamp)
        {
            stamp = 0;
            if (!_queue.TryTake(out var work, timeoutMs))
                return false;
            stamp = work.Item3;
            try { work.Item1(work.Item2); }
            catch (Exception ex) { OnError?.Invoke(ex); }
            return true;
        }
    }

    public sealed class PlatformServices : IPlatformServices
    {
        private readonly UiContext _ui;
        public Action<Uri> OpenedUri;

        public PlatformServices(UiContext ui) { _ui = ui; }

        public bool IsInvokeRequired => Environment.CurrentManagedThreadId != _ui.UiThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// The theme is always Light in this stub, unlike Xamarin.Forms on a phone, which reports
        /// the theme set on the device.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _ui.Post(_ => action(), null);
        public Ticker CreateTicker() => new HeadlessTicker(_ui);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        /// <summary>
        /// Every name gives Color.Default in this stub, unlike the Android platform, which returns
        /// the system color for the names it knows.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// The uri and token are ignored and an empty stream comes back, unlike Xamarin.Forms,
        /// which downloads the resource.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();
        public void OpenUriAction(Uri uri) => OpenedUri?.Invoke(uri);
        public void QuitApplication() { }
        /// <summary>
        /// Every view measures 100 by 20 whatever its content or constraints, unlike Xamarin.Forms,
        /// which measures the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        /// <summary>
        /// The sizes are fixed numbers that ignore the element type and useOldSizes, which the
        /// platform's own implementation takes into account.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _ui.Post(__ =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }
    }

    /// <summary>The app's own storage (the image cache, say): a folder of this machine's temp folder.</summary>
    sealed class AppStorage : IIsolatedStorageFile
    {
        private static readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nriapp-phone")).FullName;

        private static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }

    sealed class HeadlessTicker : Ticker
    {
        private readonly UiContext _ui;
        private Timer _timer;
        public HeadlessTicker(UiContext ui) { _ui = ui; }
        protected override void EnableTimer() =>
            _timer = new Timer(_ => _ui.Post(__ => SendSignals(), null), null, 16, 16);
        protected override void DisableTimer() { _timer?.Dispose(); _timer = null; }
    }

    sealed class DeviceInfoStub : DeviceInfo
    {
        /// <summary>
        /// The screen sizes and scale are fixed here rather than read from the display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    /// <summary>Where the phone keeps the files that HTML in a WebView refers to.</summary>
    public sealed class BaseUrl : NRIApp.Helpers.DependencyServices.IBaseUrl
    {
        public string Get() => "file:///android_asset/";
    }

    /// <summary>The phone's toast: the host prints it.</summary>
    public sealed class Toast : NRIApp.Shared.Models.MessageInterface
    {
        private readonly Phone _phone;
        public Toast(Phone phone) { _phone = phone; }
        public void displalytoast() => _phone.Note("toast: " + NRIApp.Shared.Models.AppSettings.ToastMessage);
    }

    /// <summary>The phone's navigation: Home shows the home screen again.</summary>
    public sealed class NavigationView : NRIApp.Abstraction.INavigationView
    {
        public void InitHome(string userid) =>
            Application.Current.MainPage = new NavigationPage(new NRIApp.USHome.Views.HomePage());
    }

    public sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
