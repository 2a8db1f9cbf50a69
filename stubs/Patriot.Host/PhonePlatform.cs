// Stand-in for the phone: the main thread, timers and the platform services that
// Xamarin.Forms asks a phone platform for.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Patriot.Host
{
    /// <summary>
    /// An error in a command typed by the user, printed as one line.
    /// </summary>
    public class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The phone's main thread: runs queued work and timers one at a time. It is also the
    /// SynchronizationContext of that thread, so awaits in the app come back to it.
    /// </summary>
    public class MainLoop : SynchronizationContext
    {
        class Timer
        {
            public DateTime Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        readonly object _lock = new object();
        readonly Queue<Action> _queue = new Queue<Action>();
        readonly List<Timer> _timers = new List<Timer>();
        readonly ActivityListener _httpListener;
        int _httpCalls;
        long _poolWork;
        DateTime _lastWork = DateTime.UtcNow;

        public MainLoop()
        {
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);

            // Counts the HTTP requests in flight, so waiting for "idle" includes the app's server calls.
            _httpListener = new ActivityListener
            {
                ShouldListenTo = source => source.Name == "System.Net.Http",
                Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.AllData,
                ActivityStarted = activity => Interlocked.Increment(ref _httpCalls),
                ActivityStopped = activity =>
                {
                    // The answer is still to be read and handled, so this counts as work just done.
                    _lastWork = DateTime.UtcNow;
                    Interlocked.Decrement(ref _httpCalls);
                    Wake();
                },
            };
            ActivitySource.AddActivityListener(_httpListener);
        }

        public Thread Thread { get; }

        public override void Post(SendOrPostCallback callback, object state)
        {
            Invoke(() => callback(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public void Invoke(Action action)
        {
            lock (_lock)
            {
                _queue.Enqueue(action);
                Monitor.PulseAll(_lock);
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (_lock)
            {
                _timers.Add(new Timer { Due = DateTime.UtcNow + interval, Interval = interval, Callback = callback });
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>
        /// Wakes the loop so it checks again whether it is done waiting.
        /// </summary>
        public void Wake()
        {
            lock (_lock)
            {
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>
        /// Runs one piece of work now; an error in it is printed and the phone goes on.
        /// </summary>
        public void Run(Action work)
        {
            try
            {
                work();
            }
            catch (CommandException e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            catch (Exception e)
            {
                // On a phone an error nobody catches would close the app.
                Console.WriteLine("app error (a phone would close the app): " + e);
            }
            _lastWork = DateTime.UtcNow;
        }

        /// <summary>
        /// Runs queued work and due timers until done returns true or the time is up.
        /// </summary>
        public void RunUntil(Func<bool> done, TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            while (!done() && DateTime.UtcNow < end)
            {
                Action work = null;
                lock (_lock)
                {
                    var now = DateTime.UtcNow;
                    var timer = _timers.OrderBy(t => t.Due).FirstOrDefault();
                    if (_queue.Count > 0)
                    {
                        work = _queue.Dequeue();
                    }
                    else if (timer != null && timer.Due <= now)
                    {
                        _timers.Remove(timer);
                        work = () =>
                        {
                            if (timer.Callback())
                            {
                                StartTimer(timer.Interval, timer.Callback);
                            }
                        };
                    }
                    else
                    {
                        var wait = TimeSpan.FromMilliseconds(50);
                        if (timer != null && timer.Due - now < wait)
                        {
                            wait = timer.Due - now;
                        }
                        Monitor.Wait(_lock, wait);
                    }
                }
                if (work != null)
                {
                    Run(work);
                }
            }
        }

        /// <summary>
        /// Runs until the app is idle: nothing queued and no server call for a short moment,
        /// no timer due soon, and busy (for example a loading indicator) false; at most a few seconds.
        /// </summary>
        public void RunUntilIdle(Func<bool> busy)
        {
            var quiet = TimeSpan.FromMilliseconds(300);
            RunUntil(() =>
            {
                lock (_lock)
                {
                    // Work finished on pool threads counts too: the app does much in the background.
                    var now = DateTime.UtcNow;
                    if (ThreadPool.CompletedWorkItemCount != _poolWork || ThreadPool.PendingWorkItemCount > 0)
                    {
                        _poolWork = ThreadPool.CompletedWorkItemCount;
                        _lastWork = now;
                    }
                    return _queue.Count == 0 && _httpCalls == 0 && now - _lastWork >= quiet
                        && !_timers.Any(t => t.Due < now + quiet) && !busy();
                }
            }, TimeSpan.FromSeconds(5));
        }
    }

    /// <summary>
    /// Drives Xamarin.Forms animations from the main loop, about 60 times a second.
    /// </summary>
    class PhoneTicker : Ticker
    {
        readonly MainLoop _loop;
        int _run;

        public PhoneTicker(MainLoop loop)
        {
            _loop = loop;
        }

        protected override void EnableTimer()
        {
            // Each start gets its own number, so a timer from an earlier start stops by itself.
            var run = ++_run;
            _loop.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (run != _run)
                {
                    return false;
                }
                SendSignals();
                return run == _run;
            });
        }

        protected override void DisableTimer()
        {
            _run++;
        }
    }

    /// <summary>
    /// The screen of a common Android phone.
    /// </summary>
    class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 2340);

        public override Size ScaledScreenSize => new Size(360, 780);

        public override double ScalingFactor => 3;
    }

    /// <summary>
    /// The styles behind Device.Styles, as a phone platform provides them.
    /// </summary>
    class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary
            {
                { Device.Styles.TitleStyleKey, LabelStyle(24) },
                { Device.Styles.SubtitleStyleKey, LabelStyle(16) },
                { Device.Styles.BodyStyleKey, LabelStyle(14) },
                { Device.Styles.CaptionStyleKey, LabelStyle(12) },
                { Device.Styles.ListItemTextStyleKey, LabelStyle(16) },
                { Device.Styles.ListItemDetailTextStyleKey, LabelStyle(14) },
            };
        }

        static Style LabelStyle(double fontSize)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return style;
        }
    }

    /// <summary>
    /// What Xamarin.Forms asks of the phone platform, answered like Android does.
    /// </summary>
    public class PhonePlatform : IPlatformServices
    {
        readonly MainLoop _loop;

        PhonePlatform(MainLoop loop)
        {
            _loop = loop;
        }

        /// <summary>
        /// Makes the current thread the phone's main thread and sets up Xamarin.Forms to run on it.
        /// </summary>
        public static MainLoop Start()
        {
            // A phone always has a language; with none set (LANG=C) it is English.
            if (CultureInfo.CurrentUICulture.Name.Length == 0)
            {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture;
            }
            var loop = new MainLoop();
            Device.PlatformServices = new PhonePlatform(loop);
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            return loop;
        }

        public bool IsInvokeRequired => Thread.CurrentThread != _loop.Thread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            _loop.Invoke(action);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            _loop.StartTimer(interval, callback);
        }

        public Ticker CreateTicker()
        {
            return new PhoneTicker(_loop);
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return new HttpClient().GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("This phone has no isolated storage.");
        }

        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine("phone: opens " + uri);
        }

        public void QuitApplication()
        {
            Console.WriteLine("phone: the app closed itself");
            Environment.Exit(0);
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Nothing is drawn, so every control gets the same small size.
            return new SizeRequest(new Size(100, 40));
        }
    }
}
