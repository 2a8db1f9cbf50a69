/*
 * Sets up the app's shell, crash reporting and lifecycle handling. The constructor builds the UI.
 * OnStart awaits the permission check, then starts App Center and installs an unhandled-exception
 * hook that routes through LogCrash. Until App Center is started, IsCrashlyticsEnabled stays
 * false, so LogCrash and LogError return without reporting. OnSleep saves vehicle data whenever
 * the app goes to the background.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using Autofac;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

using Patriot.Containers;
using Patriot.Helpers;
using Patriot.Services;
using Patriot.ViewModels;
using Patriot.Models;
using System.Diagnostics;

namespace Patriot
{
    public partial class App : Application
    {
        public static bool IsInForeground { get; set; }
        public static bool IsCrashlyticsEnabled { get; set; }

        public App()
        {
            // The feature flags are set before InitializeComponent, so they are in place before
            // any XAML is loaded or any page is built.
            Device.SetFlags(new[] {"CarouselView_Experimental",
            "MediaElement_Experimental",
            "SwipeView_Experimental",
            "Brush_Experimental",
            "Shapes_Experimental"});
            InitializeComponent();
            AppContainer.RegisterDependencies();

            MainPage = new AppShell();
        }

        void InitAppCenter()
        {
            AppCenter.Start("android=<ANDROID_APP_SECRET>;" +
                     "ios=<IOS_APP_SECRET>",
            typeof(Analytics), typeof(Crashes));
           
            IsCrashlyticsEnabled = true;
        }

        void InitExceptionHook()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                var exception = (Exception)args.ExceptionObject;
                Console.WriteLine(exception);
                LogCrash(exception);
            };
        }

        /// <summary>
        /// Writes one "key: value" line per entry. For example, {url: x, password: ***} becomes
        /// "url: x" and "password: ***" on two lines, attached under the name ErrorDetails.
        /// </summary>
        public static ErrorAttachmentLog PrepareAttachment(IDictionary<string, string> input)
        {
            var builder = new StringBuilder();
            foreach (var item in input)
            {
                builder.AppendLine(item.Key + ": " + item.Value);
            }

            return Microsoft.AppCenter.Crashes.ErrorAttachmentLog.AttachmentWithText(builder.ToString(), "ErrorDetails");
        }

        /// <summary>
        /// Only the exact key "password" is masked, and a plain Dictionary compares that key
        /// case-sensitively.
        /// </summary>
        private static void StripSensitiveData(IDictionary<string, string> properties)
        {
            if (properties.ContainsKey("password"))
            {
                properties["password"] = "***";
            }
        }

        /// <summary>
        /// The caller's dictionary is changed in place. If the caller passes a Dictionary that
        /// already holds "url", Add throws.
        /// </summary>
        public static void LogCrash(Exception ex,
                                    string url = null,
                                    IDictionary<string, string> properties = null)
        {
            if (!IsCrashlyticsEnabled)
            {
                return;
            }

            if (properties == null)
            {
                properties = new Dictionary<string, string>();
            }

            if (url != null)
            {
                properties.Add("url", url);
            }

            // Masking runs before TrackError and PrepareAttachment, so both the reported
            // properties and the attachment text carry the masked value.
            StripSensitiveData(properties);

            Microsoft.AppCenter.Crashes.Crashes.TrackError(ex,
                properties,
                PrepareAttachment(properties));
        }

        public static void LogError(string error,
                                    string url = null,
                                    IDictionary<string, string> properties = null)
        {
            if (!IsCrashlyticsEnabled)
            {
                return;
            }

            if (properties == null)
            {
                properties = new Dictionary<string, string>();
            }

            if (url != null)
            {
                properties.Add("url", url);
            }

            properties.Add("errorMessage", error);

            // Nothing was thrown here, so the stack trace is captured at this point and sent as a
            // property.
            properties.Add("stackTrace", new StackTrace().ToString());

            // The exception has never been thrown, so it carries no stack trace of its own. It
            // only gives TrackError an error to record alongside the properties.
            var exception = new Exception();

            StripSensitiveData(properties);

            Microsoft.AppCenter.Crashes.Crashes.TrackError(exception,
                properties,
                PrepareAttachment(properties));
        }
      
        protected async override  void OnStart()
        {
            await PermissionHelper.CheckNecessaryPermissions();
            InitAppCenter();
            InitExceptionHook();
     
            IsInForeground = true;
        }

        protected override void OnSleep()
        {
            IsInForeground = false;
            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS this blocks the calling thread for one second before the data is stored.
                // Other platforms store it at once.
                Thread.Sleep(1000);
            }

            AppContainer.Resolve<VehicleRepository>()
                         .StoreData();
        }

        protected override void OnResume()
        {
            IsInForeground = true;
        }
    }
}
